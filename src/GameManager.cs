/*
 * Static instance set in Awake, a static started flag and a follower count.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static bool isGameStarted;
    public int PlayerFollowerCount;

    void Awake()
    {
        Instance = this;
    }
}
