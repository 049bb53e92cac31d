/*
 * Singleton holding the player's current state, from standing through aiming and shooting to dead;
 * ChangeStatus simply overwrites it.
 */
using UnityEngine;

public class PlayerStatusHandler : MonoBehaviour
{
    public enum Status
    {
        standing,
        climbing,
        aiming,
        shooting,
        waitingDeath,
        dead
    }

    public static PlayerStatusHandler instance;
    public Status status;

    void Awake()
    {
        instance = this;
    }

    public void ChangeStatus(Status stat)
    {
        status = stat;
    }
}
