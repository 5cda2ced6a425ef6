/*
 * Runs the song-selection screen that works with MusicPlayer. Start builds the fourteen song rows
 * from the first child transforms, fills them from DankCoinSaver, and restores the row that
 * MusicPlayer reports as playing. buttonPress tracks one selected row and fills the detail texts.
 * PlayButton resumes, pauses, or asks for confirmation before confirm or pauseMenuConfirm queues
 * the chosen song and subtracts 100 pinecones. The fields selected and playing hold the state, and
 * each swap resets the old row's emblem or color before marking the new one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayerList : MonoBehaviour
{
    private GameObject selected; //what song has the user selected
    private GameObject playing; //what song is the user playing
    [SerializeField] private Sprite play;
    [SerializeField] private Sprite pause;
    [SerializeField] private Image playButton;
    [SerializeField] private Image lockImage;

    private MainMenuScreenCanvas mMSC;
    private PauseMenu pM;

    [SerializeField] private ScrollRect scrollRekt;
    [SerializeField] private Button button_play;
    [SerializeField] private Button button_exit;
    [SerializeField] private Text songName;
    [SerializeField] private Text songProduced;
    [SerializeField] private Text songFeaturing;
    [SerializeField] private Text songTime;
    private GameObject[] songGO = new GameObject[14];
    private bool interactable = true;
    private bool showConfirm = true;
    [SerializeField] private Toggle showToggle;

    void OnEnable()
    {
        // Registered on every enable so that MusicPlayer's waitForEnd can call setPlay(true) when
        // a song finishes.
        MusicPlayer.setMusicPlayerList(this);
    }
    // Start is called before the first frame update
    void Start()
    {
        // Only 0 and 1 change showConfirm; a missing key or any other stored value keeps the
        // default of true.
        if(PlayerPrefs.HasKey("SHOWCONFIRM"))
        {
            switch (PlayerPrefs.GetInt("SHOWCONFIRM")) {
                case 0:
                    showConfirm = false;
                    break;
                case 1:
                    showConfirm = true;
                    break;
            }
        }
        // Expects at least fourteen children, with the song rows first in sibling order.
        for (int i = 0; i < 14; i++)
        {
            songGO[i] = transform.GetChild(i).gameObject;
        }
        if (mMSC == null)
        { 
            // GetComponent yields a null Unity object when the component is missing, so the
            // explicit throw sends that case to the catch, which looks on the same tagged object
            // for a PauseMenu instead.
            try
            {
                mMSC = GameObject.FindGameObjectWithTag("PopUpCanvas").GetComponent<MainMenuScreenCanvas>();
                if (!mMSC)
                {
                    //manually trigger catch block
                    throw new ArgumentException("MMSC was not found");
                }
            }
            catch
            {
                pM = GameObject.FindGameObjectWithTag("PopUpCanvas").GetComponent<PauseMenu>();
            }
        }
        
        
        for (int i = 0; i < songGO.Length; i++)
        {
            if (songGO[i] != null)
            {
                // Rows get 1-based numbers (i + 1), while DankCoinSaver is read with the 0-based
                // i; Awaken(1) also rewrites the row texts through sync.
                songGO[i].GetComponent<MusicPlayerButton>().set(i + 1, DankCoinSaver.getName(i), DankCoinSaver.getTime(i));
                songGO[i].GetComponent<MusicPlayerButton>().Awaken(1);
            }
        }

        // The lock image shows only when no song is unlocked.
        lockImage.gameObject.SetActive(DankCoinSaver.getNumberOfUnlocked() == 0);

        // selected is set here only if buttonPress ran before Start; syncPlaying below can still
        // set it and show the button.
        if(selected == null)
        {
            playButton.gameObject.SetActive(false);
            button_play.interactable = false;
        } else
        {
            playButton.sprite = play;
            button_play.interactable = true;
        }


        syncPlaying();
    }

    public void buttonPress(Transform self)
    {
        // Ignored while setbuttons(false) has locked the list, or when the tapped row is already
        // selected.
        if(interactable && self.gameObject != selected)
        {
            // The row's sibling index is used directly as the 0-based DankCoinSaver index.
            int index = self.GetSiblingIndex();
            songName.text = DankCoinSaver.getName(index);
            songProduced.text = DankCoinSaver.getProduced(index);
            songFeaturing.text = DankCoinSaver.getFeaturing(index);
            songTime.text = DankCoinSaver.getTime(index);

            playButton.gameObject.SetActive(true);
            self.GetComponent<MusicPlayerButton>().select();
            if(selected != null)
            {
                selected.GetComponent<MusicPlayerButton>().deselect();
            }
            selected = self.gameObject;
            if(!button_play.interactable)
            {
                button_play.interactable = true;
            }
        }
    }

    public void setbuttons(bool value)
    {
        interactable = value;
        button_play.interactable = value;
        button_exit.interactable = value;
        scrollRekt.vertical = value;
    }
    /// <summary>
    /// When MusicPlayer is paused and the selected row is the one already playing, playback resumes
    /// from the saved time. Any other song goes through the canPlay check: if it passes,
    /// showConfirm chooses between a confirmation popup and confirming at once; if it fails, the
    /// small popup or the pause menu's handler is shown. When not paused, a playing song is paused
    /// and the icon turns back to play.
    /// </summary>
    public void PlayButton()
    {
        if (MusicPlayer.getIsPaused())
        {
            if(playing == selected)
            {
                MusicPlayer.play();
                if(playing != null)
                {
                    playing.GetComponent<MusicPlayerButton>().playEmblem(false);
                }
                playing = selected;
                playing.GetComponent<MusicPlayerButton>().playEmblem(true);
                playButton.sprite = pause;
            }
            else
            {
                if (DankCoinSaver.canPlay())
                {
                    if (showConfirm)
                    {
                        if (mMSC != null)
                        {
                            mMSC.dropTiny();
                        }
                        else
                        {
                            pM.changeBackgroundMusic();
                        }
                        // Keeps the list locked until confirm, pauseMenuConfirm, exitConfirm or
                        // ExitNMPS calls setbuttons(true).
                        setbuttons(false);
                    }
                    else
                    {
                        confirm();
                    }
                }
                else
                {
                    if (mMSC != null)
                    {
                        mMSC.dropSmall();
                    } else
                    {
                        pM.changeBackgroundMusic();
                    }
                    setbuttons(false);
                }
            }
        } else
        {
            if (MusicPlayer.getIsPlaying())
            {
                MusicPlayer.pause();
                playButton.sprite = play;
            }
            else
            {
                if (DankCoinSaver.canPlay())
                {
                    if (showConfirm)
                    {
                        if (mMSC != null)
                        {
                            mMSC.dropTiny();
                        }
                        else
                        {
                            pM.changeBackgroundMusic();
                        }
                        setbuttons(false);
                    }
                    else
                    {
                        confirm();
                    }
                }
                else
                {
                    // Only the not-paused, cannot-play path plays this sound; the paused path
                    // opens its popup silently.
                    AudioRecycler.playSound(62, 1f);
                    if (mMSC != null)
                    {
                        mMSC.dropSmall();
                    } else
                    {
                        pM.changeBackgroundMusic();
                    }
                    setbuttons(false);
                }
            }
        }
    }

    private void syncPlaying()
    {
        // Album clips are named by 1-based song number, so a clip named "3" gives index 2, the
        // third row; background music gives -2 and is skipped.
        int index = MusicPlayer.getPlayingIndex()-1;
        if (index >= 0)
        {
            if (playing != null)
            {
                playing.GetComponent<MusicPlayerButton>().playEmblem(false);
            }
            playing = songGO[index];
            selected = songGO[index];
            playing.GetComponent<MusicPlayerButton>().playEmblem(true);
            playing.GetComponent<MusicPlayerButton>().select();

            playButton.gameObject.SetActive(true);
            playButton.sprite = pause;
            playButton.GetComponentInParent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// true shows the play icon; waitForEnd passes true when a song has ended.
    /// </summary>
    public void setPlay(bool value)
    {
        if(value)
        {
            playButton.sprite = play;
        } else
        {
            playButton.sprite = pause;
        }
    }

    /// <summary>
    /// ExitNMPS, toLS, waitForNMPSAni and exitConfirm call mMSC directly, so they rely on Start
    /// having found a MainMenuScreenCanvas.
    /// </summary>
    public void ExitNMPS()
    {
        setbuttons(true);
        mMSC.outSmall();
    }

    public void toLS()
    {
        ExitNMPS();
        mMSC.outSign();
        // Invoke runs waitForNMPSAni by name after one second, so outSign happens before
        // dropSign(0).
        Invoke("waitForNMPSAni", 1);
    }

    private void waitForNMPSAni()
    {
        mMSC.dropSign(0);
    }

    public void confirm()
    {
        // playNext adds the 1 back when choosing the album slot, so sibling index 2 gives
        // playNext(1), which loads album[2], the clip named "3" that matches the row labelled 3.
        MusicPlayer.playNext(selected.transform.GetSiblingIndex()-1); //- 1 because unlockables don't have an entry
        if (playing != null)
        {
            playing.GetComponent<MusicPlayerButton>().playEmblem(false);
        }
        playing = selected;
        playing.GetComponent<MusicPlayerButton>().playEmblem(true);
        playButton.sprite = pause;
        if (mMSC != null)
        {
            mMSC.outTiny();
        }
        setbuttons(true);
        // The 100-pinecone charge is made after the song is queued, whether confirmation came from
        // the popup or was skipped.
        Score.subtractPinecones(100);
    }

    /// <summary>
    /// Same steps as confirm, but it does not close the main-menu tiny popup, because this path
    /// starts from the pause menu.
    /// </summary>
    public void pauseMenuConfirm()
    {
        MusicPlayer.playNext(selected.transform.GetSiblingIndex() - 1); //- 1 because unlockables don't have an entry
        if (playing != null)
        {
            playing.GetComponent<MusicPlayerButton>().playEmblem(false);
        }
        playing = selected;
        playing.GetComponent<MusicPlayerButton>().playEmblem(true);
        playButton.sprite = pause;
        setbuttons(true);
        Score.subtractPinecones(100);
    }

    public void exitConfirm()
    {
        mMSC.outTiny();
        setbuttons(true);
    }

    public void setToggleBool()
    {
        // The toggle means the popup should not show, so its value is inverted; Start reads the
        // stored 1 or 0 back.
        showConfirm = !showToggle.isOn;
        if(showConfirm)
        {
            PlayerPrefs.SetInt("SHOWCONFIRM", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SHOWCONFIRM", 0);
        }
    }

    public void checkForUnlocked()
    {
        for(int i = 0; i < songGO.Length; i++)
        {
            // Awaken(0) refreshes lock state and colors without rewriting texts, and it reads
            // every songGO entry, so Start must have filled them first.
            songGO[i].GetComponent<MusicPlayerButton>().Awaken(0);
        }
    }
}
