/*
 * Holds one object reference, Game5Lock, set from outside the class.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
    public GameObject Game5Lock;
}
