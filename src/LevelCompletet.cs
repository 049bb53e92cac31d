/*
 * Fills the result screen with both team scores and a victory or defeat title, then tells the game
 * manager to clean up. The continue button loads the InGame scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompletet : MonoBehaviour
{
    private CanvasScript cScript;
    private GLQGameManager gmScript;

    public Text teamAScoreTxt,teamBScoreTxt;
    public Image title;
    public Sprite victory, defeated;
    // Start is called before the first frame update
    void Start()
    {
        cScript = FindObjectOfType<CanvasScript>();
        gmScript = FindObjectOfType<GLQGameManager>();

        teamAScoreTxt.text = gmScript.teamAScore.ToString();
        teamBScoreTxt.text = gmScript.teamBScore.ToString();

        // Only a strictly higher team A score wins, so a tie shows the defeated title.
        if (gmScript.teamAScore > gmScript.teamBScore)
        {
            title.sprite = victory;
        } else
        {
            title.sprite = defeated;
        }

        // This runs only after the scores have been copied into the texts.
        gmScript.CleaningAll();
    }
    //Continue button
    public void TapToContinue()
    {
        SceneManager.LoadScene("InGame");
    }
}
