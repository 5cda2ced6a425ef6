using UnityEngine;
using System.Collections;

public class PowerUpScript : MonoBehaviour {

	[SerializeField]
	float newCooldown = 0;

	[SerializeField]
	bool healthPickUp = false;

	[SerializeField]
	int score = 1000;		//thi item is worth lots of points because I don't know the score balence yet

	[SerializeField]
	float timer = 5;		//when the powerup is timer bassed, how long os the timer

	int health = 1;			//the amount of health from 6 health upwards.

	float speed = 15;		//animation speed

	Animator anim;

	void Awake ()
	{
		anim = GetComponent<Animator>();
	}

	void Start ()
	{
		//set animation speed
		anim.SetFloat("Speed",speed);
	}

	void OnTriggerEnter2D ( Collider2D other )
	{

		if ( other.gameObject.tag == "Player" )
		{
			//turn collider off so it cant be taken twice
			GetComponent<Collider2D>().enabled = false;

			//identify which powerup is in play
			if ( gameObject.name == "ReduceCooldown" )
				other.gameObject.GetComponent<PlatformerCharacter2D>().ChangeCooldown ( newCooldown, timer );
			
			if ( gameObject.name == "FirePowerup" )
				other.gameObject.GetComponent<PlatformerCharacter2D>().ToggleShield ( true );
			


			//if the nature of this object is health, check to see if the player does not require health, or add it.
			if ( healthPickUp )
			{
				if ( PlayerHealth.CanAddHealth () )
				{
					AudioRecycler.playSound ( 28, 1f );
					HealthBarGod.AddHealthToPlayer ( health );
				} else
					addScore ();
			} else //else add points
				addScore ();
			
			//play animattion and destroy object
			anim.SetBool ("Dead",true);
			StartCoroutine (DisableThing());
		}
	}

	void addScore()
	{
		//adds score and score points for combo
		AudioRecycler.playSound ( 4, 1f );
		ScoreUI.TakePosition (gameObject.transform.position, score);
		Score.IncramentMultiplyer ();
		Score.addScore ( score );
	}

	IEnumerator DisableThing ()
	{
		//give enough time for powerup animation to resolve
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive(false);
	}

}
