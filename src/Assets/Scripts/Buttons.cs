/*
 * Handlers for UI buttons: each public method is meant to be wired to a button event and hands off
 * to static helpers on Score, PlayerHealth, MusicPlayer, FadeController and AudioRecycler, or to
 * SceneManager directly. Awake caches the object tagged GameManager, and Mute looks it up again if
 * that cache is null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour {
    private GameObject g_GameManager;
    private GameObject muteImage;
    private bool invicible;

    private GameObject player;

    private void Awake() {
        g_GameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    public void ResetAudio() {
        MusicPlayer.QuietUp();
    }

    public void Retry() {
        PlayerHealth.ResetHealth();
        Score.resetHitsAndThrows();
        Score.resetScore();
        Score.ResetLocalPinecones();
        // On a boss level, retry loads the build index just before the current scene rather than
        // reloading the boss scene, e.g. index 5 loads scene 4.
        if (GameManager.isBossLevel()) {
            int thisSceneIdx = SceneManager.GetActiveScene().buildIndex;
            FadeController.fadeOutAndLoad(thisSceneIdx - 1);
        } else {
            string thisScene = SceneManager.GetActiveScene().name;
            FadeController.fadeOutAndLoad(thisScene);
        }
    }

    public void nextLevel() {
        int thisSceneIdx = SceneManager.GetActiveScene().buildIndex;
        // Build index 9 counts as the last level, so finishing it returns to the main menu; any
        // other index advances by one.
        if (thisSceneIdx == 9) {
            FadeController.fadeOutAndLoad("MAIN MENU");
        } else {
            FadeController.fadeOutAndLoad(thisSceneIdx + 1);
        }
    }

    public void Quit() {
        Application.Quit();
    }

    public void ChangeLevel(string level) {
        SceneManager.LoadScene(level);
    }

    public void ChangeLevelWithLoad(string level) {
        if (level == "MAIN MENU") {
            Score.resetHitsAndThrows(); //reset if we're going to the main menu
            Score.resetScore();
            Score.ResetLocalPinecones();
        }
        FadeController.fadeOutAndLoad(level);
    }

    public void Mute() {
        if (g_GameManager == null) {
            g_GameManager = GameObject.FindGameObjectWithTag("GameManager");
        }
        g_GameManager.GetComponent<AudioListener>().enabled = !g_GameManager.GetComponent<AudioListener>().enabled;
    }

    public void resetPlayerPrefs() {
        PlayerPrefs.DeleteAll();
    }

    public void playSound(int clipID) {
        AudioRecycler.playSound(clipID, 1);
    }

}
