/*
 * Deactivates the object once its sprite is seen by no camera, and zeroes its linear and angular
 * velocity so that a reused object starts at rest.
 */
using UnityEngine;

public class DestroyOffscreen : MonoBehaviour
{
	protected SpriteRenderer rend;

	protected Rigidbody2D rb;

	public void Start()
	{
		rend = GetComponent<SpriteRenderer>();
		rb = GetComponent<Rigidbody2D>();
	}

	public virtual void Update()
	{
		if (!rend.isVisible)
		{
			gameObject.SetActive(false);
			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0f;
		}
	}
}
