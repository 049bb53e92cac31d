/*
 * Keeps one static follower count shared by all Follower scripts.
 */
using UnityEngine;

public class Follower : MonoBehaviour
{
    public static int TotalFollowersCount;
}
