/*
 * Tests the four boss fights. Fight builds a "Boss Level n" scene around a boss object, a pill
 * prefab tagged EnemyWeapon, a win screen and a leftover enemy, then loads it and runs one frame;
 * Boss picks the controller type from the level number. Hit sends thrown-item triggers to the
 * boss, and Thrown counts EnemyWeapon objects, so the tests can check health, rage, throws, death,
 * unlocks and win-screen totals. Win, Won and Item are set inside the scene builder and read
 * afterwards, so they hold only the objects of the latest Fight call.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Level1;

public class BossTests
{
    static WinScreen Win;
    static GameObject Won;
    /// <summary>
    /// The thrown item's collider, passed as the argument of every OnTriggerEnter2D message that
    /// Hit sends.
    /// </summary>
    static Collider2D Item;

    // "Boss Level n": HUD with both bars, fight manager, win screen, MelveriaBoss running at the boss, a leftover enemy.
    static T Fight<T>(int n, Func<GameObject, GameObject, T> boss) where T : Component
    {
        Play.Fresh();
        // Only the builder lambda assigns b, and b is read only after Runner.Load and one Step.
        T b = null;
        Play.Scene("Boss Level " + n, () =>
        {
            Managers();
            Interface();
            Bar("HealthBarBoss", "HealthBarBoss");
            Add<BossFightManager>(Make("FightManager", "FightManager"));
            GameObject w = Make("WinScreen", "Untagged", Make("PopUpCanvas", "PopUpCanvas"));
            Make("A", "Untagged", w);
            Make("B", "Untagged", w);
            GameObject panel = Make("Panel", "Untagged", w);
            Make("C", "Untagged", panel);
            Won = Make("GameWon", "Untagged", panel);
            // GameWon starts inactive so the tests can check that the win screen turns it on.
            Won.SetActive(false);
            // texts are four labels under GameWon; the tests read texts[0] as the county line and
            // texts[3] as the total.
            Win = Add<WinScreen>(w, "gameWon", Won, "panel", panel, "txt_Total", Label("Total", w),
                "texts", Enumerable.Range(0, 4).Select(i => Label("T", Won)).ToArray());
            Player = Runner_(0);
            // The player's own controller is removed so MelveriaBoss alone moves the runner toward
            // the boss (speed 1.7, stopOffset 20).
            UnityEngine.Object.DestroyImmediate(Player.GetComponent<PlatformerCharacter2D>());
            Add<MelveriaBoss>(Player, "speed", 1.7f, "stopOffset", 20);
            Camera(Player);
            Floor();
            // The leftover enemy at x 60; BossFight expects the fight to deactivate it, and Boss
            // also hands it to the controller as its adds.
            Enemy = Walker(60, 100);
            GameObject t = Make("Thrown", "ThrowableItem");
            // The thrown item is parked far from the fight and made kinematic; it is only ever
            // used through the messages that Hit sends.
            t.transform.position = new Vector3(-90, 90, 0);
            Add<Rigidbody2D>(t).isKinematic = true;
            Item = Add<CircleCollider2D>(t);
            GameObject go = Make("Boss", "Boss");
            go.transform.position = new Vector3(30, 1, 0);
            // Skillet becomes child 0 of the boss, so the Lepage head that Boss adds later is
            // child 1.
            Make("Skillet", "Untagged", go);
            Add<Rigidbody2D>(go).isKinematic = true;
            Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(2, 4));
            Add<Animator>(go);
            Add<SpriteRenderer>(go);
            Add<AudioSource>(go);
            GameObject pill = Runner.Prefab("Pill");
            // The EnemyWeapon tag is what Thrown counts once the boss has thrown copies of this
            // pill.
            pill.tag = "EnemyWeapon";
            Add<Rigidbody2D>(pill);
            Add<CircleCollider2D>(pill).isTrigger = true;
            Add<SpriteRenderer>(pill);
            Add<FireBall>(pill);
            b = boss(go, pill);
        });
        Runner.Load("Boss Level " + n);
        Runner.Step();
        return b;
    }

    static BossController Boss(int n, int health)
    {
        // types[n - 1] maps level 1 to JimmyBossController through level 4 to
        // LepageBossController; any other n throws IndexOutOfRangeException.
        Type[] types = { typeof(JimmyBossController), typeof(HipsterBossController), typeof(MamaBubBossController), typeof(LepageBossController) };
        return Fight(n, (go, pill) =>
        {
            if (n == 4)
            {
                // Only Lepage gets a head with its own collider and collision script, and Hit aims
                // at it.
                GameObject head = Make("Head", "Untagged", go);
                Add<PolygonCollider2D>(head);
                Add<LepageBossCollision>(head);
            }
            BossController b = (BossController)go.AddComponent(types[n - 1]);
            // Every controller gets the same health, the pill as its only weapon, the leftover
            // enemy as adds, a pool parent and this scene's win screen.
            Set(b, "health", health, "weaponPrefabs", new[] { pill }, "adds", new[] { Enemy },
                "poolManager", Make("Pool").transform, "s_winScreen", Win);
            return b;
        });
    }

    // Thrown items reaching the boss (Lepage takes them on his head).
    static void Hit(Component b, int n)
    {
        // GetChild(1) is the Head made in Boss, because Skillet was added first as child 0.
        GameObject target = b is LepageBossController ? b.transform.GetChild(1).gameObject : b.gameObject;
        for (int i = 0; i < n; i++)
        {
            // DontRequireReceiver keeps a target without an OnTriggerEnter2D handler from raising
            // an error.
            target.SendMessage("OnTriggerEnter2D", Item, SendMessageOptions.DontRequireReceiver);
        }
    }

    static int Thrown()
    {
        return GameObject.FindGameObjectsWithTag("EnemyWeapon").Length;
    }

    [Fact]
    public void BossFight()
    {
        // Jimmy with 3 health, so each hit removes a third of the boss bar.
        BossController b = Boss(1, 3);
        Animator anim = b.GetComponent<Animator>();
        HealthBarController bar = GameObject.Find("HealthBarBoss").GetComponent<HealthBarController>();
        // Four seconds let the player run in until MelveriaBoss has brought its speed to 0 and the
        // fight has started.
        Runner.Run(4);
        Assert.Equal(0f, Player.GetComponent<MelveriaBoss>().speed);
        // each frame's ChangeSpeed(0) adds a ramp down: the player stands where the first commit stopped it, not beside the boss
        Assert.Equal(16.3f, b.transform.position.x - Player.transform.position.x, 1);
        Assert.True(Hud.GetComponent<Animator>().GetBool("Active"));
        Assert.False(Enemy.activeSelf);
        Assert.True(anim.GetBool("Crouching"));
        // Clicking the boss's screen position starts a throw; the next assertion sees one hit
        // landed, as the bar drops from 3/3 to 2/3.
        Runner.Click(UnityEngine.Camera.main.WorldToScreenPoint(b.transform.position));
        Runner.Run(1);
        Assert.True(anim.GetBool("Throw"));
        Assert.Equal(2f / 3, Play.Get<Image>(bar, "hB_main").fillAmount, 2);
        b.throwStuff();
        Runner.Step();
        Assert.Equal(1, Thrown());
        Assert.True(GameObject.FindWithTag("EnemyWeapon").GetComponent<Rigidbody2D>().velocity.x < 0);
        // Two more hits take health from 2 to 0, so the boss dies and level 1 counts as unlocked.
        Hit(b, 2);
        Assert.True(anim.GetBool("Die"));
        Assert.Equal(1, PlayerPrefs.GetInt("LEVELS_UNLOCKED"));
        b.triggerNextLevel();
        // The win screen shows GameWon about 1.1 seconds after triggerNextLevel.
        Runner.Run(1.1f);
        Assert.True(Won.activeSelf);
        Assert.Equal("York County - complete!", Play.Get<Text[]>(Win, "texts")[0].text);
        Assert.False(HealthBarGod.getHealthBarsActivated());
        Play.NoErrors();
    }

    [Theory]
    [InlineData(1, true, false, false)]
    [InlineData(2, false, true, false)]
    [InlineData(3, false, false, true)]
    [InlineData(4, true, true, true)]
    public void RageEnrages(int n, bool invincible, bool adds, bool spam)
    {
        BossController b = Boss(n, 40);
        Runner.Run(3);
        // Both counts take 40 health to the rage point; Lepage's head needs 5 hits where the
        // others need 10.
        Hit(b, n == 4 ? 5 : 10);
        Assert.True(HealthBarGod.GetIsEnemyOnFire());
        // After 0.7 seconds the boss is tinted red with its effects on; after 5 more seconds rage
        // ends and the tint and invincibility are gone.
        Runner.Run(0.7f);
        Assert.Equal(Color.red, b.GetComponent<SpriteRenderer>().color);
        Assert.Equal(invincible, Play.Get<bool>(b, "invicable"));
        Assert.Equal(adds, GameObject.FindGameObjectsWithTag("Enemy").Length > 0);
        Assert.Equal(spam, Play.Get<bool>(b, "spammingThrow"));
        Runner.Run(5);
        Assert.Equal(Color.white, b.GetComponent<SpriteRenderer>().color);
        Assert.False(Play.Get<bool>(b, "invicable"));
        Play.NoErrors();
    }

    [Theory]
    [InlineData(1, 20, 5, 1, false)]
    [InlineData(2, 20, 5, 3, false)]
    [InlineData(3, 20, 5, 3, true)]
    [InlineData(4, 40, 5, 1, true)]
    [InlineData(4, 40, 15, 3, true)]
    public void HealthStagesPowerUp(int n, int health, int hits, int thrown, bool grow)
    {
        BossController b = Boss(n, health);
        Hit(b, hits);
        MamaBubBossController mama = b as MamaBubBossController;
        if (mama != null)
        {
            mama.setSkilletFakePos(3);
        }
        else
        {
            b.throwStuff();
        }
        // thrown is how many pills one throw spawns at that health stage: for Lepage, 5 hits of 40
        // still gives 1 but 15 hits gives 3.
        Assert.Equal(thrown, Thrown());
        Assert.Equal(grow, b.GetComponent<Animator>().GetBool("Grow"));
        Play.NoErrors();
    }

    [Theory]
    [InlineData(2, 2)]
    [InlineData(3, 3)]
    [InlineData(4, 0)]
    public void BossDies(int n, int unlocked)
    {
        BossController b = Boss(n, 2);
        Hit(b, 2);
        Assert.True(b.GetComponent<Animator>().GetBool("Die"));
        // Beating levels 2 and 3 records 2 and 3 unlocked levels; the last boss leaves
        // LEVELS_UNLOCKED at 0.
        Assert.Equal(unlocked, PlayerPrefs.GetInt("LEVELS_UNLOCKED"));
        (b as LepageBossController)?.BeatTheGame();
        Assert.Equal(n == 4, GameManager.HasBeatenTheGame());
        Assert.Equal(n == 4, DankCoinSaver.getUnlocked(13));
        Play.NoErrors();
    }

    [Fact]
    public void JimmyBossOlder()
    {
        // The older JimmyBoss component takes float health, four pill slots, and the player,
        // health bar and win screen as fields.
        JimmyBoss b = Fight(1, (go, pill) => Add<JimmyBoss>(go, "player", Player, "health", 10f, "pillsPrefab", new[] { pill, pill, pill, pill },
            "healthBar", GameObject.Find("HealthBarBoss").GetComponent<HealthBarController>(), "S_winScreen", Win));
        Runner.Run(1);
        Assert.True(b.GetComponent<Animator>().GetBool("Crouching"));
        b.throwShit();
        Assert.Equal(1, Thrown());
        Hit(b, 2);
        Runner.Run(1.1f);
        Assert.True(Won.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void WinScreenTotals()
    {
        BossController b = Boss(1, 3);
        GameManager.authenticated = false;
        Score.resetHitsAndThrows();
        // Four throws and three hits give 75% accuracy, which the total below turns into a factor
        // of 7.
        for (int i = 0; i < 4; i++)
        {
            Score.addThrows();
            if (i > 0) Score.addHit();
        }
        Score.SetLocalPinecones(40);
        Score.addScore(100);
        Score.IncramentMultiplyer();
        int score = Score.getScore(), pinecones = Score.getPinecones();
        // Pressing A alone does not open the win screen; only triggerNextLevel does.
        Runner.Press(KeyCode.A);
        Runner.Step();
        Assert.False(Won.activeSelf);
        b.triggerNextLevel();
        Runner.Run(1.1f);
        Text[] texts = Play.Get<Text[]>(Win, "texts");
        Assert.True(Won.activeSelf);
        // Rows are county, level pinecones, score, and (pinecones + score) × accuracy tenths; with
        // 40 pinecones and 75% that is (40 + score) × 7.
        Assert.Equal(new[] { "York County - complete!", "40", "" + score, "" + (40 + score) * 7 }, texts.Select(t => t.text));
        // Winning moves the 40 level pinecones into the saved total and clears both the level
        // pinecones and the multiplier.
        Assert.Equal(pinecones + 40, Score.getPinecones());
        Assert.Equal(0, Score.GetLocalPinecones());
        Assert.Equal(0, Score.GetMultiplyer());
        Win.playSong();
        Assert.Equal("Win", GameObject.Find("GameManager").GetComponent<AudioSource>().clip.name);
        Play.NoErrors();
    }

    [Theory]
    [InlineData(2, 1, 20, false, "Cumberland County - complete!", "0")]
    [InlineData(4, 2, 2, true, "Kennebec County - complete!", "1000")]
    public void TotalByAccuracyTenths(int n, int hits, int throws, bool signedIn, string county, string total)
    {
        Boss(n, 3);
        GameManager.authenticated = signedIn;
        Add<Highscore>(Make("Highscores"));
        Runner.Step();
        Score.resetHitsAndThrows();
        for (int i = 0; i < throws; i++)
        {
            Score.addThrows();
            if (i < hits) Score.addHit();
        }
        Score.SetLocalPinecones(100);
        Score.resetScore();
        Win.levelWon();
        // Signing out right after levelWon keeps later tests unsigned; the post started while
        // signed in still runs.
        GameManager.authenticated = false;
        // The post ends here, before another test's server could take it.
        Play.Until(() => !signedIn || Runner.Errors.Count > 0, 10);
        // A score post is tried only when signed in, and here it ends in an "Error Posting score"
        // log.
        Assert.Equal(signedIn, Runner.Errors.Any(e => e.StartsWith("Error Posting score")));
        Text[] texts = Play.Get<Text[]>(Win, "texts");
        Assert.Equal(new[] { county, total }, new[] { texts[0].text, texts[3].text });
        Assert.Equal(0, Score.GetLocalPinecones());
    }
}
