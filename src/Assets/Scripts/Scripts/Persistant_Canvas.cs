using UnityEngine;

public class Persistant_Canvas : MonoBehaviour {

	void Start ()
	{
		//vestigal from testing. Leaving for consistance resons.
		if ( GameManager.HasBeatenTheGame() )
		{
			crown.SetActive ( true );
		} else
			crown.SetActive ( false );
	}

	[SerializeField]
	GameObject crown;
}
