/*
 * Makes a boss whose throws sometimes spawn adds, and which throws three items aimed at rising
 * heights once health reaches 15. Enraging spawns five adds instead of making the boss invicable,
 * and defeat unlocks level 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class HipsterBossController : BossController {

	private	int[] healthStages = new int[]{15}; //health at which the boss powers up

	public override	void	throwStuff ()
	{
		// One in four throws also rolls for adds.
		if (Random.Range (1, 5) == 4) {
			determineAdds ();
		}
		if (! multiThrow) {
			GameObject item = getInactiveItemInPool ();
			Vector3 targetVec_cpy = targetVec;
			item.transform.position = transform.position + new Vector3 (0, 2, 0);
			Rigidbody2D rb = item.GetComponent <Rigidbody2D> ();
			item.SetActive (true);
			rb.transform.rotation = Quaternion.identity;
			rb.velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
			// Horizontal force adds the cube of the animation Speed to valuex, so Speed 2 gives 40
			// + 8 = 48 per unit of offset.
			rb.AddRelativeForce (new Vector2 (targetVec_cpy.x * (valuex + throwspeed * throwspeed * throwspeed) * rb.mass, targetVec_cpy.y * Random.Range (30, 70) * rb.mass));
			rb.AddTorque (targetVec_cpy.x * 10);
		} else {
			for (int i = 0; i < 3; i++) {
				GameObject item = getInactiveItemInPool ();
				// Subtracting i * -5 raises the aim by 0, 5 and 10 units for the three items.
				Vector3 targetVec_cpy = targetVec - new Vector3(0, i * -5, 0);
				item.transform.position = transform.position + new Vector3 (0, 2, 0);
				Rigidbody2D rb = item.GetComponent <Rigidbody2D> ();
				item.SetActive (true);
				rb.transform.rotation = Quaternion.identity;
				rb.velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
				rb.AddRelativeForce (new Vector2 (targetVec_cpy.x * (valuex + throwspeed * throwspeed * throwspeed) * rb.mass, targetVec_cpy.y * Random.Range (30, 70) * rb.mass));
				rb.AddTorque (targetVec_cpy.x * 10);
			}
		}
	}
	protected	override void	checkHealthAndPowerUp ()
	{
		// The expression reduces to health, so this fires when health is exactly 15.
		if (maxHealth - (maxHealth - health) == healthStages [0]) {
			multiThrow = true;
		}
	}
	protected	override	void	setLevelBeaten()
	{
		PlayerPrefs.SetInt("LEVELS_UNLOCKED", 2);
	}
	/// <summary>
	/// Leaves invicable untouched, so hits still land while enraged.
	/// </summary>
	protected	override	void Enrage(bool val)
	{
		enraged = val;
		if (!val) {
			rage = 0;
			HealthBarGod.ModifyFireToEnemy (rage);
			sr.color = white;
		} else {
			spawnAdds (5, 0, 0);
			sr.color = red;
		}
	}
}
