/*
 * Holds an ID and checks whether an entering collider is tagged CheckPoint.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public int ID;
    private CharacterMovement myCharacter;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CheckPoint")
        {
            
        }
    }
}
