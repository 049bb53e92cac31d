using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // The name of whoever killed the player.
    public static string killedBy;
}
