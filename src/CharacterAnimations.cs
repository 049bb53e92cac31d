/*
 * Holds a runner model's current animation state, one of four values.
 */
using UnityEngine;

public class CharacterAnimations : MonoBehaviour
{
    public enum AnimationState
    {
        Idle1,
        Idle2,
        WithBallRunning,
        WithoutBallRunning
    }

    public AnimationState currentState;
}
