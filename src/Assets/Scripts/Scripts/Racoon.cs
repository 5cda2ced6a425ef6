using UnityEngine;
using System.Collections;

public class Racoon : MonoBehaviour {
	
	Transform player;

	//vestigal trash pand
	[SerializeField]
	Sprite runRacoon;
	[SerializeField]
	Collider2D col;
	[SerializeField]
	Rigidbody2D rb;
	[SerializeField]
	SpriteRenderer sr;
	[SerializeField]
	Animator anim;
	
	bool inTrash;		//somehow the most important bool in the program
	
	bool dead{ get{ return anim.GetBool ( "Dead" ); } set{ anim.SetBool ( "Dead", value ); } }
	bool bop{ get{ return anim.GetBool ( "bop" ); } set{ anim.SetBool ( "bop", value ); } } 



	const int TOPSPEED = 20;			//the fastest we want the raccoon to be able to go
	int speed = 10;						//counter for trash pand speed
	
	void Awake ()
	{

		inTrash = true;
	}
	
	// Use this for initialization
	void Start () {
		rb.isKinematic = true;
		player = GameObject.FindGameObjectWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update () 
	{
		//dont move if still in trashcan and if not dead (theres a death animation for injured raccoons)
		if ( transform.parent == null && !dead && !inTrash )
		{
			MoveToPlayer();
		}

		//if the player is within distance of an unopened trashcan with trash pand inside, then player is trigger, and you can see the log and bushes where
		//the cans are in inspector and when player is within range
		if ( Vector3.Distance ( player.position, transform.position ) < 50f && inTrash )
		{
			if ( player.position.y < transform.position.y + 20.0f )
			{
				if ( player.position.y > transform.position.y - 20.0f )
				{
					Fly ();
				}
			}
		}

		//when object is far fromthe player and is not hidden in a can, free it. This is probably unnessisary
		if ( ( player.position - transform.position ).x > 15 )
		{
			Destroy (gameObject);
		}
	}
	
	void OnCollisionEnter2D ( Collision2D other )
	{

        if (other.gameObject.tag == "Floor")
		{
			anim.SetTrigger ( "Attack" );
			rb.AddRelativeForce(Vector2.up * 30f, ForceMode2D.Impulse);
			speed = TOPSPEED;
		}
		
	}
	
	void OnTriggerEnter2D ( Collider2D other )
	{

	
		//if a pinecone is thrown at the raccoon or the player touches the raccoon then the raccoon should go splat.
		if ( other.gameObject.tag == "Player" )
		{
			Kill ();
		}
		
		if ( other.gameObject.tag == "ThrowableItem" && transform.parent == null )
		{
			Kill ();
		}
	}

	public void Fly ()
	{
		if ( transform.parent != null )
		{
			//check to make sure we are still in the trash can, depreciated
			AudioRecycler.playSound ( 43, 1f );
			transform.parent = null;

			rb.isKinematic = false;
			rb.AddRelativeForce ( Vector2.up * Random.Range ( 100, 200 ), ForceMode2D.Impulse );

			//grow bigger as you get free since you are already a lovely grey male with love trolls in it.
			StartCoroutine (GROW());
		}
	}



	IEnumerator GROW()
	{
		inTrash = false;
		yield return new WaitForSeconds(.2f);
		
		gameObject.ScaleBy(Vector2.one * 1.5f, 0.5f, 0f, EaseType.easeInOutElastic);
		yield return new WaitForSeconds(.05f);
		anim.SetTrigger("Fly");
	}
	
	public void Kill ()
	{
		
		AudioRecycler.playSound ( 4, 1f );
		
		//scale it back down because we need the collider back to base.
		transform.localScale = Vector2.one;

		//animation for death plays and everything is turned off.
		dead = true;

		Collider2D[] allColders = gameObject.GetComponents<Collider2D>();
		//turn off colliders
		foreach ( Collider2D col in allColders)
			col.enabled = false;
		
		//turn off layers
		gameObject.layer = LayerMask.NameToLayer("Invincible");
		
		//put score out
		ScoreUI.TakePosition (transform.position,100);
	}
	
	void MoveToPlayer()
	{
		//this is the chasing sequence
		transform.position += Vector3.left * Time.deltaTime * speed;
	}
}
