/*
 * Runs the first-play tutorial on the player object. It uses a PlayerPrefs flag to decide whether
 * to stay. When the tutorial runs, it disables normal character control, looks up the tutorial
 * objects by child index and shifts several background layers. designateStep shows one step's
 * panel or text and plays its clip. disableActivePanel hides that panel again. endTutorial
 * re-enables control, removes both tutorial components and saves the flag, so later runs skip the
 * tutorial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialSequincer : MonoBehaviour {

    public bool isTutorial;

    PlatformerCharacter2D characterController;
    TutorialPlayerController tutorialPlayerController;

    private string Instructions;

    private GameObject TutorialObjectHandler;
    [HideInInspector] public GameObject enemyToKill, tutorialCoin, tutorialPinecone;
    private GameObject tutorialCanvas, shootEnemy, collectPinecones, leftImage, rightImage, fullImage;
    private Transform layers;
    private GameObject activeUi;

    private const string tutKey = "TUTORIAL";
    [HideInInspector] public bool stepDesignated;

    Parallaxing p;

	void Awake () {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run enters the tutorial until
        // endTutorial stores 1.
        if(PlayerPrefs.GetInt(tutKey) == 0)
            isTutorial = true;
        else
            isTutorial = false;

        characterController = GetComponent<PlatformerCharacter2D>();
        tutorialPlayerController = GetComponent <TutorialPlayerController>();

        TutorialObjectHandler = GameObject.FindGameObjectWithTag("TutorialObjectHandler");
        if (isTutorial)
        {

            // Regular movement stays off while the tutorial controller drives the player.
            characterController.enabled = false;

            // These lookups depend on the child order under the tagged handler and its canvas;
            // reordering those children picks up the wrong objects.
            enemyToKill = TutorialObjectHandler.transform.GetChild(1).gameObject;
            tutorialCoin = TutorialObjectHandler.transform.GetChild(0).gameObject;
            tutorialPinecone = TutorialObjectHandler.transform.GetChild(11).gameObject;
            tutorialCanvas = TutorialObjectHandler.transform.GetChild(2).gameObject;
            shootEnemy = tutorialCanvas.transform.GetChild(0).gameObject;
            collectPinecones = tutorialCanvas.transform.GetChild(1).gameObject;
            leftImage = tutorialCanvas.transform.GetChild(2).gameObject;
            rightImage = tutorialCanvas.transform.GetChild(3).gameObject;
            fullImage = tutorialCanvas.transform.GetChild(4).gameObject;

		    layers = GameObject.FindGameObjectWithTag ("Layers").transform;
            // Moves layer children 0 and 11 to 14 by 450 units along x; the other layers stay
            // where they are.
            layers.GetChild(0).position += new Vector3(450, 0, 0);

            layers.GetChild(11).position += new Vector3(450, 0, 0);
            layers.GetChild(12).position += new Vector3(450, 0, 0);
            layers.GetChild(13).position += new Vector3(450, 0, 0);
            layers.GetChild(14).position += new Vector3(450, 0, 0);
        }
        else
        {
            // The tutorial handler may not exist in the scene, so it is hidden only when found.
            Destroy(tutorialPlayerController);
            Destroy(this);
            if (TutorialObjectHandler != null)
            {
                TutorialObjectHandler.SetActive(false);
            }
        }
	}

    public void endTutorial()
    {
        characterController.enabled = true;
        Destroy(tutorialPlayerController);
        Destroy(this);
        PlayerPrefs.SetInt(tutKey, 1);
    }

    /// <summary>
    /// Each step from 0 to 6 shows one panel or text, records it as activeUi and plays clip 46 plus
    /// the step number. For any other value nothing is shown, yet stepDesignated stays true,
    /// because disableActivePanel clears it only while a panel is recorded.
    /// </summary>
    public void designateStep(int currentStopPoint)
    {
        stepDesignated = true;

        switch (currentStopPoint)
        {
            case 0:
                Instructions = "Tap To Jump";
                enableThese(leftImage);
                StartCoroutine(LilBufferThenPlay(46, 0.0f));

                break;
            case 1:
                Instructions = "Double Tap To Double Jump";
                enableThese(leftImage);
                StartCoroutine(LilBufferThenPlay(47, 0.0f));

                break;
            case 2:
                Instructions = "Tap To Shoot";
                enableThese(rightImage);
                StartCoroutine(LilBufferThenPlay(48, 0.0f));

                break;
            case 3:
                Instructions = "Tap The Enemy To Shoot It";
                setText(shootEnemy, true);
                StartCoroutine(LilBufferThenPlay(49, 0.0f));

                break;
            case 4:
                Instructions = "Collect A Minenix Coin To Unlock A Song!";
                enableThese(leftImage);
                StartCoroutine(LilBufferThenPlay(50, 0.0f));

                break;
            case 5:
                Instructions = "Collect Pinecones To Play Any Unlocked Song!\n100 Pinecones Per Play.";
                setText(collectPinecones, true);
                StartCoroutine(LilBufferThenPlay(51, 0.0f));

                break;
            case 6:
                Instructions = "Ok You're Ready \n Tap Anywhere To Continue Playing";
                enableThese(fullImage);
                StartCoroutine(LilBufferThenPlay(52, 0.0f));

                // After the last step the flag is cleared, although the components stay until
                // endTutorial removes them.
                isTutorial = false;
                break;
            default:
                break;
        }

        Instructions.ToUpper();
    }

    void enableThese(GameObject panel)
    {
        panel.SetActive(true);
        activeUi = panel;
    }

    /// <summary>
    /// Copies the current Instructions into the Text component. With onlyActive false the text is
    /// shown but not recorded, so disableActivePanel will not hide it.
    /// </summary>
    void setText(GameObject textBox, bool onlyActive)
    {
        Text t = textBox.GetComponent<Text>();
        t.text = Instructions;
        t.gameObject.SetActive(true);
        if (onlyActive)
            activeUi = textBox;
    }

    /// <summary>
    /// Hides the panel from the latest step and allows the next step to be designated.
    /// </summary>
    public void disableActivePanel()
    {
        if (activeUi != null)
        {
            activeUi.SetActive(false);
            activeUi = null;
            stepDesignated = false;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the delay stretches or stalls with Time.timeScale.
    /// </summary>
    IEnumerator LilBufferThenPlay(int clip, float buffer = 0.0f)
    {
        yield return new WaitForSeconds(buffer);
        AudioRecycler.playSound(clip);
    }
}
