/*
 * Runs a standalone boss that crouches once the player is within 50 units and then throws pooled
 * pills at them. The self-restarting coroutine throwPill drives the crouch and the Throw
 * animation, and throwShit launches a pill aimed at the player's current position. Each player hit
 * removes 5 health; at the default 50 health the tenth hit kills the boss and, after a second,
 * shows the win screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class JimmyBoss : MonoBehaviour {
	public	GameObject	 player;
	[SerializeField]
	private 	HealthBarController healthBar;
	[SerializeField]
	private 	float		health = 50;
	private 	float 		maxHealth;
	private	float		valuex = 40;
	private 	Animator 	m_Anim;
	public	GameObject[]	pillsPrefab = new GameObject[4];
	private	GameObject[] 	weapons = new GameObject[8];
	private	AudioSource		m_Audio;
	private	bool			isDead = false;
	private	MelveriaBoss		s_Player;
	[SerializeField]
	private	WinScreen		S_winScreen;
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
	void Awake ()
	{
		// The coroutine's first step is a wait, so the fields below are set before it reads them.
		StartCoroutine (throwPill ());
		m_Anim = GetComponent<Animator> ();
		m_Anim.SetBool ("DoneWalking", true);
		s_Player = player.GetComponent<MelveriaBoss> ();
		m_Audio = GetComponent<AudioSource> ();
		maxHealth = health;
		for (int i = 0; i < weapons.Length; i++) {
			// Eight pills cycle through four prefabs, so pillsPrefab needs at least four entries.
			weapons [i] = Instantiate (pillsPrefab [i%4], new Vector3 (0, 0, 0), Quaternion.identity);
			weapons [i].SetActive (false);
		}
	}
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "ThrowableItem") {
			m_Audio.Play ();
			Score.IncramentMultiplyer ();
			Debug.Log (healthBar);
			// Health below 6 means this hit would take it to 0 or less: 50 drops by 5 over nine
			// hits to 5, and the tenth hit kills.
			if (health < 6) {
				m_Anim.SetBool ("Die", true);
				healthBar.decreaseHealth (0, maxHealth);
				isDead = true;
				GetComponent<BoxCollider2D> ().enabled = false;
				StartCoroutine (nextLevel ());
			} else {
				health -=5;
				healthBar.decreaseHealth (health, maxHealth);
				m_Anim.SetTrigger ("Hit");
			}
		}
	}
	/// <summary>
	/// Every half second: once crouching, it waits a random 0.5 to 1.5 seconds and triggers Throw;
	/// otherwise it crouches when the player is close. It then starts a fresh copy of itself while
	/// both sides live.
	/// </summary>
	IEnumerator	throwPill ()
	{
		yield return new WaitForSeconds (.5f);
		if (crouching) {
			yield return new WaitForSeconds (Random.Range (.5F, 1.5F));
			m_Anim.SetTrigger ("Throw");
		} else if (Vector3.Distance (player.transform.position, transform.position) < 50) {
			crouching = true;
		}
		if (!isDead && !s_Player.isDead) {
			StartCoroutine (throwPill ());
		}
	}
	IEnumerator nextLevel()
	{
		yield return new WaitForSeconds (1);
		HealthBarGod.deactivate ();
		S_winScreen.levelWon ();
	}
	public void throwShit()
	{
		GameObject item = getInactiveItemInPool ();
		// Aims at where the player is now rather than at a stored target.
		Vector3 target = player.transform.position - transform.position;
		item.transform.position = transform.position + new Vector3 (0, 2, 0);
		Rigidbody2D rb = item.GetComponent <Rigidbody2D> ();
		item.SetActive (true);
		rb.transform.rotation = Quaternion.identity;
		rb.velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
		rb.AddRelativeForce (new Vector2 (target.x * valuex * rb.mass, target.y * Random.Range (30, 70) * rb.mass));
		rb.AddTorque (target.x * 5);
	}
	private GameObject	getInactiveItemInPool()
	{
		int first = Random.Range (0, weapons.Length);
		for (int i = 0; i < weapons.Length; i++) {
			int randomChoose = (first + i) % weapons.Length;
			if (!weapons [randomChoose].activeSelf) {
				return weapons [randomChoose];
			}
		}
		return null;
	}
}
