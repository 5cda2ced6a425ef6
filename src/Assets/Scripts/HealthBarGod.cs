/*
 * Static front for the health bars: the first instance stores itself in self and finds the player
 * bar, and the boss bar on boss levels, by tag. Static methods forward health and fire values to
 * those bars through self. Activation toggles the Active bool on the Animator of the player bar's
 * parent, and static fire flags record whether each side is at its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarGod : MonoBehaviour {

    private static HealthBarGod self = null;

    private Animator hB_Anim;
    private HealthBarController healthBarPlayer;
    private HealthBarController healthBarBoss;
    private static bool healthBarsActivated;

    private static bool isPlayerOnFire = false;
    private static bool isEnemyOnFire = false;

    private const int MAXPLAYERFIRE = 20;
    private const int MAXENEMYFIRE = 10;

	void Awake () {
        // Only the first instance is kept in self; later instances still look up bars, but the
        // static methods never reach them.
        if(self == null) {
            self = this;
        }
       
        healthBarPlayer = GameObject.FindGameObjectWithTag("HealthBarPlayer").GetComponent<HealthBarController>();
        hB_Anim = healthBarPlayer.GetComponentInParent<Animator>();
        if(GameManager.isBossLevel()) {
            healthBarBoss = GameObject.FindGameObjectWithTag("HealthBarBoss").GetComponent<HealthBarController>();
        }
    }
	
    bool isActive {
        get { return hB_Anim.GetBool("Active"); }
        set { hB_Anim.SetBool("Active",value); }
    }
	
	public static void activate() {
        self.isActive = true;
        healthBarsActivated = true;
    }

    public static void deactivate() {
        self.isActive = false;
        healthBarsActivated = false;
    }

    public static bool getHealthBarsActivated() {
        return healthBarsActivated;
    }

    public static void AddHealthToPlayer(int healthAmount) {
        // Negative amounts (damage) always apply, and healing applies only when PlayerHealth
        // allows it. The bar is then redrawn from the stored value, e.g. 10 + (-3) shows 7.
        if(PlayerHealth.CanAddHealth() || healthAmount < 0) {
            PlayerHealth.SetHealth(PlayerHealth.GetHealth() + healthAmount);
            self.healthBarPlayer.decreaseHealth(PlayerHealth.GetHealth(), PlayerHealth.GetMaxHealth());
        }
    }

    public static void ModifyFireToPlayer(float value) {
        self.healthBarPlayer.ModifyFire(value, MAXPLAYERFIRE);
        // The player counts as on fire once value reaches 20. The player's speed then switches to
        // 2.3, otherwise to 1.7, but only while speed is above zero.
        isPlayerOnFire = value >= MAXPLAYERFIRE;
        if(isPlayerOnFire) {
            self.DoFireThings();
        } else {
            self.DoNotFireThings();
        }
    }

    public static void ModifyFireToEnemy(float value) {
        self.healthBarBoss.ModifyFire(value, MAXENEMYFIRE);
        isEnemyOnFire = value >= MAXENEMYFIRE;
    }

    public static bool GetIsPlayerOnFire() {
        return isPlayerOnFire;
    }
    
    public static bool GetIsEnemyOnFire() {
        return isEnemyOnFire;
    }

    void OnLevelWasLoaded() {
        deactivate();
    }

    private void DoFireThings() {
        if(GameObject.FindGameObjectWithTag("Player").GetComponent<PlatformerCharacter2D>().speed > 0) {
           GameObject.FindGameObjectWithTag("Player").GetComponent<PlatformerCharacter2D>().ChangeSpeed(2.3f);
        }
    }

    private void DoNotFireThings() {
        if(GameObject.FindGameObjectWithTag("Player").GetComponent<PlatformerCharacter2D>().speed > 0) {
           GameObject.FindGameObjectWithTag("Player").GetComponent<PlatformerCharacter2D>().ChangeSpeed(1.7f);
        }
    }

    
}
