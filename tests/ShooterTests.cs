/*
 * Tests the shooter's characters. The constructor sets up a CharacterManager with two graphics
 * templates, Knight and Orc, each with Head and Body parts tagged Enemy. Enemy builds a Character
 * at a given x with its own gun object. A character takes one template at random and parents a
 * clone of it, so names are checked against either template. Several tests advance time to see
 * timed effects: the boss sign's delay, the enemy slide-in, and the removal of dead characters and
 * coins.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShooterTests : World
{
    readonly CharacterManager manager;

    public ShooterTests()
    {
        manager = SceneBuilder.Make("CharacterManager", typeof(CharacterManager)).GetComponent<CharacterManager>();
        manager.CharactersGraphics = new[] { Graphics("Knight"), Graphics("Orc") };
        // Activated last, so the graphics list is already set when the manager becomes active.
        manager.gameObject.SetActive(true);
    }

    static GameObject Graphics(string name)
    {
        CharacterGraphics graphics = SceneBuilder.Make("Prefabs/" + name, typeof(CharacterGraphics)).GetComponent<CharacterGraphics>();
        graphics.enemyName = name;
        graphics.head = SceneBuilder.Make("Prefabs/" + name + "/Head");
        graphics.body = SceneBuilder.Make("Prefabs/" + name + "/Body");
        graphics.head.tag = graphics.body.tag = "Enemy";
        return graphics.gameObject;
    }

    static Character Enemy(int life, bool isBoss = false, bool isPlayer = false, float x = 0)
    {
        // CharactersSpawnEffect comes with every Character; D4 shows it slides enemies in while a
        // player stays where it was placed.
        GameObject go = SceneBuilder.Make(isPlayer ? "Player" : "Enemy", typeof(Character), typeof(CharactersSpawnEffect));
        go.transform.position = new Vector3(x, 0, 0);
        Character character = go.GetComponent<Character>();
        character.life = life;
        character.isBoss = isBoss;
        character.isPlayer = isPlayer;
        character.GunGraphics = SceneBuilder.Make((isPlayer ? "Player" : "Enemy") + "/Gun");
        go.SetActive(true);
        return character;
    }

    [Fact]
    public void D1_BossSignIntroducesTheBoss()
    {
        Add<PlayerStatusHandler>("Player");
        Add<GameEngine>("Engine");
        Character boss = Enemy(200, isBoss: true);
        BossSign sign = SceneBuilder.Make("BossSign", typeof(BossSign), typeof(Animation)).GetComponent<BossSign>();
        sign.startAnimation = sign.GetComponent<Animation>();
        sign.healthBar = Add("BossSign/Bar");
        sign.slider = Add<Slider>("BossSign/Bar/Slider");
        sign.bossName = Add<Text>("BossSign/Name");
        sign.gameObject.SetActive(true);
        // As soon as the sign activates, the bar is hidden and the intro animation plays.
        Assert.False(sign.healthBar.activeSelf);
        Assert.True(sign.startAnimation.isPlaying);
        Run(Frame);
        Assert.Equal(boss.graphicsProperty.enemyName, sign.bossName.text);
        boss.life = 100;
        // The bar and the aiming status appear together, between 0.95 and 1.05 seconds.
        Run(0.95f);
        Assert.False(sign.healthBar.activeSelf);
        Assert.Equal(PlayerStatusHandler.Status.standing, PlayerStatusHandler.instance.status);
        Run(0.1f);
        Assert.True(sign.healthBar.activeSelf);
        Assert.Equal(PlayerStatusHandler.Status.aiming, PlayerStatusHandler.instance.status);
        boss.life = 25;
        Run(Frame);
        // A life of 25 gives 0.25, so the scale here is 100, not the 200 the boss was made with.
        Assert.Equal(0.25f, sign.slider.value);
    }

    [Fact]
    public void D2_DamageKillsBelowZeroOnly()
    {
        CharacterHitsManager hits = SceneBuilder.Make("Hits", typeof(CharacterHitsManager)).GetComponent<CharacterHitsManager>();
        hits.damageTextEffect = SceneBuilder.Make("Prefabs/DamageText", typeof(DamageText), typeof(TextMesh));
        hits.damageTextEffect.GetComponent<DamageText>().textMesh = hits.damageTextEffect.GetComponent<TextMesh>();
        hits.damageTextEffect.SetActive(true);
        hits.gameObject.SetActive(true);
        Character boss = Enemy(50, isBoss: true);
        // Damage equal to life leaves 0 and shows the damage text, but does not kill.
        hits.DamageEnemy(50);
        Assert.Equal(0, boss.life);
        Assert.Equal("-50", DamageText.instance.textMesh.text);
        Assert.Null(boss.Graphics.GetComponent<Rigidbody>());
        // Going below zero kills: rigidbodies are added to the graphics and the gun, and the head
        // and body lose their Enemy tag.
        hits.DamageEnemy(1);
        Assert.True(boss.isDead());
        Assert.NotNull(boss.Graphics.GetComponent<Rigidbody>());
        Assert.NotNull(boss.GunGraphics.GetComponent<Rigidbody2D>());
        Assert.Equal("Untagged", boss.graphicsProperty.head.tag);
        Assert.Equal("Untagged", boss.graphicsProperty.body.tag);
        // Damage on a dead boss is ignored, so life stays at -1.
        hits.DamageEnemy(10);
        Assert.Equal(-1, boss.life);
        // The dead boss is destroyed between 4.9 and 5.1 seconds.
        Run(4.9f);
        Assert.True(boss != null);
        Run(0.2f);
        Assert.True(boss == null);
    }

    [Fact]
    public void D3_CharacterBuildsFromARandomGraphic()
    {
        Assert.Contains(manager.GetRandomChar(), manager.CharactersGraphics);
        Character enemy = Enemy(10);
        // Character.enemy refers to the enemy just made, whose clone of a template hangs under it.
        Assert.Same(enemy, Character.enemy);
        Assert.Equal(enemy.transform, enemy.Graphics.transform.parent);
        Assert.Contains(enemy.graphicsProperty.enemyName, new[] { "Knight", "Orc" });
        Assert.Equal(enemy.graphicsProperty.enemyName + "(Clone)", enemy.Graphics.name);
    }

    [Fact]
    public void D4_EnemiesSlideInAndThePlayerStays()
    {
        Character enemy = Enemy(10, x: 2);
        Character player = Enemy(10, isPlayer: true, x: -2);
        Run(Frame);
        // After a frame the enemy has been moved out past x 4 and slides back to its x of 2 within
        // 0.8 seconds; the player at -2 is not moved.
        Assert.True(enemy.transform.position.x > 4);
        Assert.Equal(-2f, player.transform.position.x);
        Run(0.8f);
        Assert.Equal(new Vector3(2, 0, 0), enemy.transform.position);
    }

    [Fact]
    public void D5_CoinIsCreditedAndGoes()
    {
        Add<GameEventsCollection>("Events");
        ChijiCoin coin = SceneBuilder.Make("Coin", typeof(ChijiCoin), typeof(Rigidbody2D)).GetComponent<ChijiCoin>();
        coin.rigid = coin.GetComponent<Rigidbody2D>();
        coin.gameObject.SetActive(true);
        Run(Frame);
        // Activation credits one coin at once and throws the coin upward at 3 or more.
        Assert.Equal(1, PlayerPrefs.GetInt("Coin"));
        Assert.True(coin.rigid.velocity.y >= 3);
        Run(2.9f);
        Assert.True(coin != null);
        // The coin is destroyed between 2.9 and 3.1 seconds.
        Run(0.2f);
        Assert.True(coin == null);
    }

    [Fact]
    public void D6_ChangeStatusSetsThePlayersStatus()
    {
        PlayerStatusHandler status = Add<PlayerStatusHandler>("Player");
        status.ChangeStatus(PlayerStatusHandler.Status.shooting);
        Assert.Equal(PlayerStatusHandler.Status.shooting, PlayerStatusHandler.instance.status);
    }
}
