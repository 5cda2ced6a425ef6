using UnityEngine;
using System.Collections;

public class Trolley : MonoBehaviour
{
    /*
     * A script that describes the actions of a trolley, when a thrown item hits the trolley for
     * example.
     */
    [SerializeField]
    private Transform player; //For turning on the physics

    Rigidbody2D rb;
    AudioSource audiosource;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        audiosource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Constraints are lifted once and never restored, so the trolley stays free after the
        // player leaves.
        if (Vector3.Distance(player.position, transform.position) < 50) {
            rb.constraints = RigidbodyConstraints2D.None;
        }
    }

    void OnCollisionEnter2D(Collision2D other) {
        //Launch the trolley once it hits the ground, then turn the sound off
        if (other.gameObject.tag == "Floor")
        {
            // This runs on every Floor contact, so each landing starts another delayed push.
            StartCoroutine(MoveCar());
            audiosource.Play();
        }

        //Apply upwards force when an object hits the shopping cart
        if (other.gameObject.tag != "Player" && other.gameObject.tag != "Floor" 
            && other.gameObject.tag != "CleanUp")
        {
            Rigidbody2D itemHit = other.gameObject.GetComponent<Rigidbody2D>();
            if (itemHit != null)
            {
                // The upward impulse grows with horizontal speed, so an item moving at -4 gets 20.
                itemHit.AddRelativeForce(Vector3.up * Mathf.Abs(itemHit.velocity.x) * 5, ForceMode2D.Impulse);
            }
        }
    }

    IEnumerator MoveCar()
    {
        yield return new WaitForSeconds(.5f);
        // Scaling by mass fixes the velocity change at 5 units per second whatever the mass.
        rb.AddRelativeForce(Vector3.left * rb.mass * 5, ForceMode2D.Impulse);
        // Mute is never reset, so later Play calls stay silent.
        audiosource.mute = true;
    }
}
