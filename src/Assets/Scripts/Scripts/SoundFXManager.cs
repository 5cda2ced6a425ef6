/*
 * Plays clips from audioClips by index on the attached AudioSource, one at a time.
 */
using UnityEngine;
using System.Collections.Generic;

//depreciated code
public class SoundFXManager : MonoBehaviour
{

    public List<AudioClip> audioClips;

    private AudioSource AS;

    private void Awake()
    {
        AS = GetComponent<AudioSource>();
    }

    public void PlaySound(int clipNumber)
    {
        // Stopping first cuts off any clip still playing.
        AS.Stop();
        AS.clip = audioClips[clipNumber];
        AS.Play();
    }

    public bool isSoundPlaying()
    {
        return AS.isPlaying;
    }
}
