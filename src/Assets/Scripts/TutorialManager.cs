/*
 * Starts a tutorial Animator and adds debug keys: P and O set time scale to 1 and 0, B restarts,
 * and N and M fire the Jump and Shoot triggers, which Jumped and Shot also expose.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {
    
    private Animator m_Animator;

	// Use this for initialization
	void Start () {
        m_Animator = GetComponent<Animator>();

        m_Animator.SetTrigger("Start");
    }
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.P)) {
            StartCoroutine(ChangeTime(1));
        } 
        
        if(Input.GetKeyDown(KeyCode.O)) {
            StartCoroutine(ChangeTime(0));
        }

        if(Input.GetKeyDown(KeyCode.B)) {
            Start();
        }

        if (Input.GetKeyDown(KeyCode.N)) {
            Jumped();
        }

        if (Input.GetKeyDown(KeyCode.M)) {
            Shot();
        }
	}

    /// <summary>
    /// Time scale changes at once; the coroutine then only waits one frame before ending.
    /// </summary>
    IEnumerator ChangeTime(float newTimeScale) {
        Time.timeScale = newTimeScale;
        yield return null;
    }

    public void Begin() {
    }

    public void Jumped() {
        m_Animator.SetTrigger("Jump");
    }

    public void Shot() {
        m_Animator.SetTrigger("Shoot");
    }
}
