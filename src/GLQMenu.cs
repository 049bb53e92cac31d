/*
 * Starts a match from the menu button: it removes the preview characters and ball, switches to the
 * gameplay panel, marks the game as started and runs the manager's first step.
 */
using UnityEngine;

public class GLQMenu : MonoBehaviour
{
    private CanvasScript cScript;
    private GLQGameManager gmScript;

    public GameObject playerDummy;
    public GameObject ballDummy;
    public GameObject player2, player3;
    // Start is called before the first frame update
    void Start()
    {
        cScript = FindObjectOfType<CanvasScript>();
        gmScript = FindObjectOfType<GLQGameManager>();
    }

    public void PlayButtonPressed()
    {
        Destroy(playerDummy);
        Destroy(player2);
        Destroy(player3);
        Destroy(ballDummy);
        cScript.ActivatingPanels(1);
        cScript.startGame = true;
        gmScript.FirstStep();
    }
}
