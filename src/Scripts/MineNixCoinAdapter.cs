/*
 * Runs a collectible that, on player contact, unlocks its song, or pays out score and pinecones if
 * the song is already unlocked. Song index 2 is always treated as collectible. Start chooses the
 * case from DankCoinSaver. For the already-unlocked case it tints the renderer and pauses the
 * particles; otherwise it preloads the song clip through MusicPlayer. OnTriggerEnter2D grants the
 * reward and fires the collected animation in both cases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MineNixCoinAdapter : MonoBehaviour
{
    Renderer m_renderer;
    private AudioSource m_audio; 
    [SerializeField] private Songs song;
    private Animator anim;
    private SoundFXManager sound;
    private PauseMenu pauseM;
    private bool ableToGet = false;
    private int songNum;

    // Start is called before the first frame update
    void Start()
    {
        songNum = DankCoinSaver.getIndex(getSong());
        anim = GetComponent<Animator>();
        if (DankCoinSaver.getUnlocked(song) && songNum != 2)
        {
            m_renderer = gameObject.GetComponent<Renderer>();
            m_renderer.material.SetColor("_Color", new Color(0.24705882f, 0.5294118f, 0.69803923f, 0.5882353f));
            GetComponent<ParticleSystem>().Pause();
            ableToGet = false;
        }
        else
        {
            sound = GameObject.FindGameObjectWithTag("Player").GetComponent<SoundFXManager>();
            ableToGet = true;
            if(!MusicPlayer.songIsLoaded(songNum))
            {
                // Waits 0.1 s of real time before loading, so the delay still passes when the time
                // scale is zero.
                StartCoroutine(loadSong(songNum));
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // The collider is switched off before the branch, so a second overlap cannot grant the
            // reward twice.
            GetComponent<CircleCollider2D>().enabled = false;
            if(ableToGet)
            {
                AudioRecycler.playSound(11, 1f);
                DankCoinSaver.unlockSong(songNum);
                PauseMenu.sycronizeSong(songNum);
                enabled = false;
                Handheld.Vibrate();
            } else
            {
                ScoreUI.TakePosition(gameObject.transform.position, 5000);
                Score.IncramentMultiplyer();
                Score.addScore(5000);
                AudioRecycler.playSound(64, 1f);
                Score.AddLocalPinecones(100);
                AudioRecycler.playSound(28, 1f);
            }
            anim.SetTrigger("CoinCollected");
        }
    }

    private IEnumerator loadSong(int i)
    {
        yield return new WaitForSecondsRealtime(.1f);
        MusicPlayer.loadSong(i);
    }

    public Songs getSong()
    {
        return song;
    }
}
