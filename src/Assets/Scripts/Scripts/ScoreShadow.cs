/*
 * Shows a text copy just below another GUIText, copying its text each frame.
 */
using UnityEngine;

public class ScoreShadow : MonoBehaviour {

	public GameObject guiCopy;

	void Awake ()
	{
		Vector3 trans = transform.position;
		// Offsets 0.005 down and 1 back on z from guiCopy.
		trans = new Vector3(guiCopy.transform.position.x, guiCopy.transform.position.y - .005f, guiCopy.transform.position.z - 1);
		transform.position = trans;
	}

	void Update ()
	{
		GetComponent<GUIText>().text = guiCopy.GetComponent<GUIText>().text;
	}
}
