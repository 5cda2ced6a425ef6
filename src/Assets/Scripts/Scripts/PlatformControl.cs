/*
 * Hides this object as soon as no camera renders it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformControl : MonoBehaviour
{
	void Start ()
	{
		
	}

	void Update ()
	{

	}	

	void OnBecameInvisible()
	{
		gameObject.SetActive(false);
	}

}
