/*
 * Plays one narrator clip per scene after delayTime, picked by the scene's build index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class NarratorManager : MonoBehaviour {
    private AudioSource AS;
    [SerializeField]
    private List<AudioClip> narratorClips;
    [SerializeField]
    private int level;
    [SerializeField]
    private float delayTime;

    void Awake() {
        AS = GetComponent<AudioSource>();
        // The serialized level is overwritten here, so narratorClips needs an entry at every build
        // index that uses this script.
        level = SceneManager.GetActiveScene().buildIndex;
    }

	// Use this for initialization
	void Start () {
		StartCoroutine(DelayAudio(delayTime));
	}
	
	IEnumerator DelayAudio(float delay)
    {       
		yield return new WaitForSeconds(delay);
        AS.clip = narratorClips[level];
        AS.Play();
    }
}
