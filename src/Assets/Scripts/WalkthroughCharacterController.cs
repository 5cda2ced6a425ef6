/*
 * Loops forever, firing one of seven Animator triggers at random every 5 to 9 real-time seconds
 * while canTrigger is true.
 */
using System.Collections;
using UnityEngine;

public class WalkthroughCharacterController : MonoBehaviour
{
	private Animator m_anim;

	[HideInInspector]
	public bool canTrigger = true;

	private void Start()
	{
		m_anim = GetComponent<Animator>();
		StartCoroutine(timer());
	}

	private IEnumerator timer()
	{
		while (true)
		{
			// Integer Random.Range excludes the upper bound, so the wait is a whole 5–9 seconds,
			// and a realtime wait ignores timeScale.
			yield return new WaitForSecondsRealtime(Random.Range(5, 10));
			// A skipped round still waits a full interval, so setting canTrigger back to true
			// takes effect only at the next roll.
			if (!canTrigger)
			{
				continue;
			}
			switch (Random.Range(0, 7))
			{
			case 0:
				m_anim.SetTrigger("TedMarsh");
				break;
			case 1:
				m_anim.SetTrigger("Racoon");
				break;
			case 2:
				m_anim.SetTrigger("HomelessGuy");
				break;
			case 3:
				m_anim.SetTrigger("ATVGuy");
				break;
			case 4:
				m_anim.SetTrigger("Skater");
				break;
			case 5:
				m_anim.SetTrigger("Seagull");
				break;
			case 6:
				m_anim.SetTrigger("Moose");
				break;
			}
		}
	}
}
