/*
 * Runs the level-complete screen. levelWon pauses the game, shows the win panel and plays one of
 * two sounds. It fills the optional texts with the county, local pinecones, score and total, then
 * submits the total to Highscore. Last, it resets the multiplier and the local pinecones. The
 * other public methods change the time scale, play sounds, fire animator triggers or start the win
 * song.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinScreen : MonoBehaviour
{
    [SerializeField]
    private GameObject gameWon;

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private GameObject rapper;

    private ParticleSystem winParticleSystem;

    [SerializeField]
    private AnimatorLayerController animLayerController;

    private Animator m_Anim;

    [SerializeField]
    private Text txt_Total;

    [SerializeField]
    private Text[] texts = new Text[4];

    private void Awake()
    {
        m_Anim = GetComponent<Animator>();
    }

    private void Start()
    {
        txt_Total.text = "" + Score.convertAccuracyToMultiplier() + " %";
    }

    private void Update()
    {
        // Only in the editor, pressing A runs levelWon.
        if (Application.isEditor && Input.GetKeyDown(KeyCode.A))
        {
            levelWon();
        }
    }

    public void levelWon()
    {

        // A time scale of 0 halts time-based updates until ChangeTime restores it.
        Time.timeScale = 0f;
        gameWon.SetActive(true);
        // The int Range excludes its upper bound, so the sound index is 54 or 55.
        AudioRecycler.playSound(UnityEngine.Random.Range(54, 56), 1f);
        if (texts[0] != null)
        {
            texts[0].text = GameManager.getCounty() + " - complete!";
        }
        if (texts[1] != null)
        {
            texts[1].text = Score.GetLocalPinecones().ToString();
        }

        // The local count is added to the stored pinecones here but is reset only at the end, so
        // the total below still includes it.
        Score.addPinecones(Score.GetLocalPinecones());

        if (texts[2] != null)
        {
            texts[2].text = Score.getScore().ToString();
        }


        int total = Score.GetLocalPinecones() + Score.getScore();
        // The division is integer, so a multiplier of 85 gives 8; for example, 100 pinecones plus
        // a score of 300 give 400 * 8 = 3200.
        total = total * (Score.convertAccuracyToMultiplier() / 10);
        if (texts[3] != null)
        {
            texts[3].text = "" + total;
        }

        Highscore.submitScore(total);

        Score.setMultiplier(0);
        
        Score.ResetLocalPinecones();
    }

    public void playSong()
    {
        if (MusicPlayer.playingIsBackgroundMusic())
        {
            MusicPlayer.playWinSong();
        }
    }

    public void ActivateTrigger(string trigger)
    {
        m_Anim.SetTrigger(trigger);
    }

    public void unlockCoins()
    {
        StartCoroutine(unlockCoinsAnimate());
    }

    private IEnumerator unlockCoinsAnimate()
    {
        yield return new WaitForSeconds(0.1f);
    }

    public void PlaySound(int i)
    {
        AudioRecycler.playSound(i, 1f);
    }

    public void ChangeTime(float time)
    {
        Time.timeScale = time;
    }
}
