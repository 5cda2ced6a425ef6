/*
 * On the first contact with a Player-tagged collider, plays the CoinCollected animation and sound
 * 4, unlocks the song given by the attached MineNixCoinAdapter and tells the PauseMenu to sync
 * that song.
 */
using UnityEngine;

public class collect : MonoBehaviour
{
    bool collided = false;
    private Animator anim;
    private SoundFXManager sound;
    private PauseMenu pauseM;

    // Use this for initialization
    void Awake ()
    {
        anim = gameObject.GetComponent<Animator>();
        sound = GameObject.FindGameObjectWithTag("Player").GetComponent<SoundFXManager>();
        pauseM = GameObject.FindGameObjectWithTag("PopUpCanvas").GetComponent<PauseMenu>();
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.tag == "Player") && (!collided))
        {
            anim.SetTrigger("CoinCollected");
            sound.PlaySound(4);

            int id = DankCoinSaver.getIndex(gameObject.GetComponent<MineNixCoinAdapter>().getSong());
            DankCoinSaver.unlockSong(id);
            pauseM.syncSong(id);

            // The flag keeps a later contact from replaying or unlocking again.
            collided = true;
        }
    }
}
