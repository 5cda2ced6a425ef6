/*
 * Tests the online highscores, the Twitter banner, the tutorial and older player components
 * against a local GameServer. Each test instance starts the server, points HttpClient's default
 * proxy at the port Start returns, and Dispose restores the proxy, the UNITY_SOCIAL_USER variable
 * and GameManager.authenticated. Highscore tests seed or read the server's private entries list by
 * reflection and wait on the sign's _loading flag. The static fields are filled by scene builders
 * when a scene loads, so they are read only after Runner.Load.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using com.minenix.kingofmaine;
using com.minenix.kingofmaine.twitter;
using KingOfMaine.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Level1;

public class OnlineTests : IDisposable
{
    GameServer server = new GameServer(0);
    /// <summary>
    /// The original proxy and user variable are saved here and put back in Dispose.
    /// </summary>
    IWebProxy proxy = HttpClient.DefaultProxy;
    string user = Environment.GetEnvironmentVariable("UNITY_SOCIAL_USER");
    IList entries;
    static Text[] rows;
    static HighscorePopulate sign;
    static TutorialSequincer seq;
    static GameObject[] ui;

    // The server stand-in behind http://server.example/ for each test.
    public OnlineTests()
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Start());
        // This is the server's own list, so tests can seed entries before a load and read posted
        // scores afterwards.
        entries = Play.Get<IList>(server, "entries");
        // Reset here and in Dispose so a login from one test does not carry into the next.
        GameManager.authenticated = false;
    }

    public void Dispose()
    {
        HttpClient.DefaultProxy = proxy;
        server.Stop();
        Environment.SetEnvironmentVariable("UNITY_SOCIAL_USER", user);
        GameManager.authenticated = false;
    }

    static void Sign()
    {
        GameObject go = Make("Highscores");
        // Builds the sign's private listing rows by reflection: listing i uses Texts 3i, 3i+1 and
        // 3i+2 (rank, name, score), so rows 0 to 8 fill three listings and row 9 is the month
        // label.
        Type t = typeof(HighscorePopulate).GetNestedType("HighscoreListing", BindingFlags.NonPublic);
        Array listings = Array.CreateInstance(t, 3);
        rows = Enumerable.Range(0, 10).Select(i => Label("T", go)).ToArray();
        for (int i = 0; i < 3; i++)
        {
            object row = Activator.CreateInstance(t);
            Set(row, "rank", rows[3 * i], "name", rows[3 * i + 1], "score", rows[3 * i + 2]);
            listings.SetValue(row, i);
        }
        sign = Add<HighscorePopulate>(go, "contentBox", new GameObject("Box", typeof(RectTransform)).transform, "monthText", rows[9], "listings", listings);
    }

    static void Loaded()
    {
        // Waits, with a limit of 5, until the sign has finished its request.
        Play.Until(() => !Play.Get<bool>(sign, "_loading"), 5);
    }

    [Fact]
    public void OnlineHighscores()
    {
        Play.Fresh();
        Text[] texts = new Text[4];
        WinScreen win = null;
        Play.Scene("Boss Level 1", () =>
        {
            Managers();
            Make("Player", "Player");
            Add<Highscore>(Make("Highscore"));
            GameObject screen = Make("WinScreen");
            texts = texts.Select(x => Label("Text", screen)).ToArray();
            win = Add<WinScreen>(screen, "gameWon", Make("GameWon"), "texts", texts, "txt_Total", Label("Total", screen));
        });
        Environment.SetEnvironmentVariable("UNITY_SOCIAL_USER", "moose");
        GameManager.authenticateEmail();
        Runner.Load("Boss Level 1");
        Runner.Step();
        Score.resetHitsAndThrows();
        Score.addThrows();
        Score.addHit();
        Score.SetLocalPinecones(5);
        // The expected posted score is ten times the local pinecones plus the score, e.g. a score
        // of 0 gives (5 + 0) * 10 = 50.
        int total = (5 + Score.getScore()) * 10;
        win.levelWon();
        Play.Until(() => entries.Count > 0, 5);
        Assert.Equal(new object[] { total, "moose", SystemInfo.deviceName },
            new[] { "Score", "Email", "Name" }.Select(f => Play.Get<object>(entries[0], f)));
        Assert.InRange(int.Parse(Play.Get<string>(entries[0], "Level")), 0, 2);
        InfoScreen info = null;
        RectTransform[] screens = new RectTransform[3];
        Play.Scene("MAIN MENU", () =>
        {
            Make("Walker", "Player");
            Sign();
            for (int i = 0; i < 3; i++)
            {
                screens[i] = (RectTransform)new GameObject("Help", typeof(RectTransform)).transform;
                screens[i].gameObject.SetActive(i == 0);
            }
            ScrollRect view = Add<ScrollRect>(Make("Info"));
            info = Add<InfoScreen>(view.gameObject, "infoScreenScrollView", view, "helpScreens", screens);
        });
        Runner.Load("MAIN MENU");
        Loaded();
        // The first listing shows the posted score; the two empty listings show "--" ranks and
        // dashed names.
        Assert.Equal(new[] { "#1", SystemInfo.deviceName, "" + total, "--", "-------------", "-------------", "--" }, rows.Take(7).Select(r => r.text));
        // The month label is the English month name, independent of culture.
        Assert.Equal(DateTime.Now.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture), rows[9].text);
        // swapScreen(2) activates screens[1] and makes it the scroll view's content.
        info.swapScreen(2);
        Assert.Equal(new[] { false, true, false }, screens.Select(s => s.gameObject.activeSelf));
        Assert.Same(screens[1], info.GetComponent<ScrollRect>().content);
        // With the server stopped, a reload leaves the first rank at "--".
        server.Stop();
        sign.populateAllTime();
        Loaded();
        Assert.Equal("--", rows[0].text);
        Play.NoErrors();
    }

    // A 900 posted days ago and a 100 posted now: each list shows its own period, best first.
    [Theory]
    [InlineData("populateWeek", 10, "Fresh", "-------------")]
    [InlineData("populateMonth", 10, "Old", "Fresh")]
    [InlineData("populateMonth", 40, "Fresh", "-------------")]
    [InlineData("populateAllTime", 400, "Old", "Fresh")]
    public void HighscoreListsByPeriod(string list, int daysAgo, string first, string second)
    {
        foreach (string name in new[] { "Old", "Fresh" })
        {
            // Entries of the server's element type are created through a non-public constructor:
            // Old scores 900 and is dated daysAgo back, Fresh scores 100 and is dated now.
            object e = Activator.CreateInstance(entries.GetType().GetGenericArguments()[0], true);
            Set(e, "Score", name == "Old" ? 900 : 100, "Name", name, "Time", DateTime.UtcNow.AddDays(name == "Old" ? -daysAgo : 0));
            entries.Add(e);
        }
        // The seeded entries live on the server, so Fresh leaves them in place.
        Play.Fresh();
        Play.Scene("MAIN MENU", Sign);
        Runner.Load("MAIN MENU");
        Loaded();
        sign.GetType().GetMethod(list).Invoke(sign, null);
        Loaded();
        // Rows 1 and 4 are the names in the first two listings. Per the rows, the week list drops
        // a 10-day-old entry, the month list keeps it but drops a 40-day-old one, and all time
        // keeps one 400 days old.
        Assert.Equal(new[] { first, second }, new[] { rows[1].text, rows[4].text });
        Play.NoErrors();
    }

    [Fact]
    public void TwitterBanner()
    {
        Play.Fresh();
        // A fixed seed keeps the banner's tweet order repeatable.
        UnityEngine.Random.InitState(3);
        Text[] t = new Text[2];
        TwitterBannerController banner = null;
        Play.Scene("MAIN MENU", () =>
        {
            GameObject b = Make("Banner");
            t = t.Select(x => Label("Text", b)).ToArray();
            banner = Add<TwitterBannerController>(b, "firstTextObj", t[0].gameObject, "secondTextObj", t[1].gameObject,
                "firstText", t[0], "secondText", t[1], "speed", 400f);
        });
        Runner.Load("MAIN MENU");
        Play.Until(() => t[1].text != "", 5);
        TwitterFeed feed = JsonUtility.FromJson<TwitterFeed>(File.ReadAllText(AppContext.BaseDirectory + "tweets.json"));
        // Every status in tweets.json appears as "name said: text" followed by four spaces.
        Assert.All(feed.statuses, s => Assert.Contains(s.user.name + " said: " + s.text + "    ", t[1].text));
        Assert.NotEqual(feed.ToString(), t[1].text);
        // Width is eight units per character of the second text.
        Assert.Equal(t[1].text.Length * 8f, Play.Get<float>(banner, "width"));
        // So far both texts have moved 8 units left on each frame.
        Assert.All(t, x => Assert.Equal(-8f * Time.frameCount, x.transform.position.x, 3));
        float w = Play.Get<float>(banner, "width");
        // At speed 400, w / 400 seconds scrolls one full width; the first text is then filled and
        // placed exactly one width to the right of the second.
        Runner.Run(w / 400);
        Play.Until(() => t[0].text != "", 5);
        Assert.Contains(" said: ", t[0].text);
        Assert.Equal(t[1].transform.position.x + w, t[0].transform.position.x, 0);
        Play.NoErrors();
    }

    static void Tutorial()
    {
        Managers();
        Interface();
        GameObject p = Runner_(0);
        Add<TutorialPlayerController>(p, "speed", 1.7f);
        seq = Add<TutorialSequincer>(p);
        Camera(p);
        Floor();
        Add<TutorialManager>(Add<Animator>(Make("TutorialManager")).gameObject);
        GameObject h = Make("Tutorial", "TutorialObjectHandler");
        Make("Coin", "Untagged", h);
        GameObject enemy = Walker(0, 100);
        enemy.transform.SetParent(h.transform);
        enemy.SetActive(false);
        GameObject canvas = Make("Canvas", "Untagged", h);
        ui = Enumerable.Range(0, 5).Select(i => i < 2 ? Label("Text", canvas).gameObject : Make("Image", "Untagged", canvas)).ToArray();
        Array.ForEach(ui, u => u.SetActive(false));
        for (int i = 0; i < 9; i++)
        {
            // Nine markers at x = 10, 30, …, 170; only the first seven are tagged as stopping
            // points, matching the seven stops the test walks.
            Make("Stop", i < 7 ? "TutorialStopingPoint" : "Untagged", h).transform.position = new Vector3(10 + 20 * i, 4, 0);
        }
        GameObject layers = Make("Layers", "Layers");
        Array.ForEach(new int[15], i => Make("Layer", "Untagged", layers));
    }

    static bool Voice(int clip)
    {
        // Reads the AudioSource inside each entry of AudioRecycler's private audioSources list.
        return Play.Get<IList>(UnityEngine.Object.FindObjectOfType<AudioRecycler>(), "audioSources")
            .Cast<object>().Select(a => Play.Get<AudioSource>(a, "aSource")).Any(s => s.isPlaying && s.clip.name == "sound " + clip);
    }

    [Fact]
    public void TutorialStopsAndEnds()
    {
        Play.Fresh();
        Play.Scene("Level 1", Tutorial);
        Runner.Load("Level 1");
        GameObject p = seq.gameObject;
        TutorialPlayerController tpc = p.GetComponent<TutorialPlayerController>();
        string[] says = { "Tap To J", "Double", "Tap To S", "Tap The", "Collect A", "Collect P", "Ok" };
        // At stop i the instruction starts with says[i], ui[panel[i]] is shown and voice clip 46 +
        // i plays.
        int[] panel = { 2, 2, 3, 0, 2, 1, 4 };
        for (int stop = 0; stop < 7; stop++)
        {
            Play.Until(() => seq.stepDesignated && Play.Get<int>(tpc, "currentStopPoint") == stop);
            Runner.Step();
            Assert.StartsWith(says[stop], Play.Get<string>(seq, "Instructions"));
            Assert.True(ui[panel[stop]].activeSelf && Voice(46 + stop) && tpc.speed == 0);
            GameObject enemy = seq.enemyToKill;
            // Stop 2 is cleared by a click on the right of the screen, stop 3 by clicking the
            // enemy until its collider turns off, stop 4 through the pause menu, and stop 5 needs
            // no input; the others take two Space presses five steps apart.
            if (stop == 2)
            {
                Runner.Click(new Vector3(1500, 540));
            }
            else if (stop == 3)
            {
                Play.Until(() =>
                {
                    Runner.Click(UnityEngine.Camera.main.WorldToScreenPoint(enemy.transform.position));
                    return !enemy.GetComponent<BoxCollider2D>().enabled;
                });
            }
            else if (stop == 4)
            {
                PauseMenu.sycronizeSong(2);
                Pause.GetComponent<PauseMenu>().Resume();
            }
            else if (stop != 5)
            {
                Runner.Press(KeyCode.Space);
                Runner.Step(5);
                Runner.Press(KeyCode.Space);
            }
            Runner.Step(2);
        }
        // After the seventh stop the tutorial is marked done, the sequencer is removed and the
        // player runs more than 5 units in a second.
        Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL"));
        Assert.Null(p.GetComponent<TutorialSequincer>());
        float x = p.transform.position.x;
        Runner.Run(1);
        Assert.True(p.transform.position.x > x + 5);
        // N, M and O set the tutorial manager's Start, Jump and Shoot flags, and time stops.
        Runner.Press(KeyCode.N);
        Runner.Press(KeyCode.M);
        Runner.Press(KeyCode.O);
        Runner.Step();
        Animator tm = GameObject.Find("TutorialManager").GetComponent<Animator>();
        Assert.True(tm.GetBool("Start") && tm.GetBool("Jump") && tm.GetBool("Shoot") && Time.timeScale == 0);
        Play.NoErrors();
    }

    [Fact]
    public void TutorialSkippedOnceDone()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("HasPlayed", 1);
        PlayerPrefs.SetInt("TUTORIAL", 1);
        Play.Scene("Level 1", Tutorial);
        Runner.Load("Level 1");
        Runner.Run(1);
        // With both prefs set, the tutorial controller and the Tutorial object are gone and the
        // player has already passed x = 12.
        Assert.Null(seq.GetComponent<TutorialPlayerController>());
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.True(seq.transform.position.x > 12);
        Play.NoErrors();
    }

    /// <summary>
    /// A 1 by 2 body at height 1 whose groundCheck child sits 1.2 below its centre.
    /// </summary>
    static GameObject Body(string name, float x)
    {
        GameObject g = new GameObject(name, typeof(Rigidbody2D));
        g.transform.position = new Vector3(x, 1, 0);
        Add<BoxCollider2D>(g).size = new Vector2(1, 2);
        Make("groundCheck", "Untagged", g).transform.localPosition = new Vector3(0, -1.2f, 0);
        return g;
    }

    [Fact]
    public void OlderPlayerParts()
    {
        Play.Fresh();
        GameObject runner = null, boss = null, boomerang = null, canvas = null, shadow = null, fx = null;
        Health health = null;
        PineconePool pool = null;
        Text tip = null;
        Pinecone cone = null;
        Image[] hearts = new Image[3];
        Sprite alive = new Sprite(), dead = new Sprite();
        Play.Scene("Level 1", () =>
        {
            Floor();
            Add<Camera>(Make("Main Camera", "MainCamera")).transform.position = new Vector3(0, 0, -10);
            runner = Body("Runner", 0);
            Add<PlayerControl>(Add<AudioSource>(runner).gameObject, "jumpClips", Clips(1));
            boss = Body("Melveria", -4);
            boomerang = new GameObject("Boomerang", typeof(Rigidbody2D), typeof(SpriteRenderer));
            Add<CircleCollider2D>(boomerang).isTrigger = true;
            Add<PlayerInput>(boss);
            Add<PlayerJumpBoss>(boss, "jumpHeight", 6f, "maxJumps", 2, "stageLeftPos", -3f);
            Add<PlayerBoomerang>(boss, "weapon", boomerang, "offScreenDelay", 0.2f);
            canvas = Make("WinCanvas");
            canvas.SetActive(false);
            hearts = hearts.Select(h => Add<Image>(Make("Heart"))).ToArray();
            Add<HealthUI>(Make("HealthUI"), "healthImages", hearts, "regular", alive, "dead", dead, "health", health = Add<Health>(Make("Boss"), "maxHP", 3, "activateCanvas", canvas));
            Add<Pauser>(Make("Pauser"));
            GameObject gui = Make("Score");
            gui.transform.position = new Vector3(1, 2, 3);
            Add<GUIText>(gui).text = "42";
            shadow = Make("Shadow");
            Add<ScoreShadow>(Add<GUIText>(shadow).gameObject, "guiCopy", gui);
            tip = Label("Tip", null);
            Add<Tips>(tip.gameObject, "tips", new[] { "moose" });
            fx = new GameObject("Sparks", typeof(ParticleSystem), typeof(Renderer));
            Add<SetParticleSortingLayer>(fx, "sortingLayerName", "Foreground");
            cone = Cone(-30, 1).GetComponent<Pinecone>();
            cone.tag = "Pinecone";
            pool = Add<PineconePool>(Make("PineconePool"));
        });
        Runner.Load("Level 1");
        Runner.Run(0.5f);
        // After half a second the runner has moved right, the boss sits at its stageLeftPos of -3
        // and the boomerang is still hidden.
        Assert.True(runner.transform.position.x > 1 && boss.transform.position.x == -3 && !boomerang.activeSelf);
        Runner.Press(KeyCode.Space);
        // Space together with a left-side click makes both bodies jump.
        Runner.Click(new Vector3(100, 540));
        Runner.Step(5);
        Assert.True(runner.transform.position.y > 1.3f && boss.transform.position.y > 1.3f);
        Runner.Run(1.5f);
        // A right-side click throws the boomerang ahead of the boss; three seconds later it is
        // hidden and the weapon is disabled.
        Runner.Click(new Vector3(1700, 540));
        Runner.Step(10);
        Assert.True(boomerang.activeSelf && boomerang.transform.position.x > boss.transform.position.x + 2);
        Runner.Run(3);
        Assert.True(boss.GetComponent<PlayerBoomerang>().IsDisabled() && !boomerang.activeSelf);
        Assert.Equal(new[] { alive, alive, alive }, hearts.Select(h => h.sprite));
        // Hearts empty from the right: 1 damage kills the last heart, and 5 more on 3 HP kill all
        // three, destroy the Health component and show the win canvas.
        health.Damage(1);
        Runner.Step();
        Assert.Equal(new[] { alive, alive, dead }, hearts.Select(h => h.sprite));
        health.Damage(5);
        Runner.Step();
        Assert.Equal(new[] { dead, dead, dead }, hearts.Select(h => h.sprite));
        Assert.True(health == null && canvas.activeSelf);
        // The shadow copies the text and sits at (1, 1.995, 2) for a source at (1, 2, 3).
        Assert.Equal(new Vector3(1, 1.995f, 2), shadow.transform.position);
        // Tips shows its text in upper case.
        Assert.Equal(new[] { "42", "MOOSE", "Foreground" }, new[] { shadow.GetComponent<GUIText>().text, tip.text, fx.GetComponent<Renderer>().sortingLayerName });
        // The pool includes the pinecone that was already in the scene with the Pinecone tag.
        Assert.Contains(cone, Play.Get<Pinecone[]>(pool, "pineconePool"));
        PineconePool.spewPinecones();
        // P pauses the game, stopping time.
        Runner.Press(KeyCode.P);
        Runner.Step(2);
        Assert.Equal(0f, Time.timeScale);
        Play.NoErrors();
    }
}
