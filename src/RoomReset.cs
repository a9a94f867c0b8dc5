using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the starting position of each listed room object so they can be compared against or
/// restored later.
/// </summary>
public class RoomReset : MonoBehaviour {

    public List<GameObject> roomObjects;
    private List<Vector3> objectPositions;
    private PlayerNav MCNav;
    private float killTimer;
    private float killTimer2;
    private bool killed = false;
    private bool inRoom;

    // Use this for initialization
    void Start () {
        MCNav = GameObject.Find("MC").GetComponent<PlayerNav>();
        objectPositions = new List<Vector3>();
        foreach(GameObject go in roomObjects)
        {
            if(go != null)
            {
                // Null entries are skipped, so objectPositions can be shorter than roomObjects
                // and its indices need not line up with it.
                objectPositions.Add(go.transform.position);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
