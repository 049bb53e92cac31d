/*
 * Holds a character's blood color, head and body objects, and display name.
 */
using UnityEngine;

public class CharacterGraphics : MonoBehaviour
{
    public Color bloodColor = Color.clear;
    public GameObject head = null;
    public GameObject body = null;

    public string enemyName = "Unnamed";
}
