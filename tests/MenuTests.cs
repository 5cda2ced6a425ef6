/*
 * Tests the intro, main menu, level select and saved data. Managers(prefs) starts a fresh run on a
 * given prefs file, then loads an Intro scene that holds only the Level1 managers and runs one
 * frame. MainMenu(beaten) sets the played and beaten flags and loads a main menu with a walker, a
 * camera, a crown and the menu canvas, keeping menu, crown and small in static fields that the
 * next test reads. LevelButton builds a level button whose child indexes match what the
 * level-select test checks.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static void Managers(string prefs)
    {
        Play.Fresh(prefs);
        Play.Scene("Intro", () => Level1.Managers());
        Runner.Load("Intro");
        Runner.Step();
    }

    [Fact]
    public void FirstLaunchAndSaveData()
    {
        // Deleting the new temp file leaves a prefs path with no file behind it, which is how a
        // first launch looks.
        string prefs = System.IO.Path.GetTempFileName();
        System.IO.File.Delete(prefs);
        // A new run of the game: the totals GameManager counts start at 0.
        foreach (string counter in new[] { "pinecones", "icedCoffee" })
        {
            typeof(GameManager).GetField(counter, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        }
        Managers(prefs);
        // A first launch starts with 207 pinecones, tutorial flag 0, no coins unlocked, and marks
        // the game as played.
        Assert.Equal(207, Score.getPinecones());
        Assert.Equal(0, PlayerPrefs.GetInt("TUTORIAL", -1));
        Assert.Equal(0, DankCoinSaver.getNumberOfUnlocked());
        Assert.True(GameManager.hasPlayed());
        Score.addPinecones(5);
        GameManager.SaveData();
        int total = PlayerPrefs.GetInt("TotalPinecones");
        GameManager.IncrementPinecone();
        GameManager.IncrementPinecone();
        Runner.Load("Intro");
        Runner.Step();
        // The two increments survive reloading the Intro scene without a save.
        Assert.Equal(total + 2, GameManager.GetPinecones());
        GameManager.IncrementIcedCoffee();
        GameManager.IncrementDeath();
        GameManager.SaveData();

        // Loading from the same file restores what SaveData wrote: 207 + 5 = 212 pinecones and 1
        // death.
        Managers(prefs);
        Assert.Equal(212, Score.getPinecones());
        Assert.Equal(total + 2, GameManager.GetPinecones());
        Assert.Equal(1, GameManager.GetDeaths());
        Assert.True(GameManager.GetIcedCoffee() > 0);
        Assert.Equal(1, PlayerPrefs.GetInt("HasPlayed"));
    }

    [Fact]
    public void IntroToMainMenu()
    {
        Play.Fresh();
        Level1.Managers();
        Level1.Add<Animator>(Level1.Make("Intro"));
        Level1.Add<IntroScreen>(GameObject.Find("Intro"));
        Play.Scene("MAIN MENU", () => Level1.Add<Animator>(Level1.Make("Walker", "Player")));
        GameObject canvas = GameObject.FindGameObjectWithTag("LoadingCanvas");
        Image fade = canvas.GetComponentInChildren<Image>();
        // The intro stays until about 3 seconds, is fully faded out by 3.5, gives way to the main
        // menu by 4.7, and the fade canvas is gone by 5.7.
        Runner.Run(2.9f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Runner.Run(0.6f);
        Assert.Equal(1f, fade.color.a);
        Assert.True(canvas.activeSelf);
        Runner.Run(1.2f);
        Assert.Equal("MAIN MENU", SceneManager.GetActiveScene().name);
        Runner.Run(1f);
        Assert.False(canvas.activeSelf);
        Assert.Equal(0f, fade.color.a);
        Play.NoErrors();
    }

    static MainMenuScreenCanvas menu;
    static GameObject crown, small;

    static void MainMenu(int beaten)
    {
        Play.Fresh();
        PlayerPrefs.SetInt("HasPlayed", 1);
        // beaten 1 means the game was just beaten; EscapeTwiceWithinASecondQuits expects the menu
        // to raise it to 2 after showing the crown.
        PlayerPrefs.SetInt("HasBeatenTheGame", beaten);
        Play.Scene("MAIN MENU", () =>
        {
            Level1.Managers();
            GameObject walker = Level1.Make("Walker", "Player");
            Level1.Add<Animator>(walker);
            Level1.Add<WalkthroughCharacterController>(walker);
            // The camera sits at z -10 so the click and the snapping nodes at the same depth line
            // up with it.
            Level1.Add<Camera>(Level1.Make("Main Camera", "MainCamera")).transform.position = new Vector3(0, 0, -10);
            crown = Level1.Make("Crown");
            small = Level1.Make("Plays");
            GameObject canvas = Level1.Make("Menu");
            menu = Level1.Add<MainMenuScreenCanvas>(canvas, "m_Anim", Level1.Add<Animator>(canvas), "crown", crown,
                "smallMenus", new[] { small, Level1.Make("Characters") }, "loginButton", Level1.Make("Login"));
        });
        Runner.Load("MAIN MENU");
        Runner.Step();
    }

    [Fact]
    public void MainMenuButtons()
    {
        MainMenu(0);
        Animator anim = menu.GetComponent<Animator>();
        Assert.False(crown.activeSelf);
        // dropSign(2) opens both the trading-post and sign-in signs.
        menu.dropSign(2);
        Assert.True(anim.GetBool("TradingPost") && anim.GetBool("SignIn"));
        menu.dropSmall();
        Assert.True(small.activeSelf && anim.GetBool("PlaysIn"));
        menu.dropTiny();
        // With the small menu open and dropTiny called, Escape closes only the confirm box and
        // leaves the small menu in.
        Runner.Press(KeyCode.Escape);
        Runner.Step();
        Assert.False(anim.GetBool("ConfirmIn"));
        Assert.True(anim.GetBool("PlaysIn"));
        menu.outSign();
        Assert.False(anim.GetBool("TradingPost"));

        int pinecones = Score.getPinecones();
        menu.LogoPress();
        menu.LogoPress();
        // Two presses give 1 and then 4 pinecones.
        Assert.Equal(pinecones + 1 + 4, Score.getPinecones());
        for (int i = 0; i < 12; i++)
        {
            menu.LogoPress();
        }
        int limit = Play.Get<int>(menu, "randomNum");
        // After 14 presses the gain is randomNum × (randomNum - 1) - 1, so a randomNum of 5 gives
        // 19.
        Assert.Equal(pinecones + limit * (limit - 1) - 1, Score.getPinecones());

        // The Social stub signs in whoever UNITY_SOCIAL_USER names; clearing it right after Login
        // keeps other tests signed out.
        System.Environment.SetEnvironmentVariable("UNITY_SOCIAL_USER", "Rhymer");
        menu.Login();
        System.Environment.SetEnvironmentVariable("UNITY_SOCIAL_USER", null);
        Assert.True(GameManager.authenticated);
        Assert.Equal("Rhymer", GameManager.username);
        // authenticated is static and shared, so it is reset for the following tests.
        GameManager.authenticated = false;
        Play.NoErrors();
    }

    [Fact]
    public void EscapeTwiceWithinASecondQuits_AndBeatenGameShowsCrownOnce()
    {
        MainMenu(1);
        Assert.True(crown.activeSelf);
        Assert.True(menu.GetComponent<Animator>().GetBool("FinalWinScreen"));
        // Showing the crown moves the flag from 1 to 2, so the final win screen appears only once.
        Assert.Equal(2, PlayerPrefs.GetInt("HasBeatenTheGame"));
        Runner.Press(KeyCode.Escape);
        Runner.Run(1.2f);
        // Escape presses 1.2 seconds apart do not quit: frames keep advancing.
        Runner.Press(KeyCode.Escape);
        Runner.Step();
        int frame = Time.frameCount;
        Runner.Step();
        Assert.Equal(frame + 1, Time.frameCount);
        // This press comes within a second of the last, so the game quits and frames stop
        // counting.
        Runner.Press(KeyCode.Escape);
        Runner.Step();
        frame = Time.frameCount;
        Runner.Step(5);
        Assert.Equal(frame, Time.frameCount);
    }

    [Fact]
    public void MenuSceneryRuns()
    {
        MainMenu(0);
        GameObject cam = Camera.main.gameObject;
        // Snapping nodes at x 3 and 20; the camera starts at 0 and settles on the nearer one.
        Level1.Make("Node", "CameraSnappingNode").transform.position = new Vector3(3, 0, -10);
        Level1.Make("Node", "CameraSnappingNode").transform.position = new Vector3(20, 0, -10);
        Level1.Add<NodeSnappingCamera>(cam);
        GameObject runner = Level1.Make("Melveria");
        Level1.Add<Rigidbody2D>(runner).gravityScale = 0;
        menuMelveriaMovement melveria = Level1.Add<menuMelveriaMovement>(runner);
        GameObject scroll = new GameObject("Scroll", typeof(RectTransform)), back = new GameObject("Back", typeof(RectTransform));
        ((RectTransform)scroll.transform).offsetMax = new Vector2(0, 100);
        Level1.Add<BackgroundScroller>(back, "selfTransform", back.transform, "scrollTransform", scroll.transform);
        Runner.Run(1f);
        Assert.Equal(3f, cam.transform.position.x, 1);
        Assert.True(runner.transform.position.x > 15);
        Assert.Equal(500f, ((RectTransform)back.transform).offsetMax.y);
        melveria.SlowDown();
        Assert.Equal(0.5f, runner.GetComponent<Rigidbody2D>().drag);
        cam.transform.position = new Vector3(18, 0, -10);
        // A click at the middle of a 1920 by 1080 screen after moving the camera to 18 ends, 10
        // seconds later, with it on the node at 20 and the runner's drag at 2.
        Runner.Click(new Vector3(960, 540, 0));
        Runner.Run(10f);
        Assert.Equal(20f, cam.transform.position.x, 1);
        Assert.Equal(2f, runner.GetComponent<Rigidbody2D>().drag);
        Animator anim = GameObject.Find("Walker").GetComponent<Animator>();
        string[] triggers = { "TedMarsh", "Racoon", "HomelessGuy", "ATVGuy", "Skater", "Seagull", "Moose" };
        // At least one walkthrough character trigger has been set on the walker by then.
        Assert.Contains(triggers, t => anim.GetBool(t));
        Play.NoErrors();
    }

    static GameObject LevelButton(GameObject parent)
    {
        GameObject button = Level1.Make("Level", "Untagged", parent);
        Level1.Add<Button>(button).interactable = false;
        // Children 1 and 3 hold labels, child 2 two images, and child 6 an inactive Open and an
        // active Closed; the test checks whether child 5 is active.
        for (int i = 0; i < 7; i++)
        {
            GameObject child = Level1.Make("Child " + i, "Untagged", button);
            if (i == 1 || i == 3)
            {
                Level1.Label("Text", child);
            }
            if (i == 2)
            {
                Level1.Add<Image>(child);
                Level1.Add<Image>(Level1.Make("Icon", "Untagged", child));
            }
            if (i == 6)
            {
                Level1.Make("Open", "Untagged", child).SetActive(false);
                Level1.Make("Closed", "Untagged", child);
            }
        }
        return button;
    }

    [Fact]
    public void LevelSelectOpensUnlockedLevels()
    {
        Play.Fresh();
        DankCoinSaver.firstTimeSetup();
        DankCoinSaver.refreshSongInfo();
        GameManager.setPlayed();
        // One level unlocked and songs 0 and 2 unlocked decide which buttons, coins and gates the
        // menu shows.
        PlayerPrefs.SetInt("LEVELS_UNLOCKED", 1);
        DankCoinSaver.unlockSong(0);
        DankCoinSaver.unlockSong(2);
        GameObject select = null, coins = null, gate = null;
        Play.Scene("MAIN MENU", () =>
        {
            Level1.Managers();
            Level1.Make("Walker", "Player");
            select = Level1.Make("LevelSelect");
            for (int i = 0; i < 4; i++)
            {
                LevelButton(select);
            }
            Level1.Add<LevelSelect>(select);
            coins = Level1.Make("Coins");
            for (int i = 0; i < 4; i++)
            {
                Level1.Add<Image>(Level1.Make("Coin " + i, "Untagged", coins));
            }
            CoinDisplay display = Level1.Add<CoinDisplay>(coins);
            display.assignedLevel = true;
            display.level = 1;
            gate = Level1.Make("Gate");
            Level1.Add<LevelCompletedGate>(gate, "level", Songs.TRACK_02);
        });
        Runner.Load("MAIN MENU");
        Runner.Step();
        Button[] buttons = select.GetComponentsInChildren<Button>();
        // Button 1 opens with LEVELS_UNLOCKED at 1, button 2 stays shut.
        Assert.True(buttons[1].interactable);
        Assert.False(buttons[2].interactable);
        Assert.Equal("Portland, Maine", buttons[1].transform.GetChild(1).GetComponentInChildren<Text>().text);
        Assert.Equal("Cumberland County", buttons[1].transform.GetChild(3).GetComponentInChildren<Text>().text);
        Assert.False(buttons[0].transform.GetChild(5).gameObject.activeSelf);
        Assert.True(buttons[3].transform.GetChild(5).gameObject.activeSelf);
        Image[] images = coins.GetComponentsInChildren<Image>();
        // For level 1, coin 1 is shown white and coin 2 grey.
        Assert.Equal(Color.white, images[1].color);
        Assert.Equal(Color.grey, images[2].color);
        // The TRACK_02 gate is hidden.
        Assert.False(gate.activeSelf);
        Play.NoErrors();
    }
}
