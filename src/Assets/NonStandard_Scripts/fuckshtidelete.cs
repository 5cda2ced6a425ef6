/*
 * Passes a sound index to AudioRecycler.playSound unless GameManager reports a boss level.
 */
using UnityEngine;

public class fuckshtidelete : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void FUCKYOU(int song)
	{
		if (!GameManager.isBossLevel())
		{
			AudioRecycler.playSound(song, 1f);
		}
	}
}
