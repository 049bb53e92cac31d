/*
 * Exercises Service, the bridge to the Android activity, against a scripted AndroidJavaObject.
 * Answers maps a method name to the string it returns, and Calls records each call as name(args),
 * which LastCall reads. Each test sets the answers a call needs, triggers a Service method, runs a
 * frame and checks coins in PlayerPrefs, GlobalValue fields, whether objects are active, or the
 * active scene. Exit wraps back-key handling: it loads a scene, lets setUp place objects, clears
 * the call log and reports either gameExit or the scene that is active afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests : World
{
    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // SceneManager.LoadScene finishes on the next frame, so one frame is run before the caller
        // uses the new scene.
        Host.Frame(Frame);
    }

    [Theory]
    [InlineData("1", "GameMain")]
    [InlineData("2", "GameMain1")]
    [InlineData("3", "Loading")]
    public void A1_LoadingOpensTheMenuOfTheUIType(string type, string scene)
    {
        Load("Loading");
        MainCamera();
        Add<LodingScene>("Loader");
        AndroidJavaObject.Answers["get_UI_Type"] = type;
        // The time scale is set to zero, yet the loader still leaves Loading between 2.9 and 3.1
        // seconds, so its wait ignores the time scale. UI type 3 maps to Loading.
        Time.timeScale = 0;
        Run(2.9f);
        Assert.Equal("Loading", Scene());
        Run(0.2f);
        Assert.Equal("get_UI_Type()", AndroidJavaObject.Calls[2]);
        Assert.Equal(scene, Scene());
    }

    [Theory]
    [InlineData("1", true)]
    [InlineData("0", false)]
    public void A2_VideoButtonsShowOnlyWhenTheAndroidSideSays1(string answer, bool shown)
    {
        // The answer is parsed into GlobalValue.VideoAppear, and only 1 shows the two canvas video
        // buttons and the colour changer's button.
        AndroidJavaObject.Answers["get_Show_Video_Button"] = answer;
        AndroidJavaObject.Answers["get_Show_Cm_Button"] = "1";
        SceneBuilder.BuildInGame();
        Run(Frame);
        ChangerColor changer = Changer();
        Assert.Equal(int.Parse(answer), GlobalValue.VideoAppear);
        Assert.Equal(1, GlobalValue.CommentAppear);
        Assert.Equal(shown, CanvasScript.instance.videoReward.activeSelf);
        Assert.Equal(shown, CanvasScript.instance.videoReward2.activeSelf);
        Assert.Equal(shown, changer.videoBtn.activeSelf);
    }

    [Theory]
    [InlineData(2, 1000)]
    [InlineData(3, 5000)]
    [InlineData(4, 10000)]
    [InlineData(5, 20000)]
    [InlineData(9, 0)]
    public void A3_PaidOrderAddsCoins(int order, int coins)
    {
        Service service = MainCamera();
        AndroidJavaObject.Answers["SDKPay"] = "true";
        // Each order has its own CallPay method, found by name. The argument 7 is passed to SDKPay
        // ahead of the order number, and a true answer credits 1000, 5000, 10000 or 20000 coins
        // for orders 2 to 5. CallPay9 credits nothing.
        typeof(Service).GetMethod("CallPay" + order).Invoke(service, new object[] { 7 });
        Run(Frame);
        Assert.Equal("SDKPay(7, " + order + ")", LastCall());
        Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void A3_OrderOneRecordsAndHidesItsBuyButton_UnpaidAddsNothing()
    {
        Service service = MainCamera();
        GameObject buy = Add("Canvas/MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1");
        // Unless SDKPay answers true, the order adds nothing and the buy button stays visible.
        service.CallPay1(0);
        Run(Frame);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.True(buy.activeSelf);
        AndroidJavaObject.Answers["SDKPay"] = "true";
        service.CallPay1(0);
        Run(Frame);
        // A paid order 1 credits 500 coins, sets record slot 0 to 1 and hides the Buy1 object at
        // its path under the shop.
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, GlobalValue.TheRecordNumber[0]);
        Assert.False(buy.activeSelf);
    }

    [Fact]
    public void A4_WatchedVideosGiveTheirRewards()
    {
        Service service = MainCamera();
        ChangerColor changer = Changer();
        // Named as Player renames itself in C2; the hero object is named after CurrentChar, 4.
        CharacterMovement runner = Add<CharacterMovement>("叫我第一名");
        GameManager game = Add<GameManager>("GameManager");
        PlayerLock hero = Add<PlayerLock>("4");
        PlayerPrefs.SetInt("CurrentChar", 4);
        PlayerPrefs.SetInt("ColorIndex", 3);
        // Rewards are paid only when show_Inter_Video_Ad answers true.
        AndroidJavaObject.Answers["show_Inter_Video_Ad"] = "false";
        service.CallVideo(1);
        Run(Frame);
        Assert.Equal("show_Inter_Video_Ad(1)", LastCall());
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));

        AndroidJavaObject.Answers["show_Inter_Video_Ad"] = "true";
        service.CallVideo(1);
        Run(Frame);
        // Type 1 gives 500 coins, type 2 unlocks the colour at ColorIndex 3 and hides the lock,
        // type 3 sets the runner's speed to 10, and type 5 sets the follower count to 2. Type 7
        // sets NumberTime to 1, type 9 sets SPECIALPOINTS to 30 and type 11 unlocks character 4.
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        changer.lockBtn.SetActive(true);
        service.CallVideo(2);
        Run(Frame);
        Assert.Equal(1, PlayerPrefs.GetInt("Color3"));
        Assert.False(changer.lockBtn.activeSelf);
        service.CallVideo(3);
        Run(Frame);
        Assert.Equal(10f, runner.speed);
        service.CallVideo(5);
        Run(Frame);
        Assert.Equal(2, game.PlayerFollowerCount);
        service.CallVideo(7);
        Run(Frame);
        Assert.Equal(1, PlayerPrefs.GetInt("NumberTime"));
        service.CallVideo(9);
        Run(Frame);
        Assert.Equal(30, PlayerPrefs.GetInt("SPECIALPOINTS"));
        service.CallVideo(11);
        Run(Frame);
        Assert.False(hero.isLock);
        // The default 1 in GetInt shows that the key 4 was really written as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("4", 1));
    }

    [Fact]
    public void A5_CommentsUnlockGame5AndAskTheButtonStateAgain()
    {
        Service service = MainCamera();
        GameObject game5Lock = Add("Game5Lock");
        service.gameObject.AddComponent<LoadScene>().Game5Lock = game5Lock;
        // Without a true answer the comment dialog is only shown and Game5Lock stays on.
        service.CallComment(1);
        Run(Frame);
        Assert.Equal("show_Cm_Dialog(1)", LastCall());
        Assert.True(game5Lock.activeSelf);

        AndroidJavaObject.Answers["show_Cm_Dialog"] = "true";
        // A true answer to comment 2 hides Game5Lock and sets record slot 6 without coins, then
        // asks the activity again whether to show the comment button.
        service.CallComment(2);
        Run(Frame);
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.False(game5Lock.activeSelf);
        Assert.Equal(1, GlobalValue.TheRecordNumber[6]);
        Assert.Equal("get_Show_Cm_Button()", LastCall());
        // Comment 1 with a true answer credits 5000 coins.
        service.CallComment(1);
        Run(Frame);
        Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void A6_RedeemCodeAddsItsCoins()
    {
        Service service = MainCamera();
        service.CallCdkey();
        Assert.Equal("show_Ex_Dialog()", LastCall());
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        service.GetEx_ID("1");
        // The two codes together add 5500 coins.
        service.GetEx_ID("10");
        Assert.Equal(5500, PlayerPrefs.GetInt("Coin"));
        PlayerPrefs.SetInt("Coin", 6000);
        // Code 0 leaves the 6000 set just before it unchanged.
        service.GetEx_ID("0");
        Assert.Equal(6000, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void A7_RecoveredOrderIsCredited()
    {
        Service service = MainCamera();
        service.CallBudan();
        Run(Frame);
        Assert.Equal("check_Budan_Now()", LastCall());
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        // With no answer nothing is credited; an answer of 3 credits 5000 coins, the same as paid
        // order 3.
        AndroidJavaObject.Answers["check_Budan_Now"] = "3";
        service.CallBudan();
        Run(Frame);
        Assert.Equal(5000, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void A8_RecordNumbersSurviveANewService()
    {
        Service service = MainCamera();
        // Record numbers start as ten zeros. After Host.Clear and a fresh Service, slot 0 still
        // holds the value set by the paid order, so creating a Service does not reset them.
        Assert.Equal(new int[10], GlobalValue.TheRecordNumber);
        Add("Canvas/MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1");
        AndroidJavaObject.Answers["SDKPay"] = "true";
        service.CallPay1(0);
        Run(Frame);
        Host.Clear();
        MainCamera();
        Assert.Equal(1, GlobalValue.TheRecordNumber[0]);
    }

    static string Exit(string scene, Action setUp = null)
    {
        Load(scene);
        Service service = MainCamera();
        setUp?.Invoke();
        Run(Frame);
        // Clearing the log first means the gameExit check sees only calls made during GameExit.
        AndroidJavaObject.Calls.Clear();
        service.GameExit();
        Run(Frame);
        return AndroidJavaObject.Calls.Contains("gameExit()") ? "gameExit" : Scene();
    }

    [Fact]
    public void A9_BackKeyFollowsTheRulesByScene()
    {
        // In lvl2 an active game-over panel leads back to Main menu; one left inactive by Make
        // keeps lvl2.
        Assert.Equal("Main menu", Exit("lvl2", () => Add<UI_Manager>("UI").gameOverPanel = Add("Over")));
        Assert.Equal("lvl2", Exit("lvl2", () => Add<UI_Manager>("UI").gameOverPanel = SceneBuilder.Make("Over")));
        // From Main menu the target follows get_UI_Type: 2 opens GameMain1 and 1 opens GameMain.
        GlobalValue.UITypeAppear = 1;
        AndroidJavaObject.Answers["get_UI_Type"] = "2";
        Assert.Equal("GameMain1", Exit("Main menu"));
        AndroidJavaObject.Answers["get_UI_Type"] = "1";
        Assert.Equal("GameMain", Exit("Main menu"));
        Assert.Equal("GameMain", Exit("chiji", () => Add<MainMenuGUI>("Menu")));
        // LXZZ and Gameplay stay put while their game-started flags are set, and otherwise return
        // to GameMain.
        FSGlobal.gamestart = true;
        Assert.Equal("LXZZ", Exit("LXZZ"));
        FSGlobal.gamestart = false;
        Assert.Equal("GameMain", Exit("LXZZ"));
        GameManager.isGameStarted = true;
        Assert.Equal("Gameplay", Exit("Gameplay"));
        GameManager.isGameStarted = false;
        Assert.Equal("GameMain", Exit("Gameplay"));
        GameObject audio = null;
        // Leaving MainMenu also destroys the AudioManager object.
        Assert.Equal("GameMain", Exit("MainMenu", () => audio = Add("AudioManager")));
        Assert.True(audio == null);
        // InGame returns to GameMain from its menu, stays during the match while panel 1 is
        // active, and leaves again once gameOver is set.
        Assert.Equal("GameMain", Exit("InGame", SceneBuilder.BuildInGame));
        Assert.Equal("InGame", Exit("InGame", () => { SceneBuilder.BuildInGame(); Run(Frame); CanvasScript.instance.ActivatingPanels(1); }));
        Assert.Equal("GameMain", Exit("InGame", () => { SceneBuilder.BuildInGame(); Run(Frame); CanvasScript.instance.ActivatingPanels(1); GLQGameManager.instance.gameOver = true; }));
        // Only the two main menus ask the activity to exit the game.
        Assert.Equal("gameExit", Exit("GameMain"));
        Assert.Equal("gameExit", Exit("GameMain1"));
    }

    [Fact]
    public void A10_OtherCallsReachTheActivity()
    {
        Service service = MainCamera();
        AndroidJavaObject.Calls.Clear();
        service.CallInMenu();
        service.CallInGame();
        service.CallShowAds();
        service.CallShowAdsLevel();
        service.CallGetNoTest_BL();
        service.CallCheckAgain();
        service.CallShowToast("saved");
        service.OpenMoreGame();
        // The eight calls reach eight activity methods, recorded in the order they were made.
        Assert.Equal(new[] { "in_Maps_Screen()", "in_Game_Screen()", "show_Inter_Ad()", "get_Show_Ad_Level()", "get_NoTest_BL()",
            "checkSendFlag_Again()", "showToast(saved)", "JD_MoreGame()" }, AndroidJavaObject.Calls);
    }

    [Fact]
    public void A11_OpenInfoShowsTheInformation()
    {
        Service service = MainCamera();
        GameObject information = SceneBuilder.Make("Canvas/Information");
        // OpenInfo activates the Information object, which Make created inactive.
        service.OpenInfo();
        Assert.True(information.activeSelf);
    }
}
