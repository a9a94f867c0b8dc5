/*
 * Lets the player swing a switch by holding Left Shift and pressing an arrow key while standing
 * beside it. The switch turns a quarter turn about a pivot, and four linked objects move to new
 * heights. Each frame, Update first checks an optional color match between the player and the
 * switch. It then casts a short ray from the player in the facing direction and acts only if that
 * ray hits this switch. The isLeft flag records which way the switch leans, so a held arrow key
 * turns it once rather than every frame.
 */
using UnityEngine;

public class SwitchFlip : MonoBehaviour {

    /// <summary>
    /// Looked up by the name "MC" in Start; Update reads its PlayerWalk and SpriteRenderer every
    /// frame, so the scene needs that object with both components.
    /// </summary>
    GameObject MC;
	RaycastHit hit;
    bool holding;
    /// <summary>
    /// When true, the switch responds only if the player's sprite color exactly equals this
    /// object's sprite color.
    /// </summary>
    public bool colorFactor;

    public GameObject rotAround;

    /// <summary>
    /// Starts true, so the first move that can succeed is Right Arrow.
    /// </summary>
    private bool isLeft = true;
    private bool straight;

    public GameObject p1;
    public GameObject p2;
    public GameObject p3;
    public GameObject p4;

    // Use this for initialization
    void Start () {

        MC = GameObject.Find("MC");
	}
	
	// Update is called once per frame
	void Update () {
        // By C# precedence this reads as: color check off, or color check on and colors equal.
        if (!colorFactor || (colorFactor) && (MC.GetComponent<SpriteRenderer>().color == this.GetComponent<SpriteRenderer>().color))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                if (MC.GetComponent<PlayerWalk>().facingRight == true)
                {
                    // The ray starts one unit below the player's position and reaches one unit to
                    // the right, so the player must stand within that distance of the switch's
                    // collider.
                    if (Physics.Raycast(new Vector3(MC.transform.position.x, MC.transform.position.y - 1, 0), Vector3.right, out hit, 1f))
                    {
                        if (hit.collider.gameObject == this.gameObject)
                        {
                            if (Input.GetKey(KeyCode.RightArrow) && isLeft || (Input.GetKey(KeyCode.RightArrow) && straight))
                            {
                                // A -90 degree turn about Z is clockwise; it is paired with p1 to
                                // p4 being set to Y 1.05, 0.05, -0.95 and -1.95 from top to
                                // bottom, each one unit apart, keeping their X.
                                transform.RotateAround(rotAround.transform.position, Vector3.forward, -90);
                                isLeft = false;
                                p1.transform.position = new Vector3(p1.transform.position.x, 1.05f, 0);
                                p2.transform.position = new Vector3(p2.transform.position.x, 0.05f, 0);
                                p3.transform.position = new Vector3(p3.transform.position.x, -0.95f, 0);
                                p4.transform.position = new Vector3(p4.transform.position.x, -1.95f, 0);
                            }
                            else if (Input.GetKey(KeyCode.LeftArrow) && !isLeft || (Input.GetKey(KeyCode.LeftArrow) && straight))
                            {
                                // The reverse swing: +90 degrees undoes the turn, and the same
                                // four heights are reassigned in reverse order, with p4 now
                                // highest at 1.05.
                                transform.RotateAround(rotAround.transform.position, Vector3.forward, 90);
                                isLeft = true;
                                p1.transform.position = new Vector3(p1.transform.position.x, -1.95f, 0);
                                p2.transform.position = new Vector3(p2.transform.position.x, -0.95f, 0);
                                p3.transform.position = new Vector3(p3.transform.position.x, 0.05f, 0);
                                p4.transform.position = new Vector3(p4.transform.position.x, 1.05f, 0);
                            }

                        }
                    }
                }
                // A separate if rather than else; nothing above changes facingRight, so at most
                // one of the two blocks runs per frame.
                if (MC.GetComponent<PlayerWalk>().facingRight == false)
                {
                    if (Physics.Raycast(new Vector3(MC.transform.position.x, MC.transform.position.y - 1, 0), Vector3.left, out hit, 1f))
                    {
                        if (hit.collider.gameObject == this.gameObject)
                        {
                            if (Input.GetKey(KeyCode.LeftArrow) && !isLeft || (Input.GetKey(KeyCode.LeftArrow) && straight))
                            {
                                transform.RotateAround(rotAround.transform.position, Vector3.forward, 90);
                                isLeft = true;
                                p1.transform.position = new Vector3(p1.transform.position.x, -1.95f, 0);
                                p2.transform.position = new Vector3(p2.transform.position.x, -0.95f, 0);
                                p3.transform.position = new Vector3(p3.transform.position.x, 0.05f, 0);
                                p4.transform.position = new Vector3(p4.transform.position.x, 1.05f, 0);

                            }
                            else if (Input.GetKey(KeyCode.RightArrow) && isLeft || (Input.GetKey(KeyCode.RightArrow) && straight))
                            {
                                transform.RotateAround(rotAround.transform.position, Vector3.forward, -90);
                                isLeft = false;
                                p1.transform.position = new Vector3(p1.transform.position.x, 1.05f, 0);
                                p2.transform.position = new Vector3(p2.transform.position.x, 0.05f, 0);
                                p3.transform.position = new Vector3(p3.transform.position.x, -0.95f, 0);
                                p4.transform.position = new Vector3(p4.transform.position.x, -1.95f, 0);
                            }

                        }
                    }
                }
            }
        }
    }
}
