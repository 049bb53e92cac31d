using UnityEngine;
using UnityEngine.UI;

public class InGLQGame : MonoBehaviour
{
    public static InGLQGame instance;
    private GLQGameManager gmScript;

    public Text teamAScoreTxt,teamBScoreTxt;
    public Text timerTxt;
    // Start is called before the first frame update
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        gmScript = FindObjectOfType<GLQGameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        AssigningTexts();
    }

    /// <summary>
    /// Refreshed every frame. The timer text comes straight from a static string on GLQGameManager.
    /// </summary>
    private void AssigningTexts()
    {
        timerTxt.text = GLQGameManager.timer;
        teamAScoreTxt.text = gmScript.teamAScore.ToString();
        teamBScoreTxt.text = gmScript.teamBScore.ToString();
    }
}
