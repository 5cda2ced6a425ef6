using UnityEngine;

public class Seagull : MonoBehaviour {

	[SerializeField]
	private float speed;

	private Transform player;					//to determine distance
	private Animator m_Anim;					

	bool dead
	{
		get
		{
			return m_Anim.GetBool ( "Dead" );
		}
		set
		{
			m_Anim.SetBool ( "Dead", value );
		}
	}

	bool dive
	{
		get
		{
			return m_Anim.GetBool ( "Dive" );
		}
		set
		{
			m_Anim.SetBool("Dive",value);
		}
	}

	void Awake ()
	{
		m_Anim = GetComponent<Animator>();
		dead = false;
		dive = false;

	}

	void Start () 
	{
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

	void Update ()
	{
		//move towards player if seagull is within a certain distance.
		if ( (transform.position.x - player.transform.position.x) < 100 )
		{
			if ( !dead )
			{						
				transform.Translate(Vector3.left * Time.deltaTime * speed);
			}
		}
	}


    void OnTriggerEnter2D( Collider2D other )
    {

		//apperantly the pinecones are forcefully toggling the player on for some dank reason.
		if ( other.gameObject.tag == "ThrowableItem" || other.gameObject.tag == "Player" )
		{
			//play the birdie
			dead = true;
			AudioRecycler.playSound ( 4, 1f );
			//make it so that the seagull is affected by gravity and will take the plummet to the earth like all
			//those dank 'no fly zone' youtube videos.
			GetComponent<Rigidbody2D>().isKinematic = false;
			//turn off its collider so its not distracting
			GetComponent<BoxCollider2D>().enabled = false;
		}
    }
}
