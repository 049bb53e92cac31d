/*
 * Shows the player's level, which is stored in PlayerPrefs under "CurrentLevel" so it persists
 * between sessions and reads as 1 when unset. The label is rewritten every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpLevelManager : MonoBehaviour {
    public static ExpLevelManager instance = null;

    public int level
    {
        get
        {
            return PlayerPrefs.GetInt("CurrentLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("CurrentLevel", value);
        }
    }

    public Text levelText;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        levelText.text = "第 " + level.ToString() + " 关";
    }
}
