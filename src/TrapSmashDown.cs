/*
 * Moves a trap up and down between startY and three units below it, one fixed step at a time:
 * downSpeed per step while movingDown, upSpeed otherwise. Rising above startY turns it downward,
 * with an optional 0.2 second hold. Dropping below startY - 3 turns it upward. Other code can set
 * sendUp to force the upward phase.
 */
using UnityEngine;

public class TrapSmashDown : MonoBehaviour {

    private Vector3 startPos;
    private Vector3 endPos;
	private float pauseTimer;
    private float startY;
    public bool movingDown;
    private LayerMask movable;
    private RaycastHit hit;
    public bool sendUp;
    public bool alternate;
    public float upSpeed;
    public float downSpeed;
    public bool shouldPause;

    // Use this for initialization
    void Start()
    {
        if (alternate)
        {
            // With alternate, the range is shifted up so it runs from the start height to three
            // units above it; for example, a trap placed at y 5 travels from 5 to 8 instead of
            // from 2 to 5.
            startY = transform.position.y + 3;
        }
        else
        {
            startY = transform.position.y;
        }
        movable = LayerMask.NameToLayer("Movable");
    }

    void FixedUpdate()
    {
        if (sendUp == true)
        {
            movingDown = false;
            // Cleared at once, so sendUp acts as a one-shot request; the upward step below happens
            // in this same FixedUpdate.
            sendUp = false;
        }
        if (movingDown == true)
        {
            if (pauseTimer < Time.time)
            {
                if (alternate)
                {
                    transform.position = new Vector3(this.transform.position.x, this.transform.position.y - (downSpeed), 0);
                }
                else
                {
                    transform.position = new Vector3(this.transform.position.x, this.transform.position.y - (downSpeed), 0);
                }              
            }
        }
        else if (movingDown == false)
        {
            if (alternate)
            {
                transform.position = new Vector3(this.transform.position.x, this.transform.position.y + (upSpeed), 0);
            }
            else
            {
                transform.position = new Vector3(this.transform.position.x, this.transform.position.y + (upSpeed), 0);
            }
        }

        if (transform.position.y > startY)
        {
            if (shouldPause)
            {
                // The hold applies from the next step: the nudge just below still moves the trap
                // down by downSpeed on this step.
                pauseTimer = Time.time + .2f;
            }
            transform.position = new Vector3(this.transform.position.x, this.transform.position.y - (downSpeed), 0);
            movingDown = true;
        }
        else if (transform.position.y < startY - 3)
        {
            movingDown = false;
        }
    }

}
