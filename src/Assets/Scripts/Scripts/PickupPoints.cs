using UnityEngine;

public class PickupPoints : MonoBehaviour {

	[SerializeField]
	int score = 500;	//the amount of points this pickup is worth
	[SerializeField]
	float speed;		//animation speed. 15 is a good speed for pinecones

	Animator anim;

	void Awake ()
	{
		anim = GetComponent<Animator>();
	}

	void Start ()
	{
		//set the animator speed
		anim.SetFloat("Speed",speed);
	}

	void OnTriggerEnter2D ( Collider2D other )
	{
		//all collectibles and item pickups are stored on the player layer
		//optimise this if you require so meant to distinguish an actual player
		if ( other.tag == "Player" )	
		{
			//turn box colider off so the thing cant be taken twice
			GetComponent<Collider2D>().enabled = false;

			//put in score ui
			ScoreUI.TakePosition(gameObject.transform.position,score);

			//increase combo and add score, respectivley
			Score.IncramentMultiplyer ();
			Score.addScore ( score );

			//play animation of pinecone getting taken fro vpad and slowly waved into player body
			anim.SetBool("Dead",true);
		}
	}
}
