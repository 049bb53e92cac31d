/*
 * Keeps the match clock and the two scores. Awake sets the static instance and a full clock text,
 * and Start records the runner's starting pose. FirstStep spawns a ball and one opponent from
 * their prefabs and starts the clock, which Update counts down to zero before setting gameOver.
 * After a touchdown, the Reset coroutine waits a second, then puts the ball and runner back.
 * CleaningAll destroys the runner, the ball and every spawned opponent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the touchdown match in scene InGame: the ball, the opponents, the scores and the clock.
/// </summary>
public class GLQGameManager : MonoBehaviour
{
    public static GLQGameManager instance;
    /// <summary>
    /// The clock as "mm:ss", static so it can be read without the instance.
    /// </summary>
    public static string timer;

    public bool gameOver;
    public int teamAScore, teamBScore;
    public float matchLength = 60;
    public GameObject ballPrefab, opponentPrefab;
    public Transform ballSpawn, opponentSpawn;

    private float timeLeft;
    private bool clockRunning;
    private GameObject ball;
    private GLQPlayerController player;
    private Vector3 playerStart;
    private Quaternion playerStartRotation;
    private List<GameObject> opponents = new List<GameObject>();

    private void Awake()
    {
        instance = this;
        // The clock starts full, and its text is set before any frame, so it reads 01:00 for the
        // default 60 s.
        timeLeft = matchLength;
        ShowTime();
    }

    private void Start()
    {
        player = FindObjectOfType<GLQPlayerController>();
        playerStart = player.transform.position;
        playerStartRotation = player.transform.rotation;
    }

    private void Update()
    {
        // The clock runs only after FirstStep and stops for good once gameOver is set.
        if (!clockRunning || gameOver)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            gameOver = true;
        }
        ShowTime();
    }

    private void ShowTime()
    {
        // Seconds round up: 59.2 left shows 01:00, 0.4 shows 00:01, and only zero shows 00:00.
        int seconds = (int)System.Math.Ceiling(timeLeft);
        timer = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// Reset uses the ball made here, so FirstStep must run before it.
    /// </summary>
    public void FirstStep()
    {
        ball = Instantiate(ballPrefab, ballSpawn.position, Quaternion.identity);
        CreatePlayerTeamB();
        clockRunning = true;
    }

    /// <summary>
    /// After a touchdown: back to normal speed, the win camera behind the main one, the ball and the
    /// runner at their start, and the next touchdown may count.
    /// </summary>
    public IEnumerator Reset()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 1;
        // The win camera goes one below the main camera's depth, so the main camera draws over it.
        WinCamera.instance.GetComponent<Camera>().depth = GLQCameraController.instance.GetComponent<Camera>().depth - 1;
        ball.transform.parent = null;
        ball.transform.position = ballSpawn.position;
        ball.GetComponent<CapsuleCollider>().enabled = true;
        ball.GetComponent<Rigidbody>().isKinematic = false;
        player.transform.position = playerStart;
        player.transform.rotation = playerStartRotation;
        player.touchDown = false;
    }

    public void CreatePlayerTeamB()
    {
        // Each spawned opponent is kept so that CleaningAll can destroy it.
        opponents.Add(Instantiate(opponentPrefab, opponentSpawn.position, opponentSpawn.rotation));
    }

    public void CleaningAll()
    {
        Destroy(player.gameObject);
        Destroy(ball);
        foreach (GameObject opponent in opponents)
        {
            Destroy(opponent);
        }
    }
}
