/*
 * Kills the player and restarts the level the same way as the box trap. When an "MC"-tagged
 * collider enters the trigger, the player's jumping, movement and flipping are disabled, the
 * camera stops following, the player sprite is hidden, and a smear and a bone sound are spawned.
 * The scene reloads once a second has passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrapKillMC : MonoBehaviour {

    public GameObject smear;
    public GameObject deathImage;
    TrapSmashDown trapSD;
    private GameObject MC;
    private float restartTimer;
    private float blackTimer;
    public bool killed = false;
    private GameObject smearInstance;
    private bool movableAttached;
    private GameObject movableObject;
    public bool isNotMovingTrap;
    private float timer;
    private bool killed2;
    public GameObject boneSound;

	// Use this for initialization
	void Start () {
        MC = GameObject.Find("MC");
	}

    void OnTriggerEnter(Collider other)
    {
        // Checked before the Movable branch, and killed stays true until the reload, so only one
        // death can be triggered per scene load.
        if (other.tag == "MC" && killed == false)
        {
            timer = Time.time + 1;
            killed = true;
            Camera.main.GetComponent<FollowPlayer>().stopFollow = true;
            GameObject.Find("MC").GetComponent<PlayerWalk>().jumpDisabled = true;
            GameObject.Find("MC").GetComponent<PlayerWalk>().movementDisabled = true;
            GameObject.Find("MC").GetComponent<PlayerWalk>().flipDisabled = true;
			GameObject.Find ("MC").GetComponent<SpriteRenderer> ().enabled = false;
            smearInstance = Instantiate(smear, GameObject.Find("MC").transform.position, new Quaternion(0, 0, 0, 0));
            Instantiate(boneSound, GameObject.Find("MC").transform.position, new Quaternion(0, 0, 0, 0));
        }

        else if (other.tag == "Movable" && !movableAttached)
        {
        }
    }

    // Update is called once per frame
    void Update () {
        if (timer < Time.time && killed == true)
        {
            // Reloading by the active scene's name resets every object in it, including this
            // trap's killed flag.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
