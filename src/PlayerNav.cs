using UnityEngine;

/// <summary>
/// The player's navigation component; RoomReset looks it up on MC.
/// </summary>
public class PlayerNav : MonoBehaviour {
}
