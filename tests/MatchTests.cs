/*
 * Drives the football match through its public parts. Each test builds the InGame scene, finds the
 * player's controller, presses Play on the menu and then advances simulated time with Run. It then
 * checks scene objects, panels, scores and the clock. Contacts are staged by sending
 * OnTriggerEnter to the runner with the collider of a tagged object, so no physics step is needed
 * for a touch. The constructor's build and first frame must come before the runner lookup, and
 * Play must come before anything about the match itself, because the dummies are replaced by a
 * cloned ball only after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests : World
{
    /// <summary>
    /// Looked up once per test instance. B9 relies on Unity's destroyed-object equality to see it
    /// compare equal to null once the match has ended.
    /// </summary>
    readonly GLQPlayerController runner;

    public MatchTests()
    {
        SceneBuilder.BuildInGame();
        // One frame makes the built scene live before FindObjectOfType searches it.
        Run(Frame);
        runner = Object.FindObjectOfType<GLQPlayerController>();
    }

    static GLQGameManager Manager { get { return GLQGameManager.instance; } }

    static void Play()
    {
        // Goes through the menu's own button handler; the following frame lets the objects the
        // match creates appear before the caller looks for them.
        Object.FindObjectOfType<GLQMenu>().PlayButtonPressed();
        Run(Frame);
    }

    void Touch(string tag)
    {
        // FindGameObjectWithTag returns a single object, so with several objects under one tag
        // this touches whichever one it returns. The frame afterwards lets reactions that happen
        // in Update show.
        runner.gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag(tag).GetComponent<Collider>());
        Run(Frame);
    }

    static GameObject[] Standing()
    {
        // The tag alone is not enough: in B6 an opponent that is knocked out keeps its RedOpponent
        // tag while it flies but loses its AICollisionController, so only opponents still in play
        // are counted.
        return GameObject.FindGameObjectsWithTag("RedOpponent").Where(o => o.GetComponent<AICollisionController>() != null).ToArray();
    }

    [Fact]
    public void B1_PlayStartsTheMatch()
    {
        Assert.NotNull(GameObject.Find("PlayerDummy"));
        Play();
        Assert.Null(GameObject.Find("PlayerDummy"));
        Assert.Null(GameObject.Find("BallDummy"));
        Assert.True(CanvasScript.instance.panels[1].activeSelf);
        Assert.False(CanvasScript.instance.panels[0].activeSelf);
        Assert.True(CanvasScript.instance.startGame);
        Assert.Equal("Ball(Clone)", GameObject.FindGameObjectWithTag("Ball").name);
        Assert.Single(Standing());
        // The clock starts at one minute and counts down in whole seconds: two seconds of Run turn
        // 01:00 into 00:58.
        Assert.Equal("01:00", GLQGameManager.timer);
        Run(2);
        Assert.Equal("00:58", GLQGameManager.timer);
    }

    [Fact]
    public void B2_JoystickSteersTheRunner()
    {
        Play();
        FixedJoystick stick = Object.FindObjectOfType<FixedJoystick>();
        ParticleSystem bubble = runner.GetComponent<GLQPlayerMovement>().speedBubble;
        CharacterAnimations model = runner.GetComponentInChildren<CharacterAnimations>();
        // With only the stick set, the runner stays at its start; it moves only while Host.Pointer
        // is held.
        stick.Vertical = 1;
        Run(1);
        Assert.Equal(new Vector3(0, 1.55f, 0), runner.transform.position);
        Host.Pointer = true;
        Run(1);
        // One second held with Vertical 1 moves 6 units along +x at yaw 90, so the speed is 6 per
        // second and stick-up maps to world +x.
        Assert.Equal(new Vector3(6, 1.55f, 0), runner.transform.position);
        Assert.Equal(90f, runner.transform.rotation.eulerAngles.y);
        Assert.Equal(CharacterAnimations.AnimationState.WithoutBallRunning, model.currentState);
        Assert.True(bubble.gameObject.activeSelf);
        stick.Vertical = -1;
        // Half a second with Vertical -1 turns to yaw 270 and moves 3 units back, from x 6 to 3.
        Run(0.5f);
        Assert.Equal(270f, runner.transform.rotation.eulerAngles.y);
        Assert.Equal(new Vector3(3, 1.55f, 0), runner.transform.position);
        stick.Horizontal = 1;
        stick.Vertical = 0;
        // Horizontal 1 moves along -z: 0.5 s at 6 units per second takes z from 0 to -3. Releasing
        // the pointer returns the model to Idle1 and hides the speed bubble.
        Run(0.5f);
        Assert.Equal(new Vector3(3, 1.55f, -3), runner.transform.position);
        Host.Pointer = false;
        Run(Frame);
        Assert.Equal(CharacterAnimations.AnimationState.Idle1, model.currentState);
        Assert.False(bubble.gameObject.activeSelf);
    }

    [Fact]
    public void B3_TouchingTheBallPicksItUp()
    {
        Play();
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        Touch("Ball");
        Assert.Equal(runner.transform, ball.transform.parent);
        Assert.Equal(new Vector3(0, 1.25f, 1.25f), ball.transform.localPosition);
        Assert.False(ball.GetComponent<CapsuleCollider>().enabled);
        Assert.True(ball.GetComponent<Rigidbody>().isKinematic);
        Assert.True(runner.isCarringBall);
        Assert.Equal(CharacterAnimations.AnimationState.WithBallRunning, runner.GetComponentInChildren<CharacterAnimations>().currentState);
    }

    [Fact]
    public void B4_TouchdownScoresOnceThenResets()
    {
        Play();
        // Reaching the end zone without the ball scores nothing.
        Touch("BlueEnd");
        Assert.Equal(0, Manager.teamAScore);
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        Vector3 ballStart = ball.transform.position;
        runner.transform.position = new Vector3(2, 1.55f, 30);
        Touch("Ball");
        // Touching the end zone twice while carrying scores one point, not two.
        Touch("BlueEnd");
        Touch("BlueEnd");
        Assert.Equal(1, Manager.teamAScore);
        // A score halves the time scale and puts the win camera at the runner plus winoffset, with
        // depth 2.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(runner.transform.position + WinCamera.instance.winoffset, WinCamera.instance.transform.position);
        Assert.Equal(2, WinCamera.instance.GetComponent<Camera>().depth);
        // Two seconds later time runs at normal speed and the win camera sits below the main
        // camera again. The runner and the ball are back at their starting places, so a second
        // score can follow.
        Run(2);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(WinCamera.instance.GetComponent<Camera>().depth < GLQCameraController.instance.GetComponent<Camera>().depth);
        Assert.Equal(new Vector3(0, 1.55f, 0), runner.transform.position);
        Assert.Null(ball.transform.parent);
        Assert.Equal(ballStart, ball.transform.position);
        Assert.False(runner.isCarringBall);
        Touch("Ball");
        Touch("BlueEnd");
        Assert.Equal(2, Manager.teamAScore);
    }

    [Fact]
    public void B5_TackledWhileCarryingDropsTheBall()
    {
        Play();
        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        Touch("Ball");
        // A contact with an opponent while carrying hands the ball back to physics and pushes the
        // runner back with its sphere collider off.
        Touch("RedOpponent");
        Assert.Null(ball.transform.parent);
        Assert.True(ball.GetComponent<CapsuleCollider>().enabled);
        Assert.False(ball.GetComponent<Rigidbody>().isKinematic);
        Assert.False(runner.GetComponent<SphereCollider>().enabled);
        Assert.True(runner.playerMovingBack);
        Run(0.5f);
        // In half a second the push-back carries the runner 4.5 units along -z and then re-enables
        // its collider. The opponent is not knocked out by a tackle on a carrier.
        Assert.Equal(new Vector3(0, 1.55f, -4.5f), runner.transform.position);
        Assert.False(runner.playerMovingBack);
        Assert.True(runner.GetComponent<SphereCollider>().enabled);
        Assert.False(runner.isCarringBall);
        Assert.Single(Standing());
    }

    [Fact]
    public void B6_TackleKnocksTheOpponentOutAndANewOneComes()
    {
        Play();
        GameObject opponent = Standing()[0];
        // Touching an opponent without the ball strips its AI and capsule collider and launches it
        // upward.
        Touch("RedOpponent");
        Assert.Null(opponent.GetComponent<AICollisionController>());
        Assert.Null(opponent.GetComponent<CapsuleCollider>());
        Assert.Empty(Standing());
        Vector3 launched = opponent.transform.position;
        Run(1.9f);
        Assert.True(opponent.transform.position.y > launched.y);
        Assert.Empty(Standing());
        // The launched opponent is destroyed between 1.9 and 2.1 seconds, and only then does a
        // replacement stand.
        Run(0.2f);
        Assert.True(opponent == null);
        Assert.Single(Standing());
    }

    [Fact]
    public void B7_HudShowsClockAndScores()
    {
        Play();
        Touch("Ball");
        Touch("BlueEnd");
        Run(1);
        InGLQGame hud = InGLQGame.instance;
        Assert.Equal(GLQGameManager.timer, hud.timerTxt.text);
        Assert.Equal("1", hud.teamAScoreTxt.text);
        Assert.Equal("0", hud.teamBScoreTxt.text);
    }

    [Fact]
    public void B8_GameOverShowsTheResultPanel()
    {
        CanvasScript canvas = CanvasScript.instance;
        // The offset is measured before Play, so the test can check that Center keeps the same
        // place relative to the camera when the result shows.
        Vector3 offset = GLQCameraController.instance.transform.position - canvas.Center.transform.position;
        Play();
        Run(59.9f);
        Assert.False(Manager.gameOver);
        // Game over switches on between 59.9 and 60.1 seconds, in line with the one-minute clock.
        Run(0.2f);
        Assert.True(Manager.gameOver);
        Assert.True(canvas.panels[2].activeSelf);
        Assert.False(canvas.panels[1].activeSelf);
        Assert.True(canvas.Center.activeSelf);
        Assert.Equal(GLQCameraController.instance.transform.position - offset, canvas.Center.transform.position);
        Run(2.2f);
        Assert.False(canvas.CenterTwo.activeSelf);
        // CenterTwo shows between 2.2 and 2.4 seconds after game over.
        Run(0.2f);
        Assert.True(canvas.CenterTwo.activeSelf);
    }

    [Theory]
    [InlineData(1, "victory")]
    [InlineData(0, "defeated")]
    public void B9_ResultShowsTheOutcomeAndClearsTheField(int teamA, string title)
    {
        int loaded = 0;
        // Attached before Play, so only loads caused after the scene build are counted;
        // TapToContinue must load exactly one.
        SceneManager.sceneLoaded += (scene, mode) => loaded++;
        Play();
        // Team B stays at 0, so a team A score of 1 shows the victory sprite and a tie at 0 shows
        // defeat.
        Manager.teamAScore = teamA;
        Run(61);
        LevelCompletet result = Object.FindObjectOfType<LevelCompletet>();
        Assert.Equal(title, result.title.sprite.name);
        Assert.Equal(teamA.ToString(), result.teamAScoreTxt.text);
        Assert.Equal("0", result.teamBScoreTxt.text);
        // By the time the result shows, the runner, the ball and all opponents have been removed.
        Assert.True(runner == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ball"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("RedOpponent"));
        result.TapToContinue();
        Run(Frame);
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
        Assert.Equal(1, loaded);
    }

    [Fact]
    public void B10_CanvasButtons()
    {
        CanvasScript.instance.OnVideoRewardBtnClick();
        // The reward button asks the Android side for video 1 and adds no coins by itself.
        Assert.Equal("show_Inter_Video_Ad(1)", LastCall());
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        CanvasScript.instance.OnBackBtnClick();
        Run(Frame);
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
    }
}
