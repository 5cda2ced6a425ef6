using UnityEngine;

//depreciated with the move to stadium quiver health bar.
public class PlayerHealth : MonoBehaviour {

	public static void SetMaxHealth ()
	{
		health = maxHealth;
	}

	public static void SetHealth ( int i )
	{
		health = i;
		if ( health > maxHealth ) 
			maxHealth = health;
	} 

	public static void DeincramentHealth ( int i = 1 )
	{
		health -= i;
	}
	#region Accessors
	public static int GetHealth ()
	{
		return health;
	} 
	public static int GetMaxHealth ()
	{
		return maxHealth;
	}

	void Awake ()
	{
		self = this;
	}

	public static void ResetHealth()
	{
		HealthBarGod.AddHealthToPlayer ( maxHealth - health );
	}

	public static bool CanAddHealth()
	{
		return health < maxHealth;
	}
	#endregion

	//confirms there is only one health manager
	static PlayerHealth self;

	static int health = 10;
	static int maxHealth = 10;

	void OnLevelWasLoaded ()
	{
		//dont go back to default health if its free play or the last level on the big adventure.
		if ( !GameManager.isBossLevel () )
			ResetHealth ();

	}
}
