using UnityEngine;

/// <summary>
/// Walks the player with the arrows and jumps with Space; each disabled flag stops its own part.
/// </summary>
public class PlayerWalk : MonoBehaviour {

    public bool facingRight = true;
    public bool movementDisabled;
    public bool jumpDisabled;
    public bool flipDisabled;
    public float speed = 0.1f;
    public float jumpSpeed = 0.3f;
    public float gravity = 0.05f;
    private float groundY;
    private float riseSpeed;
    private bool jumping;

    // Use this for initialization
    void Start () {
        groundY = transform.position.y;
    }

    // Update is called once per frame
    void Update () {
        float walk = 0;
        if (Input.GetKey(KeyCode.RightArrow))
        {
            walk = speed;
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            walk = -speed;
        }
        if (walk != 0 && !flipDisabled)
        {
            facingRight = walk > 0;
        }
        if (movementDisabled)
        {
            walk = 0;
        }
        if (jumpDisabled)
        {
            riseSpeed = 0;
            jumping = false;
        }
        else if (Input.GetKey(KeyCode.Space) && !jumping)
        {
            jumping = true;
            riseSpeed = jumpSpeed;
        }
        float y = transform.position.y + riseSpeed;
        if (jumping)
        {
            riseSpeed -= gravity;
            // Lands back on the ground it left.
            if (y <= groundY)
            {
                y = groundY;
                riseSpeed = 0;
                jumping = false;
            }
        }
        transform.position = new Vector3(transform.position.x + walk, y, transform.position.z);
    }
}
