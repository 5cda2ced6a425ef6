/*
 * Runs a boss fight: Awake pools twelve thrown weapons and ten of each add type, and startBoss
 * launches two coroutines, throwLoop and RageCountDown. throwLoop aims through calculateThrow,
 * which stores targetVec and triggers the Throw animation; throwStuff then launches a pooled item
 * along that stored vector. Player hits in OnTriggerEnter2D cost health and raise rage.
 * RageCountDown drains rage and, at 10, turns it into a timed enrage during which hits bounce off.
 * Subclasses hook in through throwStuff, checkHealthAndPowerUp, setLevelBeaten and Enrage, and
 * share the throwing, enraged, invicable and multiThrow flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossController : MonoBehaviour {
	[SerializeField]
	protected int health;
	protected int maxHealth;
	[SerializeField]
	protected int throwRateMin = 2;
	[SerializeField]
	protected int throwRateMax = 4;
	protected float rage;
	protected bool throwing;
	protected bool isDead;
	protected bool multiThrow;
	protected bool enraged;
	protected bool invicable;
	protected	bool spammingThrow;
	/// <summary>
	/// Reads and writes the Animator's Speed float; subclasses scale their throw force by its cube.
	/// </summary>
	protected	float throwspeed {
		get {
			return m_Anim.GetFloat ("Speed");
		}
		set {
			m_Anim.SetFloat ("Speed", value);
		}
	}
	[SerializeField]
	private int	addsHealth = 1;
	protected	float valuex = 40f;
	protected	float valuey = 40f;
	[SerializeField]
	private	GameObject[] weaponPrefabs = new GameObject[1];
	private	GameObject[] weapons = new GameObject[12];
	[SerializeField]
	private	GameObject[] adds = new GameObject[1];
	private GameObject[, ] addsPool = new GameObject[1, 1];
	protected	GameObject player;
	[SerializeField]
	protected	Transform poolManager;
	protected	Vector3 targetVec;
	protected Animator	m_Anim;
	protected SpriteRenderer sr;
	protected HealthBarController healthBar;
	protected MelveriaBoss s_Player;
	protected	Color white = new Color (1f, 1f, 1f, 1f);
	protected	Color red = new Color (1f, 0, 0, 1f);
	[SerializeField]
	protected	Color normal = new Color (1f, 1f, 1f, 1f);
	[SerializeField]
	protected	Color redMad = new Color (0.91f, 0.24f, 0.24f, 1f);
	protected	IEnumerator colourFade;

	[SerializeField]
	private WinScreen s_winScreen;

	public void	Awake ()
	{
		healthBar = GameObject.FindGameObjectWithTag ("HealthBarBoss").GetComponent<HealthBarController>();
		player = GameObject.FindGameObjectWithTag ("Player");
		s_Player = player.GetComponent<MelveriaBoss> ();
		m_Anim = GetComponent<Animator> ();
		sr = GetComponent<SpriteRenderer> ();
		// The serialized health becomes the reference for the health bar ratio and for the stage
		// checks in subclasses.
		maxHealth = health;
		// Prefabs are cycled by index, so with 3 prefabs the twelve slots get prefabs 0, 1, 2, 0,
		// 1, 2 and so on, all inactive under poolManager.
		for (int i = 0; i < weapons.Length; i++) {
			weapons [i] = Instantiate (weaponPrefabs [i % weaponPrefabs.Length], new Vector3 (0, 0, 0), Quaternion.identity, poolManager);
			weapons [i].SetActive (false);
		}
		// The adds pool is only built when a first add prefab is set; it holds ten inactive copies
		// per type, parked at x 45.
		if (adds [0] != null) {
			addsPool = new GameObject[10, adds.Length];
			for (int i = 0; i < adds.Length; i++) {
				for (int j = 0; j < 10; j++) {
					addsPool [j, i] = Instantiate (adds [i], new Vector3 (45, 0, 0), Quaternion.identity, poolManager);
					addsPool [j, i].SetActive (false);
				}
			}
		}
	}
	public	void startBoss ()
	{
		StartCoroutine (throwLoop ());
		StartCoroutine (RageCountDown ());

	}
	public void triggerNextLevel()
	{
		StartCoroutine (nextLevel ());
	}
	IEnumerator nextLevel ()
	{
		yield return new WaitForSeconds (1f);
		HealthBarGod.deactivate ();
		s_winScreen.levelWon ();
	}
	/// <summary>
	/// Scans from a random start and wraps, so with start 10 it checks 10, 11, 0, 1 and so on;
	/// returns null when all twelve are active.
	/// </summary>
	protected	GameObject	getInactiveItemInPool()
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
	public virtual void OnTriggerEnter2D (Collider2D other)
	{
		// Each hit adds 1 rage and costs 1 health; at health below 1 the boss plays Die, stops
		// colliding and calls setLevelBeaten.
		if (other.tag == "ThrowableItem") {
				if (!invicable) {
					rage++;
					HealthBarGod.ModifyFireToEnemy (rage);
					health--;
					AudioRecycler.playSound (56, 1f);
				Score.IncramentMultiplyer ();
					healthBar.decreaseHealth (health, maxHealth);
					if (health < 1) {
						m_Anim.SetBool ("Die", true);
						isDead = true;
						GetComponent<BoxCollider2D> ().enabled = false;
					setLevelBeaten ();
				} else {
					// Hit is not triggered while waitThrowing holds throwing, leaving the Throw
					// animation to play.
					if (!throwing) {
						m_Anim.SetTrigger ("Hit");
					}
					checkHealthAndPowerUp ();
				}
			} else {
					// While invicable the item is bounced: its velocity is reversed and applied as
					// a force 100 times larger, so velocity (8, -2) becomes a force of (-800,
					// 200).
					Rigidbody2D rb = other.GetComponent<Rigidbody2D> ();
					Vector2 reverseVelocity = -rb.velocity;
					rb.velocity = new Vector2 (0, 0);
					rb.AddForce (reverseVelocity * 100);
					AudioRecycler.playSound (38, 1f);
				}
		}
	}
	protected	virtual	IEnumerator throwLoop ()
	{
		while (!isDead) {
			// No throw is started while the player is dead or while spamThrow is issuing throws.
			if (!s_Player.isDead && !spammingThrow) {
				calculateThrow ();
			}
			// The integer overload of Random.Range excludes its maximum, so with 2 and 4 the wait
			// is 2 or 3 seconds.
			yield return new WaitForSeconds (Random.Range (throwRateMin, throwRateMax));
		}
	}
	protected	void	calculateThrow()
	{
		// throwStuff later reads this stored vector rather than the player's position at launch.
		targetVec = (player.transform.position - transform.position);
		StartCoroutine (waitAndThrow ());
	}
	private	IEnumerator waitAndThrow()
	{
		yield return new WaitForSeconds (0.02f);
		// A throw already in progress swallows this request.
		if (!throwing) {
			m_Anim.SetTrigger ("Throw");
			StartCoroutine (waitThrowing ());
		}
	}
	/// <summary>
	/// Holds throwing true for half a second, which blocks further Throw triggers and Hit
	/// animations.
	/// </summary>
	protected	IEnumerator waitThrowing ()
	{
		throwing = true;
		yield return new WaitForSeconds (.5f);
		throwing = false;
	}
	public	virtual	void	throwStuff ()
	{
		GameObject item = getInactiveItemInPool ();
		Vector3 targetVec_cpy = targetVec;
		// The item starts 2 units above the boss with the boss's horizontal velocity, then gets a
		// force scaled by mass: x by valuex, y by a random 30 to 69. An offset of (-10, 2) with
		// mass 1 gives (-400, 60 to 138).
		item.transform.position = transform.position + new Vector3 (0, 2, 0);
		Rigidbody2D rb = item.GetComponent <Rigidbody2D> ();
		item.SetActive (true);
		rb.transform.rotation = Quaternion.identity;
		rb.velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
		rb.AddRelativeForce (new Vector2(targetVec_cpy.x * valuex * rb.mass, targetVec_cpy.y * Random.Range(30, 70) * rb.mass));
		rb.AddTorque (targetVec_cpy.x * 5);
	}
	protected	virtual	void setLevelBeaten()
	{
	}
	protected	virtual	void	checkHealthAndPowerUp()
	{
	}
	protected	void	spawnAdds(int amount, int type = 0, int direct = 0)
	{
		StartCoroutine(spawnAddsLoop(amount, type, direct));
	}
	/// <summary>
	/// After half a second, releases one add per second; if no add is free that slot is skipped,
	/// but its second is still waited out. Direction 0 sends a speed 10 add from x 40, any other
	/// value a reversed speed 15 add from x -80.
	/// </summary>
	private	IEnumerator spawnAddsLoop(int amount, int type, int direct)
	{
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < amount; i++) {
			GameObject selectedAdd = GetInactiveAdd ();
			BasicEnemy selectedEnemy = null;
			if (selectedAdd != null) {
				selectedEnemy = selectedAdd.GetComponent<BasicEnemy> ();
				selectedEnemy.Reset ();
				selectedEnemy.setHealth (addsHealth);
				if (direct == 0) {
					selectedEnemy.speed = 10;
					selectedEnemy.ReverseEnemy (false);
					selectedAdd.transform.position = new Vector3 (40, 0, 0);
				} else {
					selectedEnemy.speed = 15;
					selectedEnemy.ReverseEnemy (true);
					selectedAdd.transform.position = new Vector3 (-80, 0, 0);
				}
				selectedAdd.SetActive (true);

			}
			yield return new WaitForSeconds (1);
		}
	}
	protected	virtual	void	determineAdds()
	{
		// Range 1 to 5 gives one add with chance 2/5, two with 2/5 and three with 1/5.
		int randomChoose = Random.Range (1, 6);
		switch (randomChoose) {
		case 1:
			spawnAdds (1, 0, 0);
			break;
		case 2:
			spawnAdds (2, 0, 0);
			break;
		case 3:
			spawnAdds (3, 0, 0);
			break;
		case 4:
			spawnAdds (2, 0, 0);
			break;
		case 5:
			spawnAdds (1, 0, 0);
			break;
		default:
			spawnAdds (5, 0, 0);
			break;
		}
	}
	private	GameObject GetInactiveAdd(int type = 0)
	{
		// Takes the first free slot in order, not a random one; null if all ten are active.
		for (int i = 0; i < 10; i++) {
			if (addsPool [i, type] != null && !addsPool [i, type].activeSelf) {
				return addsPool [i, type];
			}
		}
		return null;
	}
	private	IEnumerator RageCountDown()
	{
		// Loops until health reaches 0. When not enraged it ticks every 0.1 seconds, draining rage
		// by 0.1 (1 per second) until rage reaches 10; when enraged it waits 5 seconds and then
		// ends the rage.
		while (health > 0) {
			if (!enraged) {
				yield return new WaitForSeconds (.1f);
				if (rage >= 10) {
					Enrage (true);
					AudioRecycler.playSound (17, 1f);
				} else if (rage > 0) {
					rage -= 0.1f;
					HealthBarGod.ModifyFireToEnemy (rage);
				}
			} else {
				yield return new WaitForSeconds (5);
				Enrage (false);
			}
		}
	}
	/// <summary>
	/// Base enrage makes the boss invicable and red; ending it clears rage and restores white.
	/// </summary>
	protected	virtual	void Enrage(bool val)
	{
		enraged = val;
		if (!val) {
			rage = 0;
			HealthBarGod.ModifyFireToEnemy (rage);
			invicable = false;
			sr.color = white;
		} else {
			invicable = true;
			sr.color = red;
		}
	}
	public	void	changeColor()
	{
		// Skipped while enraged, since the flash ends by setting white and would clear the red
		// tint.
		if (!enraged) {
			StartCoroutine (changeColorOnHit ());
		}
	}
	private	IEnumerator	changeColorOnHit()
	{
		sr.color = red;
		yield return new WaitForSeconds (0.10f);
		sr.color = white;
	}
	/// <summary>
	/// Throws every 1.5 seconds for as long as enraged; spammingThrow keeps throwLoop from adding
	/// throws meanwhile.
	/// </summary>
	protected	IEnumerator	spamThrow()
	{
		spammingThrow = true;
		while (enraged) {
			calculateThrow ();
			yield return new WaitForSeconds (1.5f);
		}
		spammingThrow = false;
	}
	/// <summary>
	/// c equal to 1 fades to the normal colour and sets invicable; any other value fades to redMad
	/// and clears it. A running fade is stopped first so only one fade runs; while enraged the
	/// colour is left alone.
	/// </summary>
	public	virtual	void	Immunity(int c)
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
		invicable = b;
	}
	/// <summary>
	/// Steps each channel by 0.05 every 0.01 seconds, first raising channels below the target, then
	/// lowering those above, so each ends at most one step below the target. From red toward
	/// redMad, g and b climb to about 0.25, then r, g and b drop to end near (0.90, 0.20, 0.20, 1).
	/// </summary>
	protected	IEnumerator	changeColour(Color color)
	{
		while (sr.color.r < color.r || sr.color.g < color.g || sr.color.b < color.b || sr.color.a < color.a) {
			if (sr.color.r < color.r)
				sr.color += new Color (.05f, 0, 0, 0);
			if (sr.color.g < color.g)
				sr.color += new Color (0, 0.05f, 0, 0);
			if (sr.color.b < color.b)
				sr.color += new Color (0, 0, .05f, 0);
			if (sr.color.a < color.a)
				sr.color += new Color (0, 0, 0, .05f);
			yield return new WaitForSeconds (0.01f);
		}
		while (sr.color.r > color.r || sr.color.g > color.g || sr.color.b > color.b || sr.color.a > color.a) {
			if (sr.color.r > color.r)
				sr.color -= new Color (.05f, 0, 0, 0);
			if (sr.color.g > color.g)
				sr.color -= new Color (0, 0.05f, 0, 0);
			if (sr.color.b > color.b)
				sr.color -= new Color (0, 0, .05f, 0);
			if (sr.color.a > color.a)
				sr.color -= new Color (0, 0, 0, .05f);
			yield return new WaitForSeconds (0.01f);
		}
	}
}
