using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicPlayer : MonoBehaviour
{
    private static AudioClip[] Queue = new AudioClip[3]; //<0 is the next to play, 1 will be saved for later and 2 is the win music>
    private static bool isPlaying = false; //is the music currently playing?
    private static bool isPaused = false; //if is playing is paused?
    private static bool isMuted = false;
    private static int scene = -1;//say the music player not found yet
    
    //We need to static-ize all different AudioClips
    private static AudioClip[] album = new AudioClip[14];
    private static float songTime;
    private static AudioSource aud; //the source of the audio
    private static MusicPlayer self; //needed for awake memory
    private static MusicPlayerList mpl;

    void Awake()
    {
        // Only the first instance becomes the static player; later copies leave the static state
        // untouched.
        if (self == null)
        {
            self = this;
            Queue[2] = Resources.Load("BackGroundMusic/Win") as AudioClip; //Final win music
            aud = GetComponent<AudioSource>(); //get the source
            // Queue[0] may still be null here; OnLevelWasLoaded below fills it.
            aud.clip = Queue[0]; //set the clip
            OnLevelWasLoaded(); //make background play
            aud.volume = 0.2f;
        }
    }

    void OnLevelWasLoaded() //change song based off level
    {
        scene = SceneManager.GetActiveScene().buildIndex;

        // Build index 0 gets no background music and no album loading.
        if(scene != 0)
        {
            addToQueue(loadFromResources(-1));
            checkForQueueChanged();
            StartCoroutine(loadAlbum());
        }
    }

    IEnumerator loadAlbum()
    {
        for(int i = 0; i < album.Length; i++)
        {
            // Resources.Load is synchronous and each coroutine runs to its first yield, so
            // unlocked songs load within this frame.
            if (album[i] == null && DankCoinSaver.getUnlocked(i))
            {
                StartCoroutine(loadSongFromResources(i));
            }
        }
        yield return null;
    }

    IEnumerator loadSongFromResources(int i)
    {
        if (album[i] == null && DankCoinSaver.getUnlocked(i))
        {
            // File names start at 1, so slot 0 loads "1". The leading digit is how the queue tells
            // album songs from background music.
            album[i] = Resources.Load("Music/Good Luck With Your Life/"+(i+1).ToString()) as AudioClip;
        }
        yield return null;
    }

    IEnumerator forceLoadFromResources(int i)
    {
        // Ignores the unlocked flag, so a song can be loaded before it is unlocked.
        if (album[i] == null)
        {
            album[i] = Resources.Load("Music/Good Luck With Your Life/"+(i+1).ToString()) as AudioClip;
        }
        yield return null;
    }

    /// <summary>
    /// self must have been set by Awake first.
    /// </summary>
    public static void loadSong(int i)
    {
        self.StartCoroutine(self.forceLoadFromResources(i));
    }

    /// <summary>
    /// i must be in 0..13.
    /// </summary>
    public static bool songIsLoaded(int i)
    {
        return album[i] != null;
    }

    //Split through of options for if level or bonus level or final boss
    private static AudioClip loadFromResources(int type)
    {
        switch(type)
        {
            case -1:
                // Odd build indices other than 1 get boss music; others use Level scene/2, e.g.
                // scene 4 plays "Level 2".
                if(scene%2 == 1 && scene != 1)
                {
                    return Resources.Load("BackgroundMusic/Boss") as AudioClip;
                }
                return Resources.Load("BackgroundMusic/Level " + (scene / 2)) as AudioClip;
            default:
                // Any other value is an album slot, which is null if not loaded yet.
                return album[type];
        }
    }

    /// <summary>
    /// Slot 0 is what plays; slot 1 is what shiftQueue falls back to. A clip name starting with a
    /// digit marks an album song.
    /// </summary>
    private static void addToQueue(AudioClip ac)
    {
        if (Queue[0] != null)
        {
            if (Queue[0].name.Substring(0, 1).Any(char.IsDigit)) //check if there is already a song #in the queue
            {
                // A new clip replacing an album song keeps the old song in slot 1.
                Queue[1] = Queue[0]; //push down the current song #in the queue to the 'later' spot
                Queue[0] = ac; //add song #at the 'next' spot
            }
            else
            {
                if (ac.name.Substring(0, 1).Any(char.IsDigit)) //if there is currently no song #in the queue, and we add a song #to the queue
                {
                    // Background to album song: restart from zero, and slot 1 keeps the background
                    // track.
                    aud.time = 0f; //we are now starting at the beggining
                    Queue[0] = ac;
                }
                else
                {
                    // While paused, slot 1 is the background track playing during the pause, so
                    // only slot 0 changes.
                    if(isPaused)
                    {
                        Queue[0] = ac; 
                    }
                    else
                    {
                        Queue[0] = Queue[1] = ac;
                    }
                }
            }

        } else //otherwise the queue is empty and it is adding that one clip
        {
            // The first clip fills both slots so it is also the fallback.
            Queue[0] = Queue[1] = ac;
        }
    }

    public static void shiftQueue()
    {
        // Slot 1 moves up and is cleared; if it was empty, the current clip keeps playing.
        Queue[0] = Queue[1];
        Queue[1] = null;

        if (Queue[0] != null)
        {
            checkForQueueChanged();
        }
    }

    /*
     *  In case we need to play the song
     *  use: checkForQueueChanged()
     */
    public static void checkForQueueChanged()
    {
        // Re-queuing the clip already on the source does not restart it.
        if (Queue[0] != null && aud.clip != Queue[0]) //essentially if the currently playing song is not the same as the first song in the queue
        {
            aud.Stop(); //stop the song playing
            aud.clip = Queue[0]; //we are playing the song from the queue
            aud.Play(); //and playing it

            if (playingIsBackgroundMusic())
            {
                aud.loop = true; //make sure the music is looping
                aud.volume = 0.2f; //make sure that the music is lower volume
            }
            else
            {
                aud.loop = false; 
                aud.volume = 1f; //make sure that the music is loud
                // isPlaying stops a second waitForEnd from starting for the same song.
                if(!isPlaying)
                {
                    // Started by name so pause and playWinSong can stop it by name.
                    self.StartCoroutine("waitForEnd");
                }
            }
        }
    }

    public static void playNext(int selected)
    {
        isPaused = false;
        addToQueue(loadFromResources(selected +1));
        checkForQueueChanged();
    }

    public static void play()
    {
        aud.Stop();
        aud.clip = Queue[0];
        // Resumes from the position saved by pause.
        aud.time = songTime;
        aud.volume = 1;
        aud.Play();
        isPaused = false;
        self.StartCoroutine("waitForEnd");
    }

    public static void pause()
    {
        // Saves the position, then plays slot 1 quietly until play resumes the album song.
        self.StopCoroutine("waitForEnd");
        isPaused = true;
        songTime = aud.time;
        aud.Stop();
        aud.clip = Queue[1];
        aud.volume = 0.2f;
        aud.Play();
    }

    public static void QuietDown()
    {
        if (aud != null)
        {
            // Pauses without touching the queue; waitForEnd keeps waiting while muted.
            aud.Pause();
            isMuted = true;
        }
    }

    public static void QuietUp()
    {
        if (aud != null)
        {
            aud.UnPause();
            isMuted = false;
        }
    }

    public static bool checkForQuiet()
    {
        // Reports not muted until an AudioSource exists.
        if (aud != null)
        {
            return isMuted;
        }
        return false;
    }

    public static void playWinSong ()
    {
        self.StopCoroutine("waitForEnd");
        isPlaying = false;
        aud.Stop();
        // Slot 2 holds the win clip loaded in Awake; the queue is left as it was.
        aud.clip = Queue[2];
        aud.Play();
    }

    public IEnumerator waitForEnd()
    {
        isPlaying = true;
        // First waits out the remaining length in real time, e.g. 150 s for a 180 s clip at 30 s.
        // Then it polls each second while still playing, paused or muted.
        yield return new WaitForSecondsRealtime(getPlaying().length - aud.time);
        while (aud.isPlaying || isPaused || isMuted)
        {
            yield return new WaitForSecondsRealtime(1);
        }
        isPlaying = false;
        songTime = 0; //reset it so next time the play can be played without issue
        shiftQueue();
        if(mpl != null)
        {
            // Resets the list's button to the play sprite when a song ends.
            mpl.setPlay(true);
        }
    }

    public static bool getIsPlaying()
    {
        return isPlaying;
    }

    public static bool getIsPaused()
    {
        return isPaused;
    }

    public static void upPitch()
    {
    }

    /// <summary>
    /// Steps 0.1 every 0.1 scaled seconds until it reaches or passes newPitch; from 1.0 toward 1.25
    /// it stops at about 1.3.
    /// </summary>
    public static void ChangePitch(float newPitch)
    {
        if(aud.pitch > newPitch)
        {
            self.StartCoroutine(ActuallyChangePitch(false, newPitch));
        }
        else
        {
            self.StartCoroutine(ActuallyChangePitch(true, newPitch));
        }
    }

    private static IEnumerator ActuallyChangePitch (bool addition, float newPitch)
    {
        if(addition)
        {
            while(aud.pitch < newPitch)
            {
                aud.pitch += .1f;
                yield return new WaitForSeconds(.1f);
            }
        } else
        {
            while (aud.pitch > newPitch)
            {
                aud.pitch -= .1f;
                yield return new WaitForSeconds(.1f);
            }
        }
    }

    public static void downPitch()
    {

    }

    public static bool playingIsBackgroundMusic()
    {
        // Queue[0] must not be null.
        return !Queue[0].name.Substring(0, 1).Any(char.IsDigit);
    }

    public static AudioClip getPlaying()
    {
        return Queue[0];
    }

    public static int getPlayingIndex()
    {
        if(playingIsBackgroundMusic())
        {
            return -1;
        }
        // The whole clip name is parsed as the 1-based song number, e.g. "3" gives 3.
        return int.Parse(Queue[0].name);
    }

    public static void setMusicPlayerList(MusicPlayerList list)
    {
        mpl = list;
    }
}
