/*
 * Drives the player character in the boss level: it walks like the base character until it comes
 * within a set distance of the object tagged "Boss", then stops and starts the fight. Awake finds
 * the boss, the fight manager and a win-screen object, so those tagged objects must already be in
 * the scene. Update checks that the win screen is hidden, then checks range before doing anything.
 * Hit applies damage and knockback, updates the health bar and sets isDead.
 */
using System.Collections;
using UnityEngine;

public class MelveriaBoss : PlatformerCharacter2D {

    BossFightManager BFM;
    [SerializeField]
    int stopOffset;
    [SerializeField]
    private int health = 10;

    GameObject WinScreenGO;

    GameObject levelBoss;

    // Use this for initialization
    new void Awake ()
    {
        
        base.Awake();
        levelBoss = GameObject.FindGameObjectWithTag("Boss");
        BFM = GameObject.FindGameObjectWithTag("FightManager").GetComponent<BossFightManager>();
        // The path of child indices must match the PopUpCanvas hierarchy, or GetChild throws here.
        WinScreenGO = GameObject.FindGameObjectWithTag("PopUpCanvas").transform.GetChild(0).GetChild(2).GetChild(1).gameObject;
    }

    // Update is called once per frame
    new void Update () {
        if (!WinScreenGO.activeSelf)//prevents the bug with HealthBarGod not deactivating
        {
            // Example: boss at x 50, player at 42 and stopOffset 10 gives 8 < 10, so the player
            // stops; base.Update runs only inside this range.
            if (levelBoss.transform.position.x - transform.position.x < stopOffset)
            {
                base.Update();
                if (speed > 0)
                {
                    ChangeSpeed(0);

                    // The health-bar check means the bars are activated and entities disabled only
                    // once, on the first stop.
                    if (!HealthBarGod.getHealthBarsActivated())
                    {
                        HealthBarGod.activate();
                        BFM.disableEntitys();
                    }
                }
            }
        }
    }

    public override void Hit(BasicEnemy enemy = null)
    {
        // The throw cooldown is started first so no throw can slip in while the hit is being
        // handled.
        StartCoroutine(throwCoolDown());
        prehit();
        PlayerHealth.DeincramentHealth(1);
        

        // The knockback is an upward impulse of 20.
        m_Rigidbody2D.AddForce(new Vector2(0, 20), ForceMode2D.Impulse);
        if (PlayerHealth.GetHealth() > 0)
        {
            healthBar.decreaseHealth(PlayerHealth.GetHealth(), PlayerHealth.GetMaxHealth());
            isDead = false;
        }
        else
        {
            healthBar.decreaseHealth(0, PlayerHealth.GetMaxHealth());
            isDead = true;
        }
    }

    //necessary because if you throw mid press, you throw god knows how many frisbees
    IEnumerator throwCoolDown()
    {
        canThrow = false;
        yield return new WaitForSecondsRealtime(1);
        canThrow = true;
    }
}
