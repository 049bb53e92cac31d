using UnityEngine;

/// <summary>
/// Moves a runner forward at its speed; DirectionTrigger turns it.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
    public float speed = 5f;

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    /// <summary>
    /// A runner heading 90 degrees (within a degree) turns to 0, any other heading to 90.
    /// </summary>
    public void Turn()
    {
        float heading = Mathf.Abs(transform.rotation.eulerAngles.y - 90f) < 1f ? 0f : 90f;
        transform.rotation = Quaternion.Euler(0, heading, 0);
    }

    public void SpeedBtn()
    {
        speed *= 2;
    }
}
