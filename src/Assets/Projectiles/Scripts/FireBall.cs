/*
 * Fireball projectile built on Explode. TriggerAni shows sprite phase 0, then phase 1 after 0.1 s
 * and phase 2 after another 0.1 s. Touching the player shows phase 3, stops the body and
 * deactivates it. Touching a throwable item can deactivate either side, depending on the inherited
 * flags.
 */
using System.Collections;
using UnityEngine;

public class FireBall : Explode
{
	private SpriteRenderer sr;

	[SerializeField]
	private Sprite[] fireBallStates = new Sprite[4];

	private void Awake()
	{
		sr = GetComponent<SpriteRenderer>();
		changePhase(0);
	}

	private void changePhase(int i)
	{
		sr.sprite = fireBallStates[i];
	}

	private IEnumerator WaitAndChangePhase()
	{
		yield return new WaitForSeconds(0.1f);
		changePhase(1);
		yield return new WaitForSeconds(0.1f);
		changePhase(2);
	}

	public void TriggerAni()
	{
		changePhase(0);
		StartCoroutine(WaitAndChangePhase());
	}

	protected override void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			changePhase(3);
			rb.velocity = Vector2.zero;
			rb.angularVelocity = 0f;
			gameObject.SetActive(false);
		}
		if (other.tag == "ThrowableItem" && collidesWithThrowable)
		{
			other.gameObject.SetActive(!destroysOther);
			gameObject.SetActive(!destroysSelf);
		}
	}
}
