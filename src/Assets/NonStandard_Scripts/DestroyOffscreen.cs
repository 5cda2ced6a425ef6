using UnityEngine;

public class DestroyOffscreen : MonoBehaviour
{
	protected SpriteRenderer rend;

	protected Rigidbody2D rb;

	public void Start()
	{
		rend = this.GetComponent<SpriteRenderer>();
		rb = this.GetComponent<Rigidbody2D>();
	}

	public virtual void Update()
	{
		if (!rend.isVisible)
		{
			base.gameObject.SetActive(false);
			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0f;
		}
	}
}
