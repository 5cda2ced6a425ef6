/*
 * Makes a lobster hop sideways at random each time it touches the floor, and removes it when a
 * thrown item hits it. On death it disables its colliders, deactivates itself and awards 100
 * points at its position.
 */
using UnityEngine;

public class Lobster : MonoBehaviour {

	private Rigidbody2D rb;
	private int[] validChoices = new int[] {-2,2};
	void Awake () {
		rb = GetComponent<Rigidbody2D> ();
	}

	void OnCollisionEnter2D(Collision2D col){
			if (col.gameObject.tag == "Floor") {
				// The integer Range excludes its upper bound, so the index is 0 or 1, giving an
				// impulse of -2 or 2.
				int random = validChoices [Random.Range (0, validChoices.Length)];
				rb.AddForce (new Vector2 (random, 0), ForceMode2D.Impulse);
				// Flips the sprite to face the direction of the hop.
				if (random > 0) {
					GetComponent<SpriteRenderer> ().flipX = false;
				} else {
					GetComponent<SpriteRenderer> ().flipX = true;
				}
			}
		if (col.gameObject.tag == "ThrowableItem") {
			GetComponent<Animator> ().SetBool ("Dead", true);
			foreach (Collider2D c in gameObject.GetComponents<Collider2D> ()) {
				c.enabled = false;
			}
			gameObject.SetActive (false);
			ScoreUI.TakePosition (transform.position, 100);
		}
	}
	private	int	GetRandom()
	{
		return validChoices [Random.Range (0, validChoices.Length)];
	}
}
