/*
 * Bounces thrown items off the boss's body by reversing their velocity as a force scaled by 100,
 * with a sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LepageBossBodyCollision : MonoBehaviour {
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.transform.tag == "ThrowableItem") {
			Rigidbody2D rb = other.GetComponent<Rigidbody2D> ();
			Vector2 reverseVelocity = -rb.velocity;
			// Velocity is cleared first so the added force alone sets the rebound direction.
			rb.velocity = new Vector2 (0, 0);
			rb.AddForce (reverseVelocity * 100);
			AudioRecycler.playSound (38, 1f);
		}
	}
}
