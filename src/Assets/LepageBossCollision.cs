/*
 * Handles thrown items hitting the boss's damage collider. While damage is enabled, each hit calls
 * the parent controller's takeDamage; otherwise the item bounces back the same way as off the
 * body.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LepageBossCollision : MonoBehaviour {
	private	LepageBossController lbc;
	private	PolygonCollider2D	pc2d;
	/// <summary>
	/// Starts true, so hits count until EnableDamage(false) is called.
	/// </summary>
	private	bool		canTakeDamage = true;
	void Awake()
	{
		// Searches this object and then its parents.
		lbc = GetComponentInParent<LepageBossController> ();
		pc2d = GetComponent<PolygonCollider2D> ();
	}
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "ThrowableItem") {
			if (canTakeDamage) {
				lbc.takeDamage ();
			} else {
				Rigidbody2D rb = other.GetComponent<Rigidbody2D> ();
				Vector2 reverseVelocity = -rb.velocity;
				rb.velocity = new Vector2 (0, 0);
				rb.AddForce (reverseVelocity * 100);
				AudioRecycler.playSound (38, 1f);
			}
		}
	}
	public void	EnableDamage(bool value)
	{
		canTakeDamage = value;
	}
}
