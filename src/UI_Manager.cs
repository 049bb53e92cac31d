/*
 * Exposes the last woken UI_Manager and its game-over panel through a static instance.
 */
using UnityEngine;

public class UI_Manager : MonoBehaviour
{
    public static UI_Manager instance;
    public GameObject gameOverPanel;

    void Awake()
    {
        instance = this;
    }
}
