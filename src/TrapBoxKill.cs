/*
 * Kills the player on touch. When a collider tagged "MC" enters this trigger, the player and
 * camera are frozen, the player sprite is hidden, and a smear and a bone sound are spawned at the
 * player. One second later, Update reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrapBoxKill : MonoBehaviour {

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
        // The killed flag makes this run once, so a second contact before the reload spawns no
        // extra smear or sound.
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
    }

    // Update is called once per frame
    void Update () {
        // timer stays 0 until a kill, so killed guards the check; a kill at Time.time 12.3 reloads
        // on the first frame after 13.3.
        if (timer < Time.time && killed == true)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
