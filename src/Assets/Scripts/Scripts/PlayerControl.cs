using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour
{
	//public variables
	public float moveForce = 365f;			// force of player move by joystick
	public float maxSpeed = 5f;				//maximum movespeed reached after crouch
	public float jumpForce = 1000f;			//speed in the update direction of jump
	[HideInInspector]
	public bool jump = false;				//confirmation that the player is jumping
	[HideInInspector]
	public bool facingRight = true;			//confiramtion that the player is not flipped
	public AudioClip[] jumpClips;			//sound effect group randomised per jump
	public AudioClip[] taunts;				//funny taunts at random intervals
	private int tauntIndex;					//used to fetch random taunt	
	public float tauntProbability = 50f;	//percentage chance of taunt triggering
	public float tauntDelay = 1f;			//seconds skip between taunts

	//cache animator
	private Animator anim;					
	//used to check if the player is on the ground and allow to jump
	private Transform groundCheck;
	//confirms that the player is on the ground to allow jumping
	private bool grounded = false;


	void Awake()
	{
		// Setting up references.
		groundCheck = transform.Find("groundCheck");
	}
	
	
	void Update()
	{
		// The player is grounded if a linecast to the groundcheck position hits anything on the ground layer.
		grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));  

		// If the jump button is pressed and the player is grounded then the player should jump.
		if(Input.GetButtonDown("Jump") && grounded)
			jump = true;
	}


	void FixedUpdate()
	{
        // Fixed at 1, so the player always pushes right and Flip only ever turns to face right.
        float move = 1;
		// If the velocity of the player is less than the maximum speed then we're allowed to...
		if(move * GetComponent<Rigidbody2D>().velocity.x < maxSpeed)
			// ... add force in the players movement direction.
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * move * moveForce);
		
		// If the player's horizontal velocity is greater than the maxSpeed...
		if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > maxSpeed)
			// ... set the player's velocity to the maxSpeed in the x axis.
			GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(GetComponent<Rigidbody2D>().velocity.x) * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
		
		// If the input is moving the player right and the player is facing left...
		if(move > 0 && !facingRight)
			Flip();
		// Otherwise if the input is moving the player left and the player is facing right...
		else if(move < 0 && facingRight)
			Flip();

		// If the player should jump
		if(jump)
		{
			// The integer upper bound is exclusive. jumpClips must hold at least one clip.
			int randomIndex = Random.Range ( 0,jumpClips.Length );
			//Play a random jump audio clip.
			AudioSource.PlayClipAtPoint(jumpClips [randomIndex], transform.position);

			//add a vertical force to the player.
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, jumpForce));

			
			//Make sure the player can't jump again until the jump conditions from Update are satisfied.
			jump = false;
		}
	}
	
	
	//Flips the rotation of the root object along the Y axis.
	void Flip ()
	{
		// Switch the way the player is labelled as facing.
		facingRight = !facingRight;

		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		// A negative x scale mirrors every child along with the sprite.
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	
	//Probability taunt. Used for adding funny taunts randomly. chance can be changed within the
	//inspector.
	public IEnumerator Taunt()
	{
		//chane the chance of taunting, in float for better division
		float tauntChance = Random.Range(0f, 100f);

		//if the random number is less than the probablity
		if (tauntChance < tauntProbability)
		{
			//skip time by this amount
			yield return new WaitForSeconds(tauntDelay);
			
			//check if an audio clip is already playing and if not, proceed
			if (!GetComponent<AudioSource>().isPlaying)
			{
				// Choose a random, but different taunt.
				tauntIndex = TauntRandom();
				
				// Play the new taunt.
				GetComponent<AudioSource>().clip = taunts[tauntIndex];
				GetComponent<AudioSource>().Play();
			}
		}
	}
	
	
	//check to ensure last clip was not also clip to be played, and replay the function if it was.
	int TauntRandom()
	{
		// Rerolls until the taunt differs from the last one. With a single clip that clip repeats.
		int i = Random.Range(0, taunts.Length);
		
		if (i == tauntIndex && taunts.Length > 1)
			return TauntRandom();
		else
			return i;
	}

	//Probably the most important bit of code in the game, if the character body collides with an object tagged
	//enemy, then destroy the player.
	void OnCollisionEnter2D ( Collision2D collision )
	{
		// Any contact with an Enemy-tagged object removes the player object.
		if ( collision.transform.CompareTag ( "Enemy" ))
			Destroy (gameObject);
	}
}
