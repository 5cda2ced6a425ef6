/*
 * Drives the main menu through bool parameters on an Animator. Each sign panel sets its own
 * parameter and the shared SignIn flag. Escape closes the open layers one at a time, first the
 * confirm, then the small menu, then the sign. Escape with nothing open quits only if pressed
 * twice within one second. Logo clicks award pinecones up to a random limit, and scene changes go
 * through FadeController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScreenCanvas : MonoBehaviour {

    [SerializeField] private Animator m_Anim;
    [SerializeField] private Parallaxing par;
    [SerializeField] private GameObject[] smallMenus = new GameObject[2];
    [SerializeField] private GameObject loginButton;
    [SerializeField] private GameObject crown;
    [SerializeField] private MusicPlayerList mPL;

    /// <summary>
    /// Being static, the flag lasts across scene loads. Start copies it into the Animator, and
    /// setJustOpened changes it.
    /// </summary>
    private static bool justOpened;
    private GameObject t_GOActive;

    private int clicks, randomNum;
    private bool canQuit;
    private bool logoWorks;

    /// <summary>
    /// This is the shared flag for any sign panel. Each panel setter below also writes it, so
    /// closing any single panel clears SignIn for all of them.
    /// </summary>
    private bool SignIn{
        get { return m_Anim.GetBool("SignIn"); }
        set { m_Anim.SetBool("SignIn", value); }
    }

    private bool tradingPostIsIn {
        get { return m_Anim.GetBool("TradingPost"); }
        set { m_Anim.SetBool("TradingPost",value); SignIn = value; }
    }

    private bool highscoreIsIn {
        get { return m_Anim.GetBool("Highscores"); }
        set { m_Anim.SetBool("Highscores", value); SignIn = value; }
    }
    private bool musicPlayerIsIn {
        get { return m_Anim.GetBool("MusicPlayer"); }
        set { m_Anim.SetBool("MusicPlayer", value); SignIn = value; }
    }
    private bool levelSelectIsIn {
        get { return m_Anim.GetBool("LevelSelect"); }
        set { m_Anim.SetBool("LevelSelect", value); SignIn = value; }
    }

    private bool finalWinCanvasIsIn {
        get { return m_Anim.GetBool("FinalWinCanvasIn"); }
        set { m_Anim.SetBool("FinalWinCanvasIn", value); SignIn = value; }
    }

    private bool helpIsIn {
        get { return m_Anim.GetBool("HelpIn"); }
        set { m_Anim.SetBool("HelpIn", value); SignIn = value; }
    }

    private bool SmallIn{
        get { return m_Anim.GetBool("PlaysIn"); }
        set { m_Anim.SetBool("PlaysIn", value); }
    }

    private bool ConfirmIn{
        get { return m_Anim.GetBool("ConfirmIn"); }
        set { m_Anim.SetBool("ConfirmIn", value); }
    }

    /// <summary>
    /// The time scale is set back to 1 because it carries over from earlier scenes, and a value of
    /// 0 would freeze animations and WaitForSeconds.
    /// </summary>
    void Awake() {
        Time.timeScale = 1;
        // The Animator on this object replaces whatever was assigned in the inspector.
        m_Anim = GetComponent<Animator>();
        clicks = 0;
        if (GameManager.HasBeatenTheGame())
        {
            crown.SetActive(true);
        }
        else
        {
            crown.SetActive(false);
        }
	}

	void Start () {
        m_Anim.enabled = true;
       
        if (justOpened)
        {
            m_Anim.SetBool("justOpened", true);
        }
        else
        {
            m_Anim.SetBool("justOpened", false);
        }
        

        // A stored 1 means the final win screen has not been shown yet. Changing it to 2 makes the
        // screen play only on this first visit.
        if (PlayerPrefs.GetInt("HasBeatenTheGame") == 1)
        {
            m_Anim.SetBool("FinalWinScreen", true);
            PlayerPrefs.SetInt("HasBeatenTheGame", 2);
        }
        // The integer overload returns a number from 3 to 9. Because clicks starts at 1, the logo
        // pays out between 2 and 8 times.
        randomNum = UnityEngine.Random.RandomRange(3, 10);
        clicks = 1;
        
	}

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // While any layer is open, Escape only steps back one layer and never quits.
            if (SignIn || SmallIn || ConfirmIn) {
                Outincrementally();
            }
            else if (canQuit) {
                Application.Quit();
            }
            else {
                // The first Escape with nothing open starts the one-second window. A second press
                // inside the window quits the application.
                StartCoroutine(waitForQuitInput());
            }
        }
    }

    private void TriggerFinalWin()
    {
        m_Anim.SetBool("FinalWinScreen", true);
    }
   
    public void DeletePlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    public void setJustOpenedFunction() {
        setJustOpened(false);
    }

    public static void setJustOpened (bool value) {
        justOpened = value;
    }

    public void ResetALLPinecones()
    {
        Score.resetPinecones();
    }

    /// <summary>
    /// The index selects the panel: 0 level select, 1 music player, 2 trading post, 3 highscores, 4
    /// help, 5 final win. Any other value only plays the sound.
    /// </summary>
    public void dropSign(int i)
    {
        AudioRecycler.playSound(9, 1f);
        switch (i)
        {
            case 0:
                levelSelectIsIn = true;
                break;
            case 1:
                musicPlayerIsIn = true;
                break;
            case 2: 
                tradingPostIsIn = true;
                break;
            case 3:
                highscoreIsIn = true;
                break;
            case 4:
                helpIsIn = true;
                break;
            case 5:
                finalWinCanvasIsIn = true;
                break;
        }
    }

    /// <summary>
    /// Every panel parameter is cleared, so no sign stays down.
    /// </summary>
    public void outSign()
    {
        SignIn = false;
        levelSelectIsIn = false;
        musicPlayerIsIn = false;
        tradingPostIsIn = false;
        highscoreIsIn = false;
        helpIsIn = false;
        finalWinCanvasIsIn = false;
    }

    public void dropSmall()
    {
        smallMenus[0].SetActive(true);
        AudioRecycler.playSound(41, 1f);
        SmallIn = true;
    }
    
    public void dropCharacterSelect()
    {
        smallMenus[1].SetActive(true);
        AudioRecycler.playSound(62, 1f);
        AudioRecycler.playSound(41, 1f);
        SmallIn = true;
    }

    /// <summary>
    /// Both small menus are hidden whichever one was open, and the music player buttons are turned
    /// back on.
    /// </summary>
    public void outSmall() {
        if (smallMenus[0].activeSelf || smallMenus[1].activeSelf)
        {
            smallMenus[0].SetActive(false);
            smallMenus[1].SetActive(false);
        }
        AudioRecycler.playSound(41, 1f);
        SmallIn = false;
        mPL.setbuttons(true);
    }

    /// <summary>
    /// Hides the tracked object, if one is set, before the confirm layer comes in.
    /// </summary>
    public void dropTiny()
    {
        AudioRecycler.playSound(41, 1f);
        if (t_GOActive != null)
        {
            t_GOActive.SetActive(false);
        }
        ConfirmIn = true;
    }

    public void outTiny()
    {
        AudioRecycler.playSound(41, 1f);
        ConfirmIn = false;
    }

    /// <summary>
    /// Only the topmost open layer closes on each call, in the order confirm, small, sign.
    /// </summary>
    private void Outincrementally()
    {
        if (ConfirmIn)
        {
            ConfirmIn = false;
        }
        else if (SmallIn)
        {
            SmallIn = false;
        }
        else if (SignIn)
        {
            SignIn = false;
        }
    }

    /// <summary>
    /// While canQuit is true, Update quits on the next Escape. After one scaled second the window
    /// closes.
    /// </summary>
    private IEnumerator waitForQuitInput () {
        canQuit = true;
        yield return new WaitForSeconds(1.0f);
        canQuit = false;
    }

    public void ShakeScreen()
    {
        Camera2DFollow.ShakeCamera(0.3f, 0.3f);
    }


    public void loadLevel(string level){
        FadeController.loadLevel(level);
    }

    public void loadLevelWithLoad(string level){
		FadeController.fadeOutAndLoad (level);
		AudioRecycler.playSound(10, 1f);
    }

    /// <summary>
    /// Example with randomNum 4: the first click gives 1 pinecone, the second gives 4, and the
    /// third gives 6, for 11 in total. Every later click plays only clip 8.
    /// </summary>
    public void LogoPress() {
        if (clicks < randomNum)
        {
            if (clicks == 1)
            {
                Score.addPinecones(1);
                PlayAudioRecycler(0);
            }
            else
            {
                Score.addPinecones(clicks * 2);
                PlayAudioRecycler(1);
            }
            clicks++;
        }
        else
        {
            PlayAudioRecycler(8);
        }
    }

    public void PlayAudioRecycler(int clip)
    {
        AudioRecycler.playSound(clip, 1f);
    }

    /// <summary>
    /// An argument of 1 enables triggering and anything else disables it. Enabling sets
    /// CanPlacePost only after a delay. A WalkthroughCharacterController is required on this
    /// object.
    /// </summary>
    public void SetCanTrigger(int i)
    {
        bool b = i == 1;
        if (b == false)
        {
            m_Anim.SetBool("CanPlacePost", b);
        }
        else
        {
            StartCoroutine(waitToDropSign());
        }
        GetComponent<WalkthroughCharacterController>().canTrigger = b;
    }

    /// <summary>
    /// Realtime waits run even when the time scale is 0. The first second hides the final win
    /// screen and the second allows post placement.
    /// </summary>
    IEnumerator waitToDropSign()
    {
		yield return new WaitForSecondsRealtime(1);
        m_Anim.SetBool("FinalWinScreen", false);
		yield return new WaitForSecondsRealtime(1f);
        m_Anim.SetBool("CanPlacePost", true);
    }

    /// <summary>
    /// The login button shows only while GameManager reports no authentication.
    /// </summary>
    public void SetLoginButton()
    {
        if (!GameManager.authenticated)
        {
            loginButton.SetActive(true);
        }
        else
        {
            loginButton.SetActive(false);
        }
    }

    /// <summary>
    /// Starts email authentication when the player is signed out, and hides the button when they
    /// are already signed in.
    /// </summary>
    public void Login()
    {
        if (!GameManager.authenticated)
        {
            GameManager.authenticateEmail();
        }
        else
        {
            loginButton.SetActive(false);
        }
    }

    public void TriggerLevelSelectDrop() {
        StartCoroutine(LevelSelect());
    }

    /// <summary>
    /// Waits half a second, then drops the level select sign, which is index 0.
    /// </summary>
    IEnumerator LevelSelect()
    {
        yield return new WaitForSeconds(.5f);
        dropSign(0);
    }

}
