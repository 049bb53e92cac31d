// The host's part for scene InGame, the touchdown match: builds the scene's objects on the stand-in
// engine, reads commands from standard input, gives input, runs frames and prints what a player sees.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneBuilder;

public static class SceneBuilder
{
    /// <summary>
    /// Top-level transforms made by Make, in creation order. The first part of a path is looked up
    /// here from the newest entry back, skipping entries that compare equal to null, and the list
    /// is never cleared.
    /// </summary>
    static readonly System.Collections.Generic.List<Transform> roots = new System.Collections.Generic.List<Transform>();
    /// <summary>
    /// One frame step of 1/60 s. Run counts time in these steps, and most commands add one more
    /// step.
    /// </summary>
    public const float Frame = 1 / 60f;

    /// <summary>Runs frames of 1/60 s for the given time.</summary>
    public static void Run(float seconds)
    {
        // The frame count is seconds divided by the step, rounded: Run(0.5) gives 30 frames,
        // Run(Frame) gives one, and anything under half a frame gives none.
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Host.Frame(Frame);
        }
    }

    /// <summary>
    /// An object at a path such as "Canvas/Panel/Text" (the parents found or made active), itself
    /// inactive with the given components, so that their fields can be set before their Awake.
    /// </summary>
    public static GameObject Make(string path, params Type[] components)
    {
        string[] names = path.Split('/');
        Transform parent = null;
        foreach (string name in names.Take(names.Length - 1))
        {
            // At top level the newest root of that name is reused, and below it a child found by
            // name, so "Canvas/Menu" and "Canvas/Match" share one Canvas.
            Transform found = parent == null ? roots.LastOrDefault(r => r != null && r.name == name) : parent.Find(name);
            if (found == null)
            {
                // A missing parent is made here and left active, unlike the last part. A new
                // top-level parent joins roots so that later paths find it.
                found = new GameObject(name).transform;
                found.parent = parent;
                if (parent == null)
                {
                    roots.Add(found);
                }
            }
            parent = found;
        }
        var go = new GameObject(names.Last());
        go.SetActive(false);
        go.transform.parent = parent;
        if (parent == null)
        {
            // A top-level leaf is recorded too, so "Player" can later be the parent of
            // "Player/Model".
            roots.Add(go.transform);
        }
        foreach (Type c in components)
        {
            go.AddComponent(c);
        }
        return go;
    }

    static T Add<T>(string path, params Type[] more) where T : Component
    {
        // T goes first in the component list, so the GetComponent<T> that follows finds the one
        // just added, e.g. the Text of Add<Text>("Canvas/Match/Timer").
        return Make(path, new[] { typeof(T) }.Concat(more).ToArray()).GetComponent<T>();
    }

    /// <summary>
    /// Builds scene InGame as its scripts expect it. Settings not yet set on the Android side are
    /// answered as a device would: UI type 1, video and comment buttons shown.
    /// </summary>
    public static void BuildInGame()
    {
        // TryAdd keeps any answer already set, so a setting given before the build wins over these
        // device defaults.
        AndroidJavaObject.Answers.TryAdd("get_UI_Type", "1");
        AndroidJavaObject.Answers.TryAdd("get_Show_Video_Button", "1");
        AndroidJavaObject.Answers.TryAdd("get_Show_Cm_Button", "1");

        // The name must stay "Main Camera": AndroidJavaObject.Deliver finds its target by that
        // name, and so reaches the Service on it.
        GameObject mainCamera = Make("Main Camera", typeof(Camera), typeof(GLQCameraController), typeof(Service));
        mainCamera.transform.position = new Vector3(0, 12, -10);
        WinCamera winCamera = Add<WinCamera>("Win Camera", typeof(Camera));
        winCamera.winoffset = new Vector3(0, 3, -5);
        // Depth -2 puts the win camera below the main camera, whose Camera class here starts at
        // depth -1.
        winCamera.GetComponent<Camera>().depth = -2;

        // A prefab is an object under an inactive parent.
        GameObject ball = Make("Prefabs/Ball", typeof(Rigidbody), typeof(CapsuleCollider));
        ball.tag = "Ball";
        GameObject opponent = Make("Prefabs/RedOpponent", typeof(Rigidbody), typeof(CapsuleCollider), typeof(SphereCollider), typeof(Data), typeof(AICollisionController));
        opponent.tag = "RedOpponent";
        // Kinematic, so the Rigidbody class here neither moves the opponent by velocity nor
        // applies forces to it.
        opponent.GetComponent<Rigidbody>().isKinematic = true;
        // Make left the Prefabs parent active. Deactivating it keeps the originals out of play,
        // while the ball and opponent, themselves active, still give active copies when
        // instantiated.
        ball.transform.parent.gameObject.SetActive(false);
        ball.SetActive(true);
        opponent.SetActive(true);

        CanvasScript canvas = Add<CanvasScript>("Canvas");
        GLQMenu menu = Add<GLQMenu>("Canvas/Menu");
        InGLQGame hud = Add<InGLQGame>("Canvas/Match");
        LevelCompletet result = Add<LevelCompletet>("Canvas/Result");
        // Only the menu starts shown; the Match and Result panels stay inactive from Make. Their
        // order in panels gives the indices State reports: 0 menu, 1 match, 2 result.
        menu.gameObject.SetActive(true);
        canvas.panels = new[] { menu.gameObject, hud.gameObject, result.gameObject };
        hud.timerTxt = Add<Text>("Canvas/Match/Timer");
        hud.teamAScoreTxt = Add<Text>("Canvas/Match/ScoreA");
        hud.teamBScoreTxt = Add<Text>("Canvas/Match/ScoreB");
        result.teamAScoreTxt = Add<Text>("Canvas/Result/ScoreA");
        result.teamBScoreTxt = Add<Text>("Canvas/Result/ScoreB");
        result.title = Add<Image>("Canvas/Result/Title");
        result.victory = new Sprite { name = "victory" };
        result.defeated = new Sprite { name = "defeated" };
        // These four are left inactive, as Make returns them, for the canvas script to show.
        canvas.Center = Make("Canvas/Center");
        canvas.CenterTwo = Make("Canvas/CenterTwo");
        canvas.videoReward = Make("Canvas/Result/VideoReward");
        canvas.videoReward2 = Make("Canvas/Menu/VideoReward");
        canvas.service = mainCamera.GetComponent<Service>();
        // The texts and the title are activated now but still wait under their inactive panels,
        // waking only when a panel is shown.
        foreach (Text t in new[] { hud.timerTxt, hud.teamAScoreTxt, hud.teamBScoreTxt, result.teamAScoreTxt, result.teamBScoreTxt })
        {
            t.gameObject.SetActive(true);
        }
        result.title.gameObject.SetActive(true);

        GameObject joystick = Make("Fixed Joystick", typeof(FixedJoystick));
        GLQGameManager manager = Add<GLQGameManager>("GameManager");
        manager.ballPrefab = ball;
        manager.opponentPrefab = opponent;
        // Spawn points are plain objects made directly, active and outside roots, so no path can
        // reach them.
        manager.ballSpawn = new GameObject("BallSpawn").transform;
        manager.ballSpawn.position = new Vector3(0, 1, 10);
        manager.opponentSpawn = new GameObject("OpponentSpawn").transform;
        // The opponent stands 25 ahead of the runner's start at z 0, at the same height, with the
        // BlueEnd goal at z 40.
        manager.opponentSpawn.position = new Vector3(0, 1.55f, 25);

        GameObject runner = Make("Player", typeof(CharacterController), typeof(Rigidbody), typeof(SphereCollider), typeof(GLQPlayerController), typeof(GLQPlayerMovement));
        runner.transform.position = new Vector3(0, 1.55f, 0);
        // Kinematic, so the body never moves the runner by velocity; its position changes only
        // through its transform or CharacterController.Move.
        runner.GetComponent<Rigidbody>().isKinematic = true;
        Make("Player/Model", typeof(CharacterAnimations)).SetActive(true);
        GLQPlayerMovement movement = runner.GetComponent<GLQPlayerMovement>();
        movement.speedBubble = Add<ParticleSystem>("Player/SpeedBubble");
        movement.joystick = joystick.GetComponent<FixedJoystick>();
        Make("Player/Shadow").SetActive(true);
        GameObject end = Make("BlueEnd", typeof(SphereCollider));
        end.tag = "BlueEnd";
        end.transform.position = new Vector3(0, 1.55f, 40);

        menu.playerDummy = Make("PlayerDummy");
        menu.ballDummy = Make("BallDummy");
        menu.player2 = Make("Player2Dummy");
        menu.player3 = Make("Player3Dummy");
        // Activated last, after every field above is set, so each script's Awake sees its
        // references.
        foreach (GameObject go in new[] { mainCamera, winCamera.gameObject, canvas.gameObject, joystick, manager.gameObject, runner, end, menu.playerDummy, menu.ballDummy, menu.player2, menu.player3 })
        {
            go.SetActive(true);
        }
    }
}

public static class Program
{

    static string State()
    {
        // The newest Android call, or "-" before any, printed with the saved coin count.
        string android = AndroidJavaObject.Calls.LastOrDefault() ?? "-";
        string coins = "coins " + PlayerPrefs.GetInt("Coin", 0) + ", android " + android;
        if (SceneManager.GetActiveScene().name != "InGame")
        {
            return "scene " + SceneManager.GetActiveScene().name + ", " + coins;
        }
        GLQGameManager manager = GLQGameManager.instance;
        // Index of the first active panel in canvas order, or -1 if none. At 2, the result panel,
        // the title sprite's name (victory or defeated) is added.
        int panel = Array.FindIndex(CanvasScript.instance.panels, p => p.activeSelf);
        string title = panel == 2 ? " (" + GameObject.Find("Title").GetComponent<Image>().sprite.name + ")" : "";
        GLQPlayerController runner = UnityEngine.Object.FindObjectOfType<GLQPlayerController>();
        // Once CleaningAll destroys the runner, no GLQPlayerController is found and "runner gone"
        // is printed.
        string player = runner == null ? "runner gone" : "runner " + runner.transform.position + (runner.isCarringBall ? " with the ball" : " without the ball");
        GameObject[] opponents = GameObject.FindGameObjectsWithTag("RedOpponent");
        // Tagged opponents still holding an AICollisionController count as standing; those without
        // it count as knocked out.
        int standing = opponents.Count(o => o.GetComponent<AICollisionController>() != null);
        player += ", opponents " + standing + " standing, " + (opponents.Length - standing) + " knocked out";
        return "clock " + GLQGameManager.timer + ", score " + manager.teamAScore + ":" + manager.teamBScore + ", panel " + panel + title + ", " + player + ", " + coins;
    }

    static string Do(string[] words)
    {
        // Parses with the invariant culture, so "0.5" reads the same on any locale. A bad word
        // throws FormatException and a missing one IndexOutOfRangeException; Main turns both into
        // one message.
        float number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // Finds an object of T or throws InvalidOperationException, whose message Main prints,
        // e.g. "LevelCompletet is not shown".
        T need<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>() ?? throw new InvalidOperationException(typeof(T).Name + " is not shown");
        switch (words[0])
        {
            case "play":
                need<GLQMenu>().PlayButtonPressed();
                break;
            // Holds the stick at the given axes with the pointer down for the given seconds, then
            // lets go; "stick 0 1 2" pushes forward for 120 frames. It returns before the shared
            // extra frame.
            case "stick":
                FixedJoystick stick = need<FixedJoystick>();
                stick.Horizontal = number(1);
                stick.Vertical = number(2);
                Host.Pointer = true;
                Run(number(3));
                Host.Pointer = false;
                stick.Horizontal = stick.Vertical = 0;
                return null;
            case "touch":
                GameObject runner = need<GLQPlayerController>().gameObject;
                // Picks the nearest object with that tag whose collider exists and is enabled, so
                // objects with disabled colliders are passed over.
                GameObject target = GameObject.FindGameObjectsWithTag(words[1]).Where(g => g.GetComponent<Collider>()?.enabled == true)
                    .OrderBy(g => Vector3.Distance(g.transform.position, runner.transform.position)).FirstOrDefault();
                if (target == null)
                {
                    return "nothing tagged " + words[1] + " to touch";
                }
                // The Rigidbody and Collider classes here compute no collisions, so contact is
                // made by sending OnTriggerEnter, with the target's collider, to the runner's
                // scripts.
                runner.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
                break;
            case "wait":
                Run(number(1));
                return null;
            case "video":
                need<CanvasScript>().OnVideoRewardBtnClick();
                break;
            case "continue":
                // Continue runs one frame here and one more below, two in all.
                need<LevelCompletet>().TapToContinue();
                Run(Frame);
                break;
            case "back":
                need<CanvasScript>().OnBackBtnClick();
                break;
            // An unknown word runs no frame.
            default:
                return "unknown command: " + words[0];
        }
        // Each remaining command gets one frame, so its effects show in the state printed next.
        Run(Frame);
        return null;
    }

    public static void Main()
    {
        // Subscribed before loading, so the objects are built as InGame loads, and again on any
        // later load of it.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "InGame")
            {
                SceneBuilder.BuildInGame();
            }
        };
        SceneManager.LoadScene("InGame");
        Run(2 * Frame);
        Console.WriteLine(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Words are split on spaces with empty ones dropped; a blank line prints nothing.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            string error;
            try
            {
                error = Do(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                error = "bad number or missing argument";
            }
            catch (InvalidOperationException e)
            {
                error = e.Message;
            }
            // A null error means success, and the state is then printed after the echoed command.
            Console.WriteLine("> " + line + ": " + (error ?? State()));
        }
    }
}
