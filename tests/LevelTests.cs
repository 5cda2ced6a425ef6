/*
 * Tests play in Level 1 and in small scenes: getting hurt, dying and continuing, pickups, MineNix
 * coins, moving between levels, pinecone sounds, power-ups, health limits and counter text
 * padding. Thing makes an object named and tagged alike, with a trigger box (a solid one for "Kill
 * Wall") and an Animator; NixCoin builds a song coin; Boss is a scene builder that adds only a
 * Player-tagged object. Score, PlayerHealth, GameManager and PlayerPrefs are static and shared
 * between tests, so a test that changes a lasting value, such as the maximum health, puts it back.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Level1;

public class LevelTests
{
    static GameObject Thing(string name, float x)
    {
        GameObject g = Make(name, name);
        g.transform.position = new Vector3(x, 1, 0);
        // Every Thing is a trigger except Kill Wall, which stays solid so the player runs into it;
        // all stand 3 units tall at y 1.
        Add<BoxCollider2D>(g, "isTrigger", name != "Kill Wall", "size", new Vector2(1, 3));
        Add<Animator>(g);
        return g;
    }

    static void NixCoin(float x)
    {
        GameObject coin = Make("MineNix Coin");
        coin.transform.position = new Vector3(x, 1, 0);
        Add<CircleCollider2D>(coin, "isTrigger", true);
        Add<Animator>(coin);
        Add<SpriteRenderer>(coin);
        Add<ParticleSystem>(coin);
        // songNumber 4 goes with TRACK_05, the song that MineNixCoins expects the first coin to
        // unlock.
        Add<MineNixCoin>(coin, "songNumber", 4);
        Add<MineNixCoinAdapter>(coin, "song", Songs.TRACK_05);
        Add<collect>(coin);
    }

    static void Boss()
    {
        // Gives a loaded target scene the Player object that the level code looks up.
        Make("Player", "Player");
    }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void HurtDeathAndContinue()
    {
        Play.Level1Run();
        // With the walker off, only the hazard at x 4 can hurt the player.
        Enemy.SetActive(false);
        PlatformerCharacter2D pc = Player.GetComponent<PlatformerCharacter2D>();
        Image bar = GameObject.FindGameObjectWithTag("HealthBarPlayer").GetComponentInChildren<Image>();
        int max = PlayerHealth.GetMaxHealth(), deaths = GameManager.GetDeaths();
        GameObject hazard = Thing("EnemyWeapon", 4);
        Runner.Run(0.8f);
        int health = PlayerHealth.GetHealth();
        Assert.True(health < max);
        Assert.Equal((float)health / max, bar.fillAmount);
        // After a hit the player sits on the Invincible layer until the blinking ends.
        Assert.Equal(LayerMask.NameToLayer("Invincible"), Player.layer);
        hazard.SetActive(false);
        var colors = new HashSet<Color>();
        // Sampling every 5 frames over 300 frames catches both ends of the blink, transparent and
        // opaque blue.
        for (int i = 0; i < 60; i++)
        {
            Runner.Step(5);
            colors.Add(Player.GetComponent<SpriteRenderer>().color);
        }
        Assert.Superset(new HashSet<Color> { new Color(0, 0, 1, 0), new Color(0, 0, 1, 1) }, colors);
        Assert.Equal(LayerMask.NameToLayer("Player"), Player.layer);
        // With the shield on, touching a walker uses up the shield and kills the walker without
        // costing health.
        pc.TurnOnShield();
        GameObject walker = Walker(Player.transform.position.x + 6, 100);
        Runner.Run(1);
        Assert.False(pc.GetShieldStatus());
        Assert.True(walker.GetComponent<Animator>().GetBool("Dead"));
        Assert.Equal(health, PlayerHealth.GetHealth());
        PlayerHealth.SetHealth(1);
        // At 1 health the solid kill wall ends the run: the player dies, its body turns kinematic
        // and the game-over panel opens.
        Thing("Kill Wall", Player.transform.position.x + 6);
        Runner.Run(3);
        Assert.True(pc.isDead && Player.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(Pause.GetComponent<Animator>().GetBool("GameOver"));
        // Escape during game over must not open the pause menu.
        Runner.Press(KeyCode.Escape);
        Runner.Step();
        Assert.False(Pause.GetComponent<Animator>().GetBool("PauseIn"));
        Assert.Equal(deaths + 1, GameManager.GetDeaths());
        health = PlayerHealth.GetHealth();
        // Continuing after an ad adds 10 health, closes the game-over state and restores normal
        // time.
        Pause.GetComponent<PauseMenu>().WatchAdToContinue();
        Assert.Equal(health + 10, PlayerHealth.GetHealth());
        Assert.False(Pause.GetComponent<Animator>().GetBool("GameOver") || pc.isDead);
        Assert.Equal(1f, Time.timeScale);
        Score.addScore(300);
        GameObject old = Player;
        // Retry resets the score and health at once; after 2 seconds Level 1 is back with a new
        // player object.
        Add<Buttons>(Make("Buttons")).Retry();
        Assert.Equal(0, Score.getScore());
        Assert.Equal(max, PlayerHealth.GetHealth());
        Runner.Run(2);
        Assert.NotSame(old, Player);
        Assert.Equal("Level 1", Scene());
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void Pickups()
    {
        Play.Level1Run();
        Enemy.SetActive(false);
        GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        int local = Score.GetLocalPinecones(), total = Play.Get<int>(gm, "pinecones"), coffee = Play.Get<int>(gm, "icedCoffee");
        int score = Score.getScore();
        // Points, coffee and coin lie at x 6, 10 and 14, in the order the player runs into them.
        Add<PickupPoints>(Thing("Points", 6), "score", 500);
        Add<IcedCoffee>(Thing("Coffee", 10));
        Coin coin = Add<Coin>(Thing("Coin", 14));
        AudioSource chime = Add<AudioSource>(coin.gameObject);
        chime.loop = true;
        chime.clip = Clips(1)[0];
        Runner.Run(1.5f);
        Assert.True(chime.isPlaying);
        Assert.True(coin.transform.position.y > 2);
        Assert.False(coin.GetComponent<Collider2D>().enabled);
        Assert.Equal(score + 500, Score.getScore());
        Assert.True(Play.Get<int>(gm, "icedCoffee") > coffee);
        // The pinecone the coin releases rises and is counted 0.3 seconds later: 1 more in the
        // saved total and 10 more in the level.
        Runner.Run(0.3f);
        Assert.True(Pinecone.transform.position.y > 2);
        Assert.Equal(total + 1, Play.Get<int>(gm, "pinecones"));
        Assert.Equal(local + 10, Score.GetLocalPinecones());
        // Both counters are padded to five digits with D5, so 510 is shown as "00510".
        Assert.Equal((local + 10).ToString("D5"), GameObject.FindGameObjectWithTag("localPineconeMonitor").GetComponent<Text>().text);
        Assert.Equal((score + 500).ToString("D5"), GameObject.FindGameObjectWithTag("scoreMonitor").GetComponent<Text>().text);
        Runner.Run(1);
        Assert.False(Pinecone.activeSelf);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void MineNixCoins()
    {
        Play.Level1Run();
        Enemy.SetActive(false);
        Pause.tag = "PopUpCanvas";
        Add<AudioSource>(Player);
        Add<SoundFXManager>(Player, "audioClips", new List<AudioClip>(Clips(5)));
        PauseMenu menu = Pause.GetComponent<PauseMenu>();
        int vibrations = Handheld.vibrations;
        NixCoin(6);
        // A kinematic rock shares the coin's x of 6.
        GameObject rock = Make("Rock");
        rock.transform.position = new Vector3(6, 1, 0);
        Add<BoxCollider2D>(rock);
        Add<Rigidbody2D>(rock, "isKinematic", true);
        Runner.Run(0.8f);
        // The first coin unlocks TRACK_05, opens the song popup with that track's texts and
        // vibrates once.
        Assert.True(DankCoinSaver.getUnlocked(Songs.TRACK_05));
        Assert.True(Pause.GetComponent<Animator>().GetBool("SongIn"));
        Assert.Equal("Pretty Dope", Play.Get<Text>(menu, "title").text);
        Assert.Equal("'Pretty Dope'", Play.Get<Text>(menu, "header").text);
        Assert.Equal("Prod. God.Damn.Chan", Play.Get<Text>(menu, "details").text);
        Assert.Equal("", Play.Get<Text>(menu, "feat").text);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        menu.Resume();
        int score = Score.getScore(), local = Score.GetLocalPinecones();
        // The second coin is for a song already unlocked, so it gives 5000 points and 100 level
        // pinecones and no further vibration.
        NixCoin(Player.transform.position.x + 6);
        Runner.Run(0.8f);
        Assert.Equal(score + 5000, Score.getScore());
        Assert.Equal(local + 100, Score.GetLocalPinecones());
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void EndOfLevel()
    {
        Play.Level1Run();
        Play.Scene("Boss Level 1", Boss);
        Play.Scene("Level 2", Boss);
        Enemy.SetActive(false);
        // The gate is moved into the player's path at x 10.
        Gate.transform.position = new Vector3(10, 5, 0);
        // The consecutive-hit count set on the Animator is read back through Score after the level
        // change.
        Player.GetComponent<Animator>().SetInteger("ConsecutiveHits", 7);
        Camera2DFollow follow = UnityEngine.Camera.main.GetComponent<Camera2DFollow>();
        Runner.Run(0.8f);
        // Reaching the gate stops the camera follow while Level 1 is still active; Boss Level 1
        // loads within another second.
        Assert.False(follow.enabled);
        Assert.Equal("Level 1", Scene());
        Runner.Run(1);
        Assert.Equal("Boss Level 1", Scene());
        Assert.Equal(7, Score.getConsecutive());
        Add<Buttons>(Make("Buttons")).nextLevel();
        Runner.Run(0.5f);
        // nextLevel fades the loading canvas fully in before Level 2 loads about 1.5 seconds
        // later.
        Assert.Equal(1f, GameObject.FindGameObjectWithTag("LoadingCanvas").GetComponentInChildren<Image>().color.a);
        Runner.Run(1.5f);
        Assert.Equal("Level 2", Scene());
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void NextLevelAfterTheLastBossIsTheMainMenu()
    {
        Play.Fresh();
        Play.Scene("Boss Level 4", () => { Managers(); Boss(); });
        Play.Scene("MAIN MENU", Boss);
        Runner.Load("Boss Level 4");
        Runner.Step();
        // After Boss Level 4, the next level is the main menu.
        Add<Buttons>(Make("Buttons")).nextLevel();
        Runner.Run(2);
        Assert.Equal("MAIN MENU", Scene());
    }

    [Theory]
    [InlineData(1, "sound 0")]
    [InlineData(10, "sound 1")]
    [InlineData(25, "sound 2")]
    [InlineData(100, "sound 2")]
    public void PineconeSoundByValue(int value, string sound)
    {
        Play.Level1Run();
        GameObject glow = Make("Glow", "Untagged", Cone(0, value));
        Runner.Run(0.1f);
        Assert.Contains(GameObject.Find("GameManager").GetComponents<AudioSource>(), a => a.isPlaying && a.clip.name == sound);
        // 1 plays sound 0, 10 sound 1, and 25 and above sound 2; only a value of 25 hides the glow
        // child.
        Assert.Equal(value != 25, glow.activeSelf);
        Assert.Empty(Runner.Errors);
    }

    [Theory]
    [InlineData("ReduceCooldown", false, 0, 1000)]
    [InlineData("FirePowerup", false, 0, 2000)]
    [InlineData("Health", true, 1, 0)]
    [InlineData("Health", true, 0, 1000)]
    public void PowerUps(string name, bool heal, int hurt, int points)
    {
        Play.Level1Run();
        PlatformerCharacter2D pc = Player.GetComponent<PlatformerCharacter2D>();
        int score = Score.getScore(), max = PlayerHealth.GetMaxHealth();
        PlayerHealth.DeincramentHealth(hurt);
        Add<PowerUpScript>(Thing(name, 0), "healthPickUp", heal, "newCooldown", 0.5f);
        Runner.Run(0.1f);
        Assert.Equal(points, Score.getScore() - score);
        Assert.Equal(max, PlayerHealth.GetHealth());
        Assert.Equal(name == "FirePowerup", pc.GetShieldStatus() && HealthBarGod.GetIsPlayerOnFire());
        // Power-ups other than ReduceCooldown leave the cooldown at 0.05.
        Assert.Equal(name == "ReduceCooldown" ? 0.5f : 0.05f, Play.Get<float>(pc, "cooldown"));
    }

    [Fact]
    public void PlayerHealthLimits()
    {
        Play.Level1Run();
        int max = PlayerHealth.GetMaxHealth();
        // At full health no more health can be added, and AddHealthToPlayer leaves it at the
        // maximum.
        Assert.False(PlayerHealth.CanAddHealth());
        HealthBarGod.AddHealthToPlayer(1);
        Assert.Equal(max, PlayerHealth.GetHealth());
        PlayerHealth.DeincramentHealth(3);
        Assert.True(PlayerHealth.CanAddHealth());
        PlayerHealth.ResetHealth();
        Assert.Equal(max, PlayerHealth.GetHealth());
        Assert.Equal(max, PlayerHealth.GetMaxHealth());
        // Setting health above the maximum raises the maximum to that value.
        PlayerHealth.SetHealth(max + 5);
        Assert.Equal(max + 5, PlayerHealth.GetMaxHealth());
        // leave the maximum as it was for the other tests
        typeof(PlayerHealth).GetField("maxHealth", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, max);
        // SetMaxHealth runs again once the field holds the old maximum.
        PlayerHealth.SetMaxHealth();
    }

    [Theory]
    [InlineData(0, "0", "7", "00007")]
    [InlineData(0, "0", "123456", "123456")]
    [InlineData(1, "0", "150", "00150")]
    [InlineData(2, "00050", "60", "00060")]
    public void TextAnimatorPadding(int kind, string from, string to, string shown)
    {
        Play.Fresh();
        GameObject counter = Make("Counter");
        Text text = Add<Text>(counter);
        text.text = from;
        Animator anim = Add<Animator>(counter);
        TextAnimator t = kind == 0 ? Add<TextAnimator>(counter) : kind == 1 ? Add<ScoreTextAnimator>(counter) : Add<PineconeTextAnimator>(counter);
        t.Animate(to);
        // The base and score animators show the padded target at once, while the pinecone animator
        // keeps "00050" until its animation ends.
        Assert.Equal(kind == 2 ? "00050" : shown, text.text);
        Runner.Run(1);
        Assert.Equal(shown, text.text);
        // Only the score animator sets EvokeTier2.
        Assert.Equal(kind == 1, anim.GetBool("EvokeTier2"));
    }
}
