/*
 * Drives the game's music, song-unlock and sound-effect code through scenes built in test code.
 * Launch clears the static state of MusicPlayer and AudioRecycler by reflection, writes a save
 * (unlocked songs, pinecone balance), registers the menu, boss and target scenes, loads the target
 * and keeps its GameManager in gm. Each test must call Launch before reading Music or Plays,
 * because both go through gm. The assertions check clip names, pause-menu animator flags, pinecone
 * balances and the errors Runner collected.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Level1;

public class MusicTests
{
    /// <summary>
    /// Reassigned by every Launch, so Music and Plays always refer to the GameManager of the most
    /// recently launched scene.
    /// </summary>
    static GameObject gm;

    /// <summary>
    /// The first AudioSource on the GameManager is the music source; the tests read the background
    /// source at index 1 and pooled effects at id + 2.
    /// </summary>
    static AudioSource Music { get { return gm.GetComponent<AudioSource>(); } }

    // A saved game (songs unlocked, pinecones banked) launched into a scene; music player and sound pool start empty.
    static void Launch(string scene, Action build, int pinecones, params int[] songs)
    {
        // The loop reaches every static non-public field of both classes but resets only arrays,
        // lists and bools, so queued songs, pooled sources and flags from an earlier test cannot
        // leak into this one; other field types keep their values.
        Play.Fresh();
        foreach (FieldInfo f in typeof(MusicPlayer).GetFields(BindingFlags.Static | BindingFlags.NonPublic)
            .Concat(typeof(AudioRecycler).GetFields(BindingFlags.Static | BindingFlags.NonPublic)))
        {
            object v = f.GetValue(null);
            if (v is Array)
            {
                // Zeroes the elements in place and keeps the array's length.
                Array.Clear((Array)v);
            }
            else if (v is IList)
            {
                ((IList)v).Clear();
            }
            else if (v is bool)
            {
                f.SetValue(null, false);
            }
        }
        // HasPlayed is set before the DankCoinSaver setup calls run.
        PlayerPrefs.SetInt("HasPlayed", 1);
        DankCoinSaver.firstTimeSetup();
        DankCoinSaver.refreshSongInfo();
        foreach (int s in songs)
        {
            // Song indices are zero-based; song 0 is the one whose clip is named "1".
            DankCoinSaver.unlockSong(s);
        }
        Score.setPinecones(pinecones);
        // Both scenes are registered with Bare so that later loads of them (retry, boss scene,
        // return to the menu) find managers and a Player.
        Play.Scene("MAIN MENU", Bare);
        Play.Scene("Boss Level 1", Bare);
        Play.Scene(scene, () =>
        {
            build();
            gm = GameObject.Find("GameManager");
            // The tag is set and an AudioListener added in the builder, so both exist before the
            // first step; Buttons.Mute is later checked against this listener.
            gm.tag = "GameManager";
            gm.AddComponent<AudioListener>();
        });
        Runner.Load(scene);
        // One frame is stepped after the load before any assertion reads the music source.
        Runner.Step();
    }

    // The managers and the object the fade looks for.
    static void Bare()
    {
        Managers();
        Make("Player", "Player");
    }

    static bool Plays(string clip)
    {
        // Checks every AudioSource on gm, so it matches the music track as well as pooled sound
        // effects.
        return gm.GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
    }

    // The music player list of the pause menu: 14 song buttons, the play button and the song details.
    static MusicPlayerList List()
    {
        Pause.tag = "PopUpCanvas";
        GameObject list = Make("List", "Untagged", Pause);
        // Fourteen buttons, one per song; Cell(list, 13, 4) reads the last one.
        for (int i = 0; i < 14; i++)
        {
            GameObject song = Make("Song", "Untagged", list);
            Add<Button>(song);
            // Cell reads these five Texts: child 0 holds the length, child 2 the track number and
            // child 4 the title.
            Add<MusicPlayerButton>(song, "childs", Enumerable.Range(0, 5).Select(k => Label("C", song).gameObject).ToArray());
        }
        Button play = Add<Button>(Make("Play", "Untagged", Pause));
        MusicPlayerList mpl = Add<MusicPlayerList>(list, "playButton", Add<Image>(Make("Icon", "Untagged", play.gameObject)),
            "lockImage", Add<Image>(Make("Lock", "Untagged", Pause)), "scrollRekt", Add<ScrollRect>(Make("Scroll", "Untagged", Pause)),
            "button_play", play, "button_exit", Add<Button>(Make("Exit", "Untagged", Pause)), "songName", Label("Name", Pause),
            "songProduced", Label("Prod", Pause), "songFeaturing", Label("Feat", Pause), "songTime", Label("Time", Pause),
            "showToggle", Add<Toggle>(Make("Toggle", "Untagged", Pause)));
        // Gives the pause menu a reference to the list.
        Set(Pause.GetComponent<PauseMenu>(), "MPL", mpl);
        return mpl;
    }

    static Text Cell(MusicPlayerList list, int song, int child)
    {
        return Play.Get<GameObject[]>(list.transform.GetChild(song).GetComponent<MusicPlayerButton>(), "childs")[child].GetComponent<Text>();
    }

    [Fact]
    public void PauseMenuPanels()
    {
        // 150 pinecones with song 0 unlocked, enough for one paid play that costs 100.
        Launch("Level 1", Build, 150, 0);
        PauseMenu pm = Pause.GetComponent<PauseMenu>();
        Animator anim = Pause.GetComponent<Animator>();
        Runner.Press(KeyCode.Escape);
        Runner.Step();
        // Escape pauses the game: time stops, the music stops and the character controller is
        // disabled; a second Escape undoes all three.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Level 1: York County", Play.Get<Text>(pm, "level").text);
        Assert.True(anim.GetBool("PauseIn") && !Music.isPlaying && !Player.GetComponent<PlatformerCharacter2D>().enabled);
        Runner.Press(KeyCode.Escape);
        Runner.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!anim.GetBool("PauseIn") && Music.isPlaying && Player.GetComponent<PlatformerCharacter2D>().enabled);
        pm.Pause("Music");
        pm.Pause("Pinecones");
        Assert.True(anim.GetBool("MusicIn") && anim.GetBool("PinesIn"));
        pm.OutAll();
        // Selecting a song swaps the music panel for the song panel.
        PauseMenu.sycronizeSong(0);
        Assert.True(anim.GetBool("SongIn") && !anim.GetBool("MusicIn"));
        Assert.Equal("'Anna Kendrick'", Play.Get<Text>(pm, "header").text);
        pm.changeBackgroundMusic();
        Assert.True(anim.GetBool("ConfirmIn"));
        pm.ConfirmButton();
        // Buying song 0 plays clip "1" and takes the balance from 150 to 50.
        Assert.Equal("1", Music.clip.name);
        Assert.Equal(50, Score.getPinecones());
        int id = AudioRecycler.playSound(3, 0.7f);
        // Sound ids are offset by two because the music source and the background source come
        // first.
        AudioSource fx = gm.GetComponents<AudioSource>()[id + 2];
        pm.MuteAudio();
        Assert.Equal(0f, fx.volume);
        // MuteAudio toggles, so the second call restores the 0.7 volume the sound was started
        // with.
        pm.MuteAudio();
        Assert.Equal(0.7f, fx.volume);
        GameObject canvas = Make("Canvas");
        // The canvas is built inactive so that HasBeatenTheGame is stored before its component
        // runs on activation; activation then shows the crown.
        canvas.SetActive(false);
        Add<Persistant_Canvas>(canvas, "crown", Make("Crown", "Untagged", canvas));
        PlayerPrefs.SetInt("HasBeatenTheGame", 1);
        canvas.SetActive(true);
        Runner.Step();
        Assert.True(canvas.transform.GetChild(0).gameObject.activeSelf);
        Buttons b = Add<Buttons>(Make("Buttons"));
        b.Mute();
        Assert.False(gm.GetComponent<AudioListener>().enabled);
        b.playSound(5);
        Assert.True(Plays("sound 5"));
        b.resetPlayerPrefs();
        Assert.False(PlayerPrefs.HasKey("HasPlayed"));
        // Keeps the old Player; after Retry and three seconds it compares equal to null while a
        // new Player exists.
        GameObject runner = Player;
        Score.addScore(500);
        b.Retry();
        Assert.Equal(0, Score.getScore());
        Runner.Run(3);
        Assert.True(runner == null && Player != null);
        Add<Buttons>(Make("Buttons")).ChangeLevelWithLoad("MAIN MENU");
        Runner.Run(3);
        Assert.Equal("MAIN MENU", SceneManager.GetActiveScene().name);
        Add<Buttons>(Make("Buttons")).ChangeLevel("Level 1");
        Runner.Step();
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void MusicPlayerAndList()
    {
        MusicPlayerList list = null;
        // Songs 0 and 2 are unlocked, and the list is built inside the scene builder right after
        // Build.
        Launch("Level 1", () => { Build(); list = List(); }, 150, 0, 2);
        Assert.Equal("Level 1", Music.clip.name);
        Assert.True(Music.isPlaying && MusicPlayer.songIsLoaded(2) && !MusicPlayer.songIsLoaded(1));
        Assert.Equal(new[] { "3:01", "1", "Anna Kendrick", "??????" },
            new[] { Cell(list, 0, 0).text, Cell(list, 0, 2).text, Cell(list, 0, 4).text, Cell(list, 13, 4).text });
        // Song 1 is locked, so its title is dimmed and its button is not interactable.
        Assert.True(Cell(list, 1, 4).color.a < 1 && Cell(list, 0, 4).color.a == 1);
        Assert.False(list.transform.GetChild(1).GetComponent<Button>().interactable);
        PauseMenu pm = Pause.GetComponent<PauseMenu>();
        pm.Pause("Music");
        // Selecting child 2 picks song index 2, whose clip is named "3".
        list.buttonPress(list.transform.GetChild(2));
        Assert.Equal("All You Need Is You", Play.Get<Text>(list, "songName").text);
        list.PlayButton();
        Assert.True(Pause.GetComponent<Animator>().GetBool("ConfirmIn"));
        pm.ConfirmButton();
        Assert.Equal("3", Music.clip.name);
        Assert.Equal(50, Score.getPinecones());
        // Pausing left time stopped; setting it back to 1 lets Runner.Run advance the song.
        Time.timeScale = 1;
        Runner.Run(5);
        // PlayButton toggles pausing: the first press returns to the level music, the second
        // resumes clip "3".
        list.PlayButton();
        Assert.True(MusicPlayer.getIsPaused() && Music.clip.name == "Level 1");
        list.PlayButton();
        Assert.True(!MusicPlayer.getIsPaused() && Music.clip.name == "3" && Music.isPlaying);
        MusicPlayer.QuietDown();
        Assert.False(Music.isPlaying);
        MusicPlayer.QuietUp();
        Assert.True(Music.isPlaying);
        // played on from 5 s, the 120 s song gives way to the level's music soon after its end
        Runner.Run(117);
        Assert.True(Music.clip.name == "Level 1" && Music.isPlaying);
        // Once the win song starts it is not replaced by the level music, even after 125 seconds.
        MusicPlayer.playWinSong();
        Assert.Equal("Win", Music.clip.name);
        Runner.Run(125);
        Assert.Equal("Win", Music.clip.name);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void FirstSceneMusicReturnsAfterASong()
    {
        Launch("Intro", Bare, 0, 0);
        // This MAIN MENU builder adds no managers, so the music checked afterwards comes from the
        // GameManager found when Intro was launched.
        Play.Scene("MAIN MENU", () => Make("Player", "Player"));
        Runner.Load("MAIN MENU");
        Runner.Step();
        // playNext(-1) starts song 0; after its 120 s the menu's own loop, Level 0, is playing
        // again.
        MusicPlayer.playNext(-1);
        Runner.Run(121);
        Assert.True(Plays("Level 0") && Music.loop);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void SongUnlockingAndTradingPost()
    {
        Launch("MAIN MENU", Bare, 0);
        DankCoinSaver.unlockSong(0);
        // TRACK_05 maps to index 4, as the next check shows.
        DankCoinSaver.unlockSong(Songs.TRACK_05);
        Assert.True(DankCoinSaver.getUnlocked(4) && !DankCoinSaver.getUnlocked(Songs.TRACK_02));
        gm.GetComponent<DankCoinSaver>().testMet();
        DankCoinSaver.unlockRandom(2);
        // Songs 0 and 4 plus the calls on this line and the one above bring the count to 5.
        Assert.Equal(5, DankCoinSaver.getNumberOfUnlocked());
        // With 5 songs unlocked, a post needing 4 stays locked and one needing 5 opens, per these
        // asserts.
        Assert.True(Post(4, 5).interactable == false && Post(5, 5).interactable);
        // A four-child post gets Texts only; its third child reads alpha 0.5.
        Assert.Equal(0.5f, Post(3, 4).transform.GetChild(2).GetComponent<Text>().color.a);
        DankCoinSaver.unlockAll();
        Assert.Equal(14, DankCoinSaver.getNumberOfUnlocked());
        Assert.Empty(Runner.Errors);
    }

    // A trading post button as its panel shows it: children images then texts.
    static Button Post(int lockAmount, int children)
    {
        GameObject post = Make("Trade");
        // The post stays inactive until lockAmount is set, so the locker's code runs on activation
        // with the value already in place.
        post.SetActive(false);
        for (int i = 0; i < children; i++)
        {
            GameObject child = Make("C", "Untagged", post);
            // Only five-child posts put Images in the first two slots.
            if (i < 2 && children == 5)
            {
                Add<Image>(child);
            }
            else
            {
                Add<Text>(child);
            }
        }
        Button button = Add<Button>(post);
        Add<TradingPostButtonLocker>(post, "lockAmount", lockAmount);
        post.SetActive(true);
        return button;
    }

    [Fact]
    public void SoundEffects()
    {
        Launch("Level 1", Bare, 0);
        int first = AudioRecycler.playSound(3, 0.5f);
        // A sound started while the first is still playing gets a different pool slot; after 0.6 s
        // the first slot is handed out again.
        Assert.NotEqual(first, AudioRecycler.playSound(4));
        Runner.Run(0.6f);
        Assert.Equal(first, AudioRecycler.playSound(5, 0.7f));
        AudioSource fx = gm.GetComponents<AudioSource>()[first + 2];
        AudioRecycler.muteSound();
        // A sound started while muted plays at volume 0, and unmuting restores the volume each
        // sound asked for.
        AudioSource quiet = gm.GetComponents<AudioSource>()[AudioRecycler.playSound(6, 0.8f) + 2];
        Assert.True(fx.volume == 0 && quiet.volume == 0 && quiet.isPlaying);
        AudioRecycler.unmuteSound();
        Assert.True(fx.volume == 0.7f && quiet.volume == 0.8f);
        AudioRecycler.playBgm(1);
        AudioSource bgm = gm.GetComponents<AudioSource>()[1];
        // Background music plays on source 1 at volume 0.2.
        Assert.True(bgm.isPlaying && bgm.clip.name == "sound 1" && bgm.volume == 0.2f);
        AudioRecycler.stopMusic();
        Assert.False(bgm.isPlaying);
        SoundFXManager sfx = Add<SoundFXManager>(Add<AudioSource>(Make("Player")).gameObject, "audioClips", Clips(5).ToList());
        sfx.PlaySound(4);
        Assert.True(sfx.isSoundPlaying());
        GameObject narrator = Add<AudioSource>(Make("Narrator")).gameObject;
        Add<NarratorManager>(narrator, "narratorClips", Clips(10).ToList(), "delayTime", 1f);
        Runner.Run(1.1f);
        // With a delay of 1 the narrator is playing clip "sound 2" after 1.1 seconds.
        Assert.Equal("sound 2", narrator.GetComponent<AudioSource>().clip.name);
        Add<fuckshtidelete>(Make("Song")).FUCKYOU(8);
        Assert.True(Plays("sound 8"));
        // After loading Boss Level 1 the same call no longer starts its sound.
        Runner.Load("Boss Level 1");
        Add<fuckshtidelete>(Make("Song")).FUCKYOU(9);
        Assert.False(Plays("sound 9"));
        Assert.Empty(Runner.Errors);
    }

    [Theory]
    [InlineData(150, 0, false, "3", 50)]
    [InlineData(99, 1, true, "Level 1", 99)]
    public void PlayWithOrWithoutConfirmAndPinecones(int pinecones, int showConfirm, bool pinesPanel, string clip, int left)
    {
        MusicPlayerList list = null;
        // SHOWCONFIRM is written in the builder before Build runs. In the first row 150 pinecones
        // buy the song at once, leaving 50; in the second 99 are too few, so the pinecone panel
        // opens and the level music stays.
        Launch("Level 1", () => { PlayerPrefs.SetInt("SHOWCONFIRM", showConfirm); Build(); list = List(); }, pinecones, 2);
        list.buttonPress(list.transform.GetChild(2));
        list.PlayButton();
        Animator anim = Pause.GetComponent<Animator>();
        Assert.True(anim.GetBool("PinesIn") == pinesPanel && !anim.GetBool("ConfirmIn"));
        Assert.Equal(clip, Music.clip.name);
        Assert.Equal(left, Score.getPinecones());
        Assert.Empty(Runner.Errors);
    }

    [Theory]
    [InlineData(new[] { 0 }, "Level 1")]
    [InlineData(new[] { 0, 2 }, "1")]
    public void QueueReturnsWhenASongEnds(int[] songs, string next)
    {
        Launch("Level 1", Bare, 0, songs);
        foreach (int s in songs)
        {
            // playNext(s - 1) starts song s, whose clip is named s + 1; with songs 0 and 2, clip
            // "3" plays and clip "1" follows without looping.
            MusicPlayer.playNext(s - 1);
        }
        Assert.Equal((songs.Last() + 1).ToString(), Music.clip.name);
        Runner.Run(121);
        Assert.True(Music.clip.name == next && Music.isPlaying);
        // Only the level's own music loops.
        Assert.Equal(next == "Level 1", Music.loop);
        Assert.Empty(Runner.Errors);
    }

    [Theory]
    [InlineData("Intro", null)]
    [InlineData("MAIN MENU", "Level 0")]
    [InlineData("Level 3", "Level 3")]
    [InlineData("Boss Level 4", "Boss")]
    public void BackgroundMusicPerScene(string scene, string clip)
    {
        Launch(scene, Bare, 0, 0);
        // Intro starts with no clip, while Boss Level 4 plays the same "Boss" clip as the boss
        // scene.
        Assert.Equal(clip, Music.clip == null ? null : Music.clip.name);
        Runner.Load("Boss Level 1");
        Runner.Step();
        Assert.True(Plays("Boss") && Music.loop && Music.volume == 0.2f);
        MusicPlayer.playNext(-1);
        // A song request followed by 121 s still leaves the boss loop playing.
        Runner.Run(121);
        Assert.True(Plays("Boss") && Music.loop);
        Assert.Empty(Runner.Errors);
    }

    [Theory]
    [InlineData(new[] { 0, 3 }, Songs.TRACK_02, 2)]
    [InlineData(new[] { 2 }, Songs.TRACK_01, 0)]
    [InlineData(new[] { 2 }, Songs.TRACK_14, 2)]
    [InlineData(new[] { 4, 5, 6, 7 }, Songs.TRACK_07, 3)]
    public void UnlockedNearCountsGroupsOfThree(int[] songs, Songs near, int count)
    {
        Launch("Level 1", Bare, 0, songs);
        Assert.Equal(count, DankCoinSaver.getNumberUnlockedNear(near));
        // In Level 1 the current-level count equals the count near track value 0.
        Assert.Equal(DankCoinSaver.getNumberUnlockedNear(0), DankCoinSaver.getUnlockedNearInCurrentLevel());
    }

    [Theory]
    [InlineData(0, "??????")]
    [InlineData(2, "I Wanna Keep It")]
    public void Track14NamedOnceTheGameIsBeaten(int beaten, string name)
    {
        Play.Fresh();
        // A stored value of 2 already reveals track 14's name, and the index and the enum give the
        // same result.
        PlayerPrefs.SetInt("HasBeatenTheGame", beaten);
        Assert.Equal(name, DankCoinSaver.getName(13));
        Assert.Equal(name, DankCoinSaver.getName(Songs.TRACK_14));
    }
}
