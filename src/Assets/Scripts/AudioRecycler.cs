/*
 * Plays pooled sound effects and one music track through static calls that all use a single
 * instance registered in Start, so no static method works before that Start has run. Effects reuse
 * any idle AudioSource on this object or add a new one. playSound returns the source's list index,
 * which stopSound takes as its id. A global mute flag zeroes every pooled source and is reapplied
 * to each newly started effect. Ducking switches the music between 0.5 and the volume last passed
 * to playBgm.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioRecycler : MonoBehaviour {

    [SerializeField]
    private AudioClip[] clips;
    [SerializeField]
    private AudioClip[] bgm;
    /// <summary>
    /// Entries are only ever added, so an index returned by playSound keeps pointing at the same
    /// source for stopSound.
    /// </summary>
    private static List<Audio> audioSources = new List<Audio>();
    private static bool muted = false;
    private static AudioRecycler self = null;
    private AudioSource bgmPlayer;
    private float bgmVolume;

    private class Audio {
        public AudioSource aSource;
        public float originalVolume;

        public void mute()
        {
            // Saves the current volume so unmute can restore it; playSound calls this after
            // setting the new volume, so that volume is what comes back.
            originalVolume = aSource.volume;
            aSource.volume = 0;
        }

        public void unmute() {
            aSource.volume = originalVolume;
        }
    }

    public void Start()
    {
        if(self == null) {
            self = this;
            bgmPlayer = gameObject.AddComponent<AudioSource>();
        }
    }

    public static int playSound(int clipID, float volume = 1 ){
        Audio audioSrc = self.getOpenSource();
        int index = audioSources.IndexOf(audioSrc);
        audioSrc.aSource.clip = self.clips[clipID];
        audioSrc.aSource.volume = volume;
        if (muted)
        {
            audioSrc.mute();
        }
        audioSrc.aSource.Play();
        return index;
    }
    public static void stopSound(int id)
    {
        audioSources[id].aSource.Stop();
    }
    public static void playBgm(int i, float volume = 0.2f)
    {
        self.bgmPlayer.clip = self.bgm[i];
        self.bgmPlayer.volume = self.bgmVolume = volume;
        self.bgmPlayer.Play();
    }
    public static void stopMusic()
    {
        self.bgmPlayer.Stop();
    }
    public static void duck()
    {
        self.StartCoroutine(self.duckEnum());
    }
    public static void unduck()
    {
        self.StartCoroutine(self.unduckEnum());
    }

    public static void muteSound()
    {
        muted = true;
        foreach (Audio a in audioSources)
        {
            a.mute();
        }
    }
    public static void unmuteSound()
    {
        muted = false;
        foreach (Audio a in audioSources)
        {
            a.unmute();
        }
    }

    private IEnumerator duckEnum()
    {
        float volume = 0.5f;
        bgmPlayer.volume = volume;
        yield return null;
    }

    private IEnumerator unduckEnum()
    {
        float volume = bgmVolume;
        bgmPlayer.volume = volume;
        yield return null;
    }

    /// <summary>
    /// The first source with isPlaying false is reused; a new component is added only when all are
    /// busy, e.g. three busy sources make the new one index 3.
    /// </summary>
    private Audio getOpenSource()
    {
        foreach(Audio a in audioSources)
        {
            if(!a.aSource.isPlaying)
            {
                return a;
            }
        }
        AudioSource newSound = gameObject.AddComponent<AudioSource>();
        Audio newAud = new Audio();
        newAud.aSource = newSound;
        audioSources.Add(newAud);
        return newAud;
    }
}
