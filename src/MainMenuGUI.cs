/*
 * Exposes the last woken MainMenuGUI through a static instance.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour
{
    public static MainMenuGUI instance;

    void Awake()
    {
        instance = this;
    }
}
