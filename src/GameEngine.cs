using UnityEngine;

public class GameEngine : MonoBehaviour
{
    public static GameEngine instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The boss is ready: the player takes aim.
    /// </summary>
    public void EnemyReady()
    {
        PlayerStatusHandler.instance.ChangeStatus(PlayerStatusHandler.Status.aiming);
    }
}
