/*
 * Makes a boss whose damage is counted in takeDamage, while Immunity switches damage on its child
 * LepageBossCollision parts. Health 35 sets the Grow animation and 25 turns on triple fireball
 * throws. Rage doubles with each hit. Enraging adds triple throws, a throw every 1.5 seconds and
 * five adds, and makes the boss invicable until the rage ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LepageBossController : BossController {

	private	int[] healthStages = new int[]{35, 25}; //health values at which the boss powers up
	private	bool GrownUp{
		get
		{
			return m_Anim.GetBool ("Grow");
		}
		set
		{
			m_Anim.SetBool ("Grow", value);
		}
	}
	LepageBossCollision[] lbcs = new LepageBossCollision[2];
	/// <summary>
	/// Gathers the child collision parts before the shared setup in base.Awake.
	/// </summary>
	void Awake ()
	{
		lbcs = GetComponentsInChildren<LepageBossCollision> ();
		base.Awake ();
	}
	public	override	void	Immunity(int c)
	{
		bool b = c == 1;
		if (!enraged) {
			if (colourFade != null)
				StopCoroutine (colourFade);
			if (b) {
				StartCoroutine (colourFade = changeColour (normal));
			} else {
				StartCoroutine (colourFade = changeColour (redMad));
			}
		}
		// Instead of setting invicable, passes the flag to each child part's EnableDamage.
		for (int i = 0; i < lbcs.Length; i++) {
			lbcs [i].EnableDamage(b);
		}
	}
	public	void	takeDamage()
	{
		health--;
		// Rage grows 0, 1, 2, 4, 8, 16, so five quick hits pass the enrage threshold of 10.
		if (rage < 1) {
			rage += 1;
		} else {
			rage *= 2;
		}
		HealthBarGod.ModifyFireToEnemy (rage);
		AudioRecycler.playSound (56, 1f);
		Score.IncramentMultiplyer ();
		healthBar.decreaseHealth (health, maxHealth);
		if (health < 1) {
			m_Anim.SetBool ("Die", true);
			isDead = true;
		} 
		else {
			if (!throwing) {
				m_Anim.SetTrigger ("Hit");
			}
			checkHealthAndPowerUp ();
		}
	}
	public override	void	throwStuff ()
	{
		// Range 1 to 9 makes this a one-in-nine chance of a single add from the left.
		if (Random.Range (1, 10) == 3) {
			spawnAdds (1, 0, 1);
		}
		if (! multiThrow) {
			GameObject item = getInactiveItemInPool ();
			Vector3 targetVec_cpy = targetVec;
			// Fireballs spawn 10 units left of the boss, with no rotation reset or torque.
			item.transform.position = transform.position + new Vector3 (-10, 0, 0);
			Rigidbody2D rb = item.GetComponent <Rigidbody2D> ();
			FireBall fb = item.GetComponent<FireBall> ();
			item.SetActive (true);
			fb.TriggerAni ();
			rb.velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
			rb.AddRelativeForce (new Vector2 (targetVec_cpy.x * (valuex + throwspeed * throwspeed * throwspeed) * rb.mass, targetVec_cpy.y * Random.Range (30, 70) * rb.mass));
		} else {
			for (int i = 0; i < 3; i++) {
				GameObject item = getInactiveItemInPool ();
				Vector3 targetVec_cpy = targetVec - new Vector3(0, i * -5, 0);
				item.transform.position = transform.position + new Vector3 (-10, 0, 0);
				Rigidbody2D rb = item.GetComponent <Rigidbody2D> ();
				FireBall fb = item.GetComponent<FireBall> ();
				item.SetActive (true);
				fb.TriggerAni ();
				rb.velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
				rb.AddRelativeForce (new Vector2 (targetVec_cpy.x * (valuex + throwspeed * throwspeed * throwspeed) * rb.mass, targetVec_cpy.y * Random.Range (30, 70) * rb.mass));
			}
		}
	}
	protected	override void	checkHealthAndPowerUp ()
	{
		// Both expressions reduce to health: 35 sets Grow and 25 sets multiThrow.
		if (maxHealth - (maxHealth - health) == healthStages [0]) {
			GrownUp = true;
		} else if (maxHealth - (maxHealth - health) == healthStages [1]) {
			multiThrow = true;
		}
	}
	protected	override	void Enrage(bool val)
	{
		enraged = val;
		if (!val) {
			rage = 0;
			HealthBarGod.ModifyFireToEnemy (rage);
			sr.color = white;
			invicable = false;
			// Triple throw is dropped only if health is still above the second stage, so once
			// health reaches 25 it stays on.
			if (maxHealth - (maxHealth - health) > healthStages [1]) {
				multiThrow = false;
			}
		} else {
			sr.color = red;
			multiThrow = true;
			StartCoroutine (spamThrow ());
			spawnAdds (5, 0, 0);
			invicable = true;
		}
	}
	public void	BeatTheGame()
	{
		GameManager.SetBeatGame ();
	}
}
