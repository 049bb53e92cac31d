using UnityEngine;

/// <summary>
/// The opponent's collision handling; a tackle removes it.
/// </summary>
public class AICollisionController : MonoBehaviour
{
}
