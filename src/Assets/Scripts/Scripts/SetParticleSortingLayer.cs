using UnityEngine;

//sets the particle system above player and enemy, etc...
public class SetParticleSortingLayer : MonoBehaviour {

	public string sortingLayerName;

	void Start()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}

}
