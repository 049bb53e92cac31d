/*
 * One ranking row: UpdateInfo shows a name and colors the background by whether it is the local
 * player's; MakeDead shows a text object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PlayerInfo : MonoBehaviour
{
    public Text playerName;
    public Image bg;
    public GameObject text;
    public Color deadColor;
    public Color playerColor;
    public Color AIColor;
    public void UpdateInfo(string name)
    {
        playerName.text = name;
        // This default matches Player.Awake's, so an unset name still matches.
        if (name == PlayerPrefs.GetString("PlayerName", "叫我第一名"))
        {
            bg.color = playerColor;
        }
        else
        {
            bg.color = AIColor;
        }
    }
    public void MakeDead()
    {
        text.SetActive(true);
    }
}
