/*
 * Marks, by one public flag, whether an object carries the ball.
 */
using UnityEngine;

public class Data : MonoBehaviour
{
    public bool isCarringBall;
}
