using UnityEngine;

/// <summary>
/// A shooter character: its life, and its graphics built as a child from CharacterManager's set.
/// A character that is not the player is the current enemy.
/// </summary>
public class Character : MonoBehaviour
{
    public static Character enemy;

    public int life = 100;
    public bool isBoss;
    public bool isPlayer;
    public GameObject GunGraphics;
    [HideInInspector]
    public GameObject Graphics;
    [HideInInspector]
    public CharacterGraphics graphicsProperty;

    void Awake()
    {
        if (!isPlayer)
        {
            enemy = this;
        }
        Graphics = Instantiate(CharacterManager.instance.GetRandomChar(), transform.position, transform.rotation);
        Graphics.transform.parent = transform;
        graphicsProperty = Graphics.GetComponent<CharacterGraphics>();
    }

    public bool isDead()
    {
        return life < 0;
    }

    public void RemoveTagsFromPieces()
    {
        graphicsProperty.head.tag = "Untagged";
        graphicsProperty.body.tag = "Untagged";
    }
}
