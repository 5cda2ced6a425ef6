/*
 * Makes the boss throw only while crouched. A coroutine checks every half second and crouches once
 * the player is within 50 units; after that it throws following a random delay. Beating the boss
 * stores an unlocked-levels value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JimmyBossController : BossController {
	private	bool		crouching{
		get
		{
			return m_Anim.GetBool ("Crouching");
		}
		set
		{
			m_Anim.SetBool ("Crouching", value);
		}
	}
	protected override	IEnumerator	throwLoop ()
	{
		while (!isDead) {
			if (!s_Player.isDead && !spammingThrow) {
				if (crouching) {
					// The random 0.5 to 1.5 s wait plus the 0.5 s wait below puts throws 1 to 2 s
					// apart.
					yield return new WaitForSeconds (Random.Range (.5F, 1.5F));
					calculateThrow ();
				} else if (Vector3.Distance (player.transform.position, transform.position) < 50) {
					crouching = true;
				}
			}
			yield return new WaitForSeconds (.5f);
		}
	}
	protected	override void	setLevelBeaten()
	{
		// Writes a fixed 1 rather than adding to the stored value.
		PlayerPrefs.SetInt("LEVELS_UNLOCKED", 1);
	}
}
