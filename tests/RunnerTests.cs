/*
 * Checks runner and menu scripts one component at a time. Each test creates bare objects with
 * SceneBuilder.Make or Add and fills the public fields a component needs. It then activates the
 * object and reads back names, colours, positions, labels and PlayerPrefs values. Objects from
 * SceneBuilder.Make start inactive, which is why their fields are assigned before SetActive(true).
 * Several cases depend on PlayerPrefs keys such as ColorIndex, Color<n> and NumberTime being set
 * before activation.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RunnerTests : World
{
    [Fact]
    public void C1_AiManagerSpawnsNumberTimeCopiesAtEachGroup()
    {
        GameObject prefab = SceneBuilder.Make("Prefabs/AI");
        // The Prefabs parent is turned off while the template stays activeSelf.
        // FindGameObjectsWithTag skips inactive objects, so only the copies are counted.
        prefab.transform.parent.gameObject.SetActive(false);
        prefab.SetActive(true);
        AiManager manager = SceneBuilder.Make("AiManager", typeof(AiManager)).GetComponent<AiManager>();
        manager.aiprefab = prefab;
        manager.playAiGroup = new[] { Add("Group1"), Add("Group2") };
        manager.playAiGroup[1].transform.position = new Vector3(5, 0, 0);
        // NumberTime is the number of copies per group: 2 groups times 2 gives 4 copies, 2 of them
        // at Group2's position (5, 0, 0).
        PlayerPrefs.SetInt("NumberTime", 2);
        manager.gameObject.SetActive(true);
        Run(Frame);
        GameObject[] copies = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "AI(Clone)").ToArray();
        Assert.Equal(4, copies.Length);
        Assert.Equal(2, copies.Count(c => c.transform.position == new Vector3(5, 0, 0)));
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(0, 0)]
    public void C2_PlayerTakesItsNameAndAnUnlockedColour(int unlocked, int shown)
    {
        MainCamera();
        ChangerColor changer = Changer();
        // The chosen colour is index 3. Color3 set to 1 unlocks it, so the hair shows colour 3;
        // set to 0, the hair falls back to colour 0.
        PlayerPrefs.SetInt("ColorIndex", 3);
        PlayerPrefs.SetInt("Color3", unlocked);
        GameObject go = SceneBuilder.Make("Someone", typeof(Player));
        Player player = go.GetComponent<Player>();
        player.body = Add<SkinnedMeshRenderer>("P/Body").gameObject;
        player.clothing = Add<SkinnedMeshRenderer>("P/Clothing").gameObject;
        player.hair = Add<MeshRenderer>("P/Hair").gameObject;
        go.SetActive(true);
        // Activation renames the player object to this fixed name; A4 relies on the same name for
        // the runner.
        Assert.Equal("叫我第一名", go.name);
        Assert.Equal(changer.color[shown], player.hair.GetComponent<MeshRenderer>().materials[0].color);
    }

    [Fact]
    public void C3_ColoursCycleWithWrapAndShowTheirLock()
    {
        MainCamera();
        ChangerColor changer = Changer();
        Material body = changer.body.GetComponent<SkinnedMeshRenderer>().materials[0];
        Assert.False(changer.lockBtn.activeSelf);
        // Left from index 0 wraps to the last colour, 9, paints the body and shows the lock
        // because Color9 is unset.
        changer.Left();
        Assert.Equal(9, PlayerPrefs.GetInt("ColorIndex"));
        Assert.Equal(changer.color[9], body.color);
        Assert.True(changer.lockBtn.activeSelf);
        // After Color9 is unlocked, stepping away and back hides the lock, so the lock state is
        // read again on each move.
        PlayerPrefs.SetInt("Color9", 1);
        changer.Left();
        changer.Right();
        Assert.False(changer.lockBtn.activeSelf);
        // Right from 9 wraps back to 0 and plays the button sound.
        changer.Right();
        Assert.Equal(0, PlayerPrefs.GetInt("ColorIndex"));
        Assert.True(changer.buttonAudio.isPlaying);
        // Buy asks for video 2, the reward that A4 shows unlocking the current colour.
        changer.Buy();
        Assert.Equal("show_Inter_Video_Ad(2)", LastCall());
    }

    [Fact]
    public void C4_RunnerMovesAndTurnsAtTriggers()
    {
        GameObject go = Add("Runner", typeof(CapsuleCollider), typeof(CharacterMovement));
        CharacterMovement runner = go.GetComponent<CharacterMovement>();
        DirectionTrigger left = Add<DirectionTrigger>("Left");
        DirectionTrigger right = Add<DirectionTrigger>("Right");
        right.direction = DirectionTrigger.Direction.right;
        // The runner starts moving along +z at 5 units per second.
        Run(1);
        Assert.Equal(new Vector3(0, 0, 5), go.transform.position);
        // Each trigger sets a fixed heading, left to yaw 0 and right to yaw 90. A trigger met
        // while already on its heading changes nothing.
        left.gameObject.SendMessage("OnTriggerEnter", go.GetComponent<Collider>());
        Assert.Equal(0f, go.transform.rotation.eulerAngles.y);
        right.gameObject.SendMessage("OnTriggerEnter", go.GetComponent<Collider>());
        Assert.Equal(90f, go.transform.rotation.eulerAngles.y);
        right.gameObject.SendMessage("OnTriggerEnter", go.GetComponent<Collider>());
        Assert.Equal(90f, go.transform.rotation.eulerAngles.y);
        left.gameObject.SendMessage("OnTriggerEnter", go.GetComponent<Collider>());
        Assert.Equal(0f, go.transform.rotation.eulerAngles.y);
        // Six 15-degree turns bring the yaw to 90 by hand, and a left trigger still gives 0, so
        // the heading is assigned, not added.
        for (int i = 0; i < 6; i++)
        {
            go.transform.rotation *= Quaternion.Euler(0, 15, 0);
        }
        left.gameObject.SendMessage("OnTriggerEnter", go.GetComponent<Collider>());
        Assert.Equal(0f, go.transform.rotation.eulerAngles.y);
        // SpeedBtn doubles the speed to 10: one more second moves z from 5 to about 15, and Near
        // allows for float error.
        runner.SpeedBtn();
        Run(1);
        Near(new Vector3(0, 0, 15), go.transform.position);
    }

    [Fact]
    public void C5_EveryAiPlayerGetsADifferentName()
    {
        UpdateRandomName names = SceneBuilder.Make("Names", typeof(UpdateRandomName)).GetComponent<UpdateRandomName>();
        names.AIPlayersName = Enumerable.Range(0, 10).Select(i => Add("AI" + i)).ToArray();
        names.gameObject.SetActive(true);
        Run(Frame);
        // All ten AI names must differ and each must be a single capitalised word.
        Assert.Equal(10, names.AIPlayersName.Select(a => a.name).Distinct().Count());
        Assert.All(names.AIPlayersName, a => Assert.Matches("^[A-Z][a-z]+$", a.name));
    }

    [Fact]
    public void C6_RandomNamesComeFromTheNameFile()
    {
        RandomName.LoadPlayerNameText();
        string[] names = Enumerable.Range(0, 50).Select(i => RandomName.getRandomName()).Distinct().ToArray();
        Assert.True(names.Length > 1);
        // Names from the file contain neither CR nor LF, so line splitting strips both.
        Assert.All(names, n => Assert.DoesNotMatch("[\r\n]", n));
    }

    [Fact]
    public void C7_RankingFillsRowsInOrder()
    {
        PlayerPrefs.SetString("PlayerName", "Me");
        UpdateRanking ranking = Add<UpdateRanking>("Ranking");
        ranking.playerInfos = Enumerable.Range(0, 3).Select(i =>
        {
            UI_PlayerInfo row = Add<UI_PlayerInfo>("Ranking/Row" + i);
            row.playerName = Add<Text>("Ranking/Row" + i + "/Name");
            row.bg = Add<Image>("Ranking/Row" + i + "/Bg");
            row.text = SceneBuilder.Make("Ranking/Row" + i + "/Dead");
            row.playerColor = new Color(0, 1, 0);
            row.AIColor = new Color(1, 0, 0);
            return row;
        }).ToList();
        ranking.PlayersNameList.AddRange(new[] { "Bot", "Me" });
        ranking.UpdateRankingName();
        // Rows fill in list order and an unused row keeps null text. The row whose name matches
        // PlayerName gets playerColor and the others get AIColor. The name list is emptied
        // afterwards.
        Assert.Equal(new[] { "Bot", "Me", null }, ranking.playerInfos.Select(r => r.playerName.text));
        Assert.Equal(new Color(1, 0, 0), ranking.playerInfos[0].bg.color);
        Assert.Equal(new Color(0, 1, 0), ranking.playerInfos[1].bg.color);
        Assert.Empty(ranking.PlayersNameList);
        ranking.playerInfos[0].MakeDead();
        Assert.True(ranking.playerInfos[0].text.activeSelf);
    }

    [Fact]
    public void C8_KilledByShowsTheKillerAndRestartReloads()
    {
        // Gameplay is loaded first so that Restart reloads it. The load counter is attached later,
        // so only Restart's load is counted.
        SceneManager.LoadScene("Gameplay");
        Run(Frame);
        MainCamera();
        KilledBy killed = SceneBuilder.Make("Killed", typeof(KilledBy)).GetComponent<KilledBy>();
        killed.Killedname = Add<Text>("Killed/Name");
        killed.gameObject.SetActive(true);
        PlayerController.killedBy = "Bot";
        killed.KilledByMethod();
        Assert.Equal("Bot", killed.Killedname.text);
        Follower.TotalFollowersCount = 5;
        int loaded = 0;
        SceneManager.sceneLoaded += (scene, mode) => loaded++;
        killed.Restart();
        Run(Frame);
        // Restart also sets the static follower count back to zero.
        Assert.Equal(0, Follower.TotalFollowersCount);
        Assert.Equal(1, loaded);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void C9_LevelTextShowsTheCurrentLevel()
    {
        ExpLevelManager level = SceneBuilder.Make("Level", typeof(ExpLevelManager)).GetComponent<ExpLevelManager>();
        level.levelText = Add<Text>("Level/Text");
        level.gameObject.SetActive(true);
        Run(Frame);
        // The label follows the level field on later frames too, not only at start.
        Assert.Equal("第 1 关", level.levelText.text);
        level.level = 12;
        Run(Frame);
        Assert.Equal("第 12 关", level.levelText.text);
    }
}
