/*
 * Launches the trash can and its lid at most once and tells the Racoon to fly at the same moment.
 * This happens when the player comes within 40 units in Update, or when a player or throwable item
 * collides with it. Both paths share the racoonIn flag, so whichever fires first disables the
 * other.
 */
using UnityEngine;

public class TrashControl : MonoBehaviour {

    [SerializeField]
    private Transform player;

    [SerializeField]
    private Rigidbody2D Lid;

    [SerializeField]
    private GameObject racoon;

    [SerializeField]
    private Racoon flyman; 
    

    Rigidbody2D rb;
    Animator am;

    /// <summary>
    /// Starts true and is cleared after the first launch, so Fly and TrashFly run at most once per
    /// can.
    /// </summary>
    private bool racoonIn;

    // Use this for initialization
    void Start()
    {
        // Update and TrashFly use rb, so it must be fetched here before the first frame.
        rb = GetComponent<Rigidbody2D>();
        racoonIn = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(player.position, transform.position) < 40 && racoonIn == true)
        {
            flyman.Fly();
            TrashFly();
            racoonIn = false;
        }
    }

    public void TrashFly()
    {
        rb.AddRelativeForce(Vector3.one * 100, ForceMode2D.Impulse);
        rb.AddTorque(10, ForceMode2D.Impulse);
        gameObject.ScaleTo(Vector2.zero, 3, 0);
        Lid.AddRelativeForce(Vector3.one * 2, ForceMode2D.Impulse);
        Lid.AddTorque(10, ForceMode2D.Impulse);
    }

    void OnCollisionEnter2D(Collision2D other) {
        if ((other.gameObject.tag == "ThrowableItem" || other.gameObject.tag == "Player") && racoonIn)
        {
            flyman.Fly();
            TrashFly();
            racoonIn = false;
        }
    }

   
}
