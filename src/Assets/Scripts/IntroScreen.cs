/*
 * Intro screen that resets time scale, marks the main menu as just opened, and after three seconds
 * fades to the main menu.
 */
using UnityEngine;
using System.Collections;
using DialogueManager;

public class IntroScreen : MonoBehaviour {

    private AudioSource m_Audio;
    private Animator m_Anim;

    void Awake() {
        Time.timeScale = 1.0f;
        m_Anim = GetComponent<Animator>();
    }

    void Start() {
        MainMenuScreenCanvas.setJustOpened(true);
        StartCoroutine(waitForTime());
    }

    void Update() {
        // The I, O and P keys set the first, second and third Animator bools.
        if (Input.GetKeyDown(KeyCode.I)) {
            m_Anim.SetBool("first", true);
        }

        if (Input.GetKeyDown(KeyCode.O)) {
            m_Anim.SetBool("second", true);
        }

        if(Input.GetKeyDown(KeyCode.P)) {
            m_Anim.SetBool("third", true);
        }
    }

    private IEnumerator waitForTime() {
        yield return new WaitForSeconds(3f);
        loadLevel();
    }

    public void loadLevel() {
        FadeController.fadeOutAndLoad("MAIN MENU");
    }
}
