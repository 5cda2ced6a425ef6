/*
 * Forwards an animation event's playSong call to the WinScreen on the object tagged TextManager.
 */
using UnityEngine;

public class WinScreenAnimationEvent : MonoBehaviour
{
    private WinScreen parent;

    private void Start()
    {
        parent = GameObject.FindGameObjectWithTag("TextManager").GetComponent<WinScreen>();
    }

    private void Update()
    {
    }

    public void playSong()
    {
        parent.playSong();
    }
}
