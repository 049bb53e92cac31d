/*
 * Exposes the last woken camera controller through a static instance.
 */
using UnityEngine;

public class GLQCameraController : MonoBehaviour
{
    public static GLQCameraController instance;

    private void Awake()
    {
        instance = this;
    }
}
