/*
 * P release toggles pause; each frame sets time scale 0 or 1.
 */
using UnityEngine;

public class Pauser : MonoBehaviour {
	bool paused;
	void Update()
	{
		if ( Input.GetKeyUp ( KeyCode.P ))
		{
			this.paused = !paused;
		}


		if ( paused )
		{
			Time.timeScale = 0;
		} else
		{
			Time.timeScale = 1;
		}
	}
}
