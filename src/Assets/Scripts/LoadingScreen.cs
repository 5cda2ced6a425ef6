/*
 * Keeps the first loading screen alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public static LoadingScreen self;

	void OnEnable () {

	}

	void Start () {
		if (self == null) 
		{
			self = this;
			DontDestroyOnLoad (self);
		} 
		else 
		{
			Destroy (gameObject);
		}
	}
}
