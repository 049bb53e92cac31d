/*
 * Gives the last woken win camera a static instance and an offset.
 */
using UnityEngine;

public class WinCamera : MonoBehaviour
{
    public static WinCamera instance;
    public Vector3 winoffset;

    private void Awake()
    {
        instance = this;
    }
}
