using UnityEngine;

/// <summary>
/// Keeps the camera on MC's x and y until stopFollow is set.
/// </summary>
public class FollowPlayer : MonoBehaviour {

    public bool stopFollow;
    private GameObject MC;

    // Use this for initialization
    void Start () {
        MC = GameObject.Find("MC");
    }

    // LateUpdate runs after the player has moved this frame
    void LateUpdate () {
        if (!stopFollow)
        {
            transform.position = new Vector3(MC.transform.position.x, MC.transform.position.y, transform.position.z);
        }
    }
}
