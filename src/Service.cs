/*
 * Bridges the game to the Android activity and applies the rewards it reports back. Each Call
 * method gets UnityPlayer's currentActivity and invokes a named Java method on it, often after
 * recording a pending number in a static field. The matching Get method receives the reply as a
 * string, looks up that pending number and grants coins, unlocks or boosts through PlayerPrefs,
 * GlobalValue and other scene objects. After a successful reply the number is reset to 99, which
 * matches no branch. GameExit picks a target scene from the active scene and its state, and for
 * one scene it waits for the UI type reply in GetUIType.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Service : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the most recent Service, so other scripts can reach the bridge without a
    /// reference.
    /// </summary>
    public static Service instance;
    /// <summary>
    /// Pending purchase number, set by the CallPay methods or GetBudanCallback and read by
    /// GetPayCallback; 99 means no purchase is pending.
    /// </summary>
    private static int order_num = 99;
    /// <summary>
    /// Pending rewarded-video number for GetVideoCallback, reset to 99 after a successful reply.
    /// </summary>
    public static int order_num1 = 99;
    /// <summary>
    /// Pending comment-dialog number for GetCmCallback, reset to 99 after a successful reply.
    /// </summary>
    public static int order_num2 = 99;
    /// <summary>
    /// When true, Awake skips the startup queries to the activity; it is false unless another
    /// script sets it.
    /// </summary>
    public static bool UnityEditor;
    /// <summary>
    /// Scratch value only; the stored balance is the "Coin" preference, which every reward reads
    /// fresh before adding to it.
    /// </summary>
    private int _Coin;
    GameObject BackBtn;
    GameObject GW_GAME_SELECT;
    GameObject Menu;
    GameObject EndGameUI;
    GameObject BackMainmenuButton;
    GameObject WinPanel;
    GameObject LosePanel;
    /// <summary>
    /// Set by GameExit and cleared by GetUIType, so that only a UI type reply that follows an exit
    /// request loads a scene.
    /// </summary>
    bool exitOnUIType;

    void Awake()
    {
        // Loaded before any reply can arrive, because the pay and comment callbacks write into
        // this array and save it back whole.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        instance = this;
        // The replies to these two queries arrive later, in GetValueOfVideoCallback and
        // GetValueOfCommentCallback.
        if (!UnityEditor)
        {
            CallVideoAppeared();
            CallCommentAppeared();
        }
    }
    void Start()
    {
    }
    void Update()
    {

    }
    //—————————————————付费接口（6个）——————————————————

    public void CallPay1(int index)
    {
        // The Java method name passed to Call must match a method on the activity exactly, and the
        // same holds for every other bridge call here.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Recorded before the call so the later reply knows the pack: 1 to 5 give 500, 1000, 5000,
        // 10000 and 20000 coins, and 9 matches no reward branch.
        order_num = 1;
        activity.Call("SDKPay", index, order_num);
    }

    public void CallPay2(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 2;
        activity.Call("SDKPay", index, order_num);
    }
    public void CallPay3(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 3;
        activity.Call("SDKPay", index, order_num);
    }
    public void CallPay4(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 4;
        activity.Call("SDKPay", index, order_num);
    }
    public void CallPay5(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 5;
        activity.Call("SDKPay", index, order_num);
    }

    public void CallPay9(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        order_num = 9;
        activity.Call("SDKPay", index, order_num);
    }

    //接收支付回调
    public void GetPayCallback(string str)
    {
        // bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces; any
        // other text throws FormatException before the pending number is reset.
        bool payok = bool.Parse(str);
        if (payok == true)
        {
            if (order_num == 1)
            {
                // For example, 200 stored coins and pack 1 save 700; this pack also marks record
                // slot 0 and then hides the Buy1 button, which must exist at this path under
                // Canvas.
                _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
                GlobalValue.TheRecordNumber[0] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
            }
            else if (order_num == 2)
            {
                _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 3)
            {
                _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 4)
            {
                _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 5)
            {
                _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }

            // Reset only on success, so after a "false" reply the pending number stays until the
            // next purchase call overwrites it.
            order_num = 99;

        }
    }

    //进入菜单界面
    public void CallInMenu()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("in_Maps_Screen");
    }

    //进入游戏界面
    public void CallInGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("in_Game_Screen");
    }

    //————————————————————看视频（13个）————————————————————————
    public void CallVideo(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Reply rewards by number: 1 gives 500 coins, 2 unlocks a colour, 3 gives speed, 5 adds
        // two followers, 7 sets "NumberTime", 9 adds 30 special points, 11 unlocks a hero; other
        // numbers change nothing.
        order_num1 = num;
        activity.Call("show_Inter_Video_Ad", order_num1);
    }

    //视频回调
    public void GetVideoCallback(string str)
    {
        // The checks are separate ifs, but only one can match because they all test the single
        // pending value.
        if (bool.Parse(str))
        {
            if (order_num1 == 1)
            {
                //添加金币
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            if (order_num1 == 2)
            {
                // The key is built from the selected colour index: for example, ColorIndex 3 sets
                // "Color3" to 1, and a missing ColorIndex reads as 0.
                PlayerPrefs.SetInt("Color" + PlayerPrefs.GetInt("ColorIndex"), 1);
                ChangerColor.instance.IsUnlock(PlayerPrefs.GetInt("ColorIndex"));
            }
            if (order_num1 == 3)
            {
                //男主加速
                GameObject.Find(PlayerPrefs.GetString("PlayerName", "叫我第一名")).GetComponent<CharacterMovement>().SpeedBtn();
            }
            if (order_num1 == 4)
            {
            }
            if (order_num1 == 5)
            {
                //加跟班
                GameManager.Instance.PlayerFollowerCount += 2;
            }
            if (order_num1 == 6)
            {
            }
            if (order_num1 == 7)
            {
                //延长时间
                PlayerPrefs.SetInt("NumberTime", 1);
            }
            if (order_num1 == 8)
            {
            }
            if (order_num1 == 9)
            {
                //星能
                PlayerPrefs.SetInt("SPECIALPOINTS", PlayerPrefs.GetInt("SPECIALPOINTS") + 30);
            }
            if (order_num1 == 10)
            {

            }
            if (order_num1 == 11)
            {
                //英雄解锁
                GameObject.Find(PlayerPrefs.GetInt("CurrentChar").ToString()).GetComponent<PlayerLock>().isLock = false;
                PlayerPrefs.SetInt(PlayerPrefs.GetInt("CurrentChar").ToString(), 0);
            }
            if (order_num1 == 12)
            {

            }
            if (order_num1 == 13)
            {

            }
            order_num1 = 99;
        }
    }

    //————————————————————————看评论(2个)—————————————————————————	
    public void CallComment(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Reply number 1 grants 5000 coins plus the Game5 unlock, and number 2 grants the unlock
        // alone.
        order_num2 = num;
        activity.Call("show_Cm_Dialog", order_num2);
    }

    //评论回调
    public void GetCmCallback(string str)
    {
        if (bool.Parse(str))
        {
            if (order_num2 == 1)
            {
                //这里是看评论解锁1 金币奖励
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
                // The LoadScene component must be on this same GameObject; record slot 6 is then
                // marked and the array saved.
                GetComponent<LoadScene>().Game5Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }
            else if (order_num2 == 2)
            {
                //这里是看评论解锁2 解锁奖励
                GetComponent<LoadScene>().Game5Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }

            order_num2 = 99;
            // Re-queries the comment button state after a reward, so GlobalValue.CommentAppear is
            // refreshed by the next GetValueOfCommentCallback.
            CallCommentAppeared();
        }
    }
    //——————————————————获取看视频与看评论按钮出现状态—————————————————————
    public void CallVideoAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("get_Show_Video_Button");
    }

    //接收调用函数回调
    public void GetValueOfVideoCallback(string str)
    {
        // The reply must be an integer string, otherwise int.Parse throws FormatException and the
        // stored value stays unchanged.
        GlobalValue.VideoAppear = int.Parse(str);
    }

    public void CallCommentAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("get_Show_Cm_Button");
    }

    //接收调用函数回调
    public void GetValueOfCommentCallback(string str)
    {
        GlobalValue.CommentAppear = int.Parse(str);
    }
    //————————————————激活码————————————————————————————
    public void CallCdkey()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("show_Ex_Dialog");
    }
    //-----------------------激活码回调
    public void GetEx_ID(string str)
    {
        // Codes 1 to 10 add the code times 500 coins, so code 7 adds 3500; any other code writes
        // the current balance back unchanged.
        int index = int.Parse(str);
        _Coin = PlayerPrefs.GetInt("Coin", (int)0);
        if (index == 1)
        {
            //0.1现金码，获得500金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 500;
        }
        else if (index == 2)
        {
            //1现金码，获得1000金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 1000;
        }
        else if (index == 3)
        {
            //1.5现金码，获得1500金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 1500;
        }
        else if (index == 4)
        {
            //2现金码，获得2000金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 2000;
        }
        else if (index == 5)
        {
            //2.5现金码，获得2500金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 2500;
        }
        else if (index == 6)
        {
            //3现金码，获得3000金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 3000;
        }
        else if (index == 7)
        {
            //3.5现金码，获得3500金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 3500;
        }
        else if (index == 8)
        {
            //4现金码，获得4000金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 4000;
        }
        else if (index == 9)
        {
            //4.5现金码，获得4500金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 4500;
        }
        else if (index == 10)
        {
            //5现金码，获得5000金币
            _Coin = PlayerPrefs.GetInt("Coin", (int)0) + 5000;
        }
        // This is the only write to the balance, shared by all the code branches above.
        PlayerPrefs.SetInt("Coin", _Coin);
    }
    //-----------------------提审通知
    public void CallGetNoTest_BL()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("get_NoTest_BL");
    }
    public void GetPercentCallback(string str)
    {
        int index = int.Parse(str);
    }
    //------------------------补单
    public void CallBudan()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("check_Budan_Now");
    }
    public void GetBudanCallback(string str)
    {
        // A nonzero reply is treated as a pending purchase number and replayed through
        // GetPayCallback, so 3 adds 5000 coins; 0 means there is nothing to restore.
        int index = int.Parse(str);
        if (index != 0)
        {
            order_num = index;
            GetPayCallback("true");
        }

    }

    //------------404广告显示~~~~~还没开放
    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("get_Show_Ad_Level");
    }
    public void GetShowAdsLevel(string str)
    {
        int index = int.Parse(str);

    }
    //------------主动展示
    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("show_Inter_Ad");
    }

    //----------------检测补单
    public void CallCheckAgain()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("checkSendFlag_Again");
    }
    //-----------------------显示toast
    public void CallShowToast(string message)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("showToast", message);
    }
    //-------------------------------------------------

    public void GameExit()
    {
        // The branches are tried in order and only the first match runs; an active scene or state
        // that matches none of them does nothing.
        if (SceneManager.GetActiveScene().name.Substring(0, 3) == "lvl" && UI_Manager.instance.gameOverPanel.activeSelf)
        {
            SceneManager.LoadScene("Main menu");
        }
        else if (SceneManager.GetActiveScene().name == "Main menu")
        {
            // The UI type arrives later, in GetUIType, which then loads the menu of that type.
            exitOnUIType = true;
            CallUIType();
        }
        else if (SceneManager.GetActiveScene().name == "chiji" && MainMenuGUI.instance.gameObject.activeSelf)
        {
            SceneManager.LoadScene("GameMain");
        }
        else if (SceneManager.GetActiveScene().name == "LXZZ" && !FSGlobal.gamestart)
        {
            SceneManager.LoadScene("GameMain");
        }
        else if (SceneManager.GetActiveScene().name == "Gameplay" && !GameManager.isGameStarted)
        {
            SceneManager.LoadScene("GameMain");
        }
        else if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            // Only this branch removes the AudioManager object before it loads GameMain.
            Destroy(GameObject.Find("AudioManager"));
            SceneManager.LoadScene("GameMain");
        }
        else if (SceneManager.GetActiveScene().name == "InGame" && GLQGameManager.instance.gameOver)
        {
            SceneManager.LoadScene("GameMain");
        }
        else if (SceneManager.GetActiveScene().name == "InGame" && CanvasScript.instance.panels[0].activeSelf)
        {
            SceneManager.LoadScene("GameMain");
        }
        else if (SceneManager.GetActiveScene().name == "GameMain")
        {
            // From the two game main scenes, the exit itself is left to the activity's gameExit
            // method.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("gameExit");
        }
        else if (SceneManager.GetActiveScene().name == "GameMain1")
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("gameExit");
        }
    }


    public void OpenMoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("JD_MoreGame");
    }


    /// <summary>
    /// The reply comes back in GetUIType, which GameExit relies on when the "Main menu" scene is
    /// active.
    /// </summary>
    public void CallUIType()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("get_UI_Type");
    }

    public void GetUIType(string str)
    {
        // The type is always stored, but a scene loads only after an exit request: 1 loads
        // GameMain, 2 loads GameMain1, and any other value just clears the request.
        GlobalValue.UITypeAppear = int.Parse(str);
        if (exitOnUIType)
        {
            exitOnUIType = false;
            if (GlobalValue.UITypeAppear == 1)
            {
                SceneManager.LoadScene("GameMain");
            }
            else if (GlobalValue.UITypeAppear == 2)
            {
                SceneManager.LoadScene("GameMain1");
            }
        }
    }
    // Information 显示
    public void OpenInfo()
    {
        // The null-conditional covers only a missing Information child; an active object named
        // "Canvas" must exist, or the lookup throws before reaching it.
        GameObject informationGo = GameObject.Find("Canvas").transform.Find("Information")?.gameObject;
        if (informationGo != null)
        {
            informationGo.SetActive(true);
        }
    }
}
