/*
 * Runs a 2D runner character whose horizontal motion comes from the `speed` value rather than from
 * steering input. Update latches a jump from touches on the left 30% of the screen or from the
 * space key; taps or clicks elsewhere start a throw coroutine. FixedUpdate checks for ground and
 * calls Move with `speed` and the latched jump. Enemy, kill-wall and enemy-weapon contacts go
 * through Hit, which knocks the character into a "bop" state, and landing on the floor then either
 * ends the game or starts a flashing recovery. The animator integer ConsecutiveHits serves as the
 * shield/fire level and is carried between levels through Score.
 */
using System.Collections;
using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{
    [SerializeField] private float m_MaxSpeed = 10f;// The fastest the player can travel in the x axis.
    [SerializeField] private float m_JumpForce = 400f;// Amount of force added when the player jumps.
    [SerializeField] protected WeaponPoolController weaponPool;
    [SerializeField] private bool m_AirControl;

    // Whether or not the player can steer while jumping;

    [SerializeField] public float speed;

    private Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
    const float k_GroundedRadius = .2f; // Radius of the overlap circle to determine if grounded
    private bool m_Grounded;            // Whether or not the player is grounded.
    const float k_CeilingRadius = .01f; // Radius of the overlap circle to determine if the player can stand up
    private Animator m_Anim;            // Reference to the player's animator component.

    [HideInInspector] public Rigidbody2D m_Rigidbody2D;

    /// <summary>
    /// Static copy of the character's position, refreshed each Update while input is enabled, so
    /// other code can read it without a reference to this component.
    /// </summary>
    public static Vector3 currentPosition;

    /// <summary>
    /// Set in Update and consumed in FixedUpdate, so a press that lands between physics steps is
    /// still acted on.
    /// </summary>
    protected bool m_Jump;

    /// <summary>
    /// These two flags tell ChangeSpeed which ramp coroutine is running; the ramp coroutines clear
    /// them when they reach the target.
    /// </summary>
    [HideInInspector] public bool isSpeedingUp = false;
    [HideInInspector] public bool isSlowingDown = false;
    GameObject item;

    CircleCollider2D cirCol;
    BoxCollider2D boxCol;
    SpriteRenderer spriteRen;

    float defaultCooldown;

    UnityEngine.UI.Image powerUpImage;

    /* track if the player is throwing.
    * We use a bool to make sure we only throw 1 weapon per click(to avoid spawning an infinite amount)
    */


    protected bool throwing = false;

    /// <summary>
    /// `disabled` only blocks Update's input handling, while `trueDisabled` also stops
    /// FixedUpdate's ground check and movement.
    /// </summary>
    [HideInInspector] public bool disabled = false;
    [HideInInspector] public bool trueDisabled = false;

    protected float valuex = 75, valuey = 75;
    /// <summary>
    /// Number of projectiles spawned per throw, released 0.01 s apart.
    /// </summary>
    private int multishot = 1;

    /// <summary>
    /// Delay after the last projectile of a throw before `throwing` clears; ChangeCooldown swaps it
    /// for a while and then restores defaultCooldown.
    /// </summary>
    private float cooldown = 0.05f;
    [HideInInspector] public bool canThrow = true;

    private bool shieldOn = false;

    /// <summary>
    /// Set in the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static PlatformerCharacter2D self = null;


    protected HealthBarController healthBar;

    private float startSpeed;

    /// <summary>
    /// Holds the running ramp-up coroutine so ChangeSpeed can stop it by reference.
    /// </summary>
    IEnumerator callRampDownSpeed;
    IEnumerator callRampUpSpeed;

    /// <summary>
    /// Blue with alpha 0 and alpha 1; Invincible alternates the sprite between them to make it
    /// flash.
    /// </summary>
    private Color faded = new Color(0f, 0f, 1f, 0f);
    private Color full = new Color(0f, 0f, 1f, 1f);

    public PlatformerCharacter2D()
    {
        self = this;
    }

    /// <summary>
    /// Knocked-back state stored in the animator; setting it also sets "moving" to the opposite
    /// value, and FixedUpdate skips Move while it is true.
    /// </summary>
    public bool bop
    {
        get { return m_Anim.GetBool("bop"); }
        set
        {
            m_Anim.SetBool("bop", value);
            m_Anim.SetBool("moving", !value); 
        }
    }

    public bool isDead
    {
        get { return m_Anim.GetBool("isDead"); }
        set
        {
            m_Anim.SetBool("isDead", value);
        }
    }

    /// <summary>
    /// True after an airborne jump and cleared when grounded, so only one extra jump is allowed per
    /// flight.
    /// </summary>
    protected bool doubleJump
    {
        get { return m_Anim.GetBool("doubleJump"); }
        set
        {
            m_Anim.SetBool("doubleJump", value);
        }
    }

    public float impulse = 0;
    bool dead = false;

    IEnumerator speedBoost;

    /// <summary>
    /// The ground check must be the second child (index 1), and the scene must hold objects tagged
    /// TapImage and HealthBarPlayer for these lookups to succeed.
    /// </summary>
    public void Awake()
    {
        MusicPlayer.QuietUp();
        // Restores normal time because a death sets the time scale to 0.5.
        Time.timeScale = 1f;
        m_GroundCheck = transform.GetChild(1);
        m_Anim = GetComponent<Animator>();
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        cirCol = GetComponent<CircleCollider2D>();
        boxCol = GetComponent<BoxCollider2D>();
        weaponPool = GetComponentInChildren<WeaponPoolController>();
        spriteRen = GetComponent<SpriteRenderer>();
        tapImage = GameObject.FindGameObjectWithTag("TapImage");
        tapAnim = tapImage.GetComponent<Animator>();

        healthBar = GameObject.FindGameObjectWithTag("HealthBarPlayer").GetComponent<HealthBarController>();

        // Keeps the inspector speed so recovery and Start can ramp back to it.
        startSpeed = speed;
    }

    public void Start()
    {
        // Speed already equals startSpeed here, so this takes the ramp-up path, which ends after
        // one frame with the speed unchanged.
        ChangeSpeed(startSpeed);
        defaultCooldown = cooldown;
        // Normal levels start the fire level at 0, while boss levels restore the value saved by
        // SavePlayerData when the previous level ended.
        if (!GameManager.isBossLevel())
        {
            HealthBarGod.activate();
            m_Anim.SetInteger("ConsecutiveHits", 0);
            HealthBarGod.ModifyFireToPlayer(m_Anim.GetInteger("ConsecutiveHits"));
        }
        else
        {
            LoadPlayerData();
        }
    }

    [SerializeField] private GameObject tapImage;
    private Animator tapAnim;

    public void Update()
    {
        if (!disabled)
        {
            if (!trueDisabled)
            {
                currentPosition = transform.position;
                // Read the jump input in Update so button presses aren't missed.

                if (Input.touches.Length > 0) foreach (Touch touch in Input.touches)
                {
                        // Only new touches count, and touches over UI elements are ignored so
                        // buttons don't trigger jumps or throws.
                        if (touch.phase == TouchPhase.Began && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                        {
                            // Converts the touch to viewport space, where x runs 0–1 across the
                            // screen: on a 1000-pixel-wide screen a touch at 200 px gives 0.2,
                            // which jumps, while 700 px gives 0.7, which throws; exactly 0.3 does
                            // neither.
                            Vector2 touchPos = Camera.main.WorldToViewportPoint(Camera.main.ScreenToWorldPoint(touch.position));
                            // OR keeps a jump that is already latched until FixedUpdate consumes
                            // it.
                            m_Jump = m_Jump || (touchPos.x < 0.3f);
                            if (touchPos.x > 0.3f && canThrow)
                                StartCoroutine(throwBetter());
                        }
                }
                //jump && attack mobil friendly in web build && Firefox mobile version
                if (!Application.isMobilePlatform)
                {
                    // On non-mobile platforms a left click throws wherever it lands, including the
                    // left side of the screen.
                    if (Input.GetMouseButtonDown(0) && canThrow)
                    {

                        // Returning here also skips the jump and J-key handling for the rest of
                        // this frame.
                        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                        {
                            return;
                        }


                        StartCoroutine(throwBetter());
                    }

                    // This second pass reads the space key and left-side touches without the UI
                    // check used above.
                    if (!m_Jump)
                    {
                        m_Jump = Input.GetKeyDown(KeyCode.Space);
                        if (Input.touches.Length > 0) foreach (Touch touch in Input.touches)
                            {
                                if (touch.phase == TouchPhase.Began)
                                {
                                    Vector2 touchPos = Camera.main.WorldToViewportPoint(Camera.main.ScreenToWorldPoint(touch.position));
                                    m_Jump = m_Jump || (touchPos.x < 0.3f);
                                }
                            }
                    }
                }

                // J toggles the character sprite alone, leaving child objects visible.
                if (Input.GetKeyDown(KeyCode.J))
                {
                    //Turns off sprite wthout turning off childs like cannon or gibs
                    GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
                }

            }
        }
    }

    void FixedUpdate()
    {
        if (!trueDisabled)
        {
            // Cleared each physics step; grounding holds only if the 0.2-radius circle at the
            // ground check overlaps another collider tagged Floor or TopCar.
            m_Grounded = false;

            // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
            // This can be done using layers instead but Sample Assets will not overwrite your project settings.

            //doing circle cast to see if ground is touched
            Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].gameObject != gameObject)
                {
                    //set grounded if its floor or top of a car
                    if (colliders[i].gameObject.tag == "Floor" || colliders[i].gameObject.tag == "TopCar")
                        m_Grounded = true;
                }
            }
            m_Anim.SetBool("Ground", m_Grounded);

            // Set the vertical animation
            m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);

            // Touching ground re-arms the double jump.
            if (m_Grounded)
                doubleJump = false;

            // Move the character


            if (!bop)
            {
                // Because m_Jump is cleared only after Move, each press gives at most one jump;
                // while bop is true the jump stays latched and fires once bop ends.
                Move(speed, m_Jump);
                m_Jump = false;
            }
        }
    }

    /// <summary>
    /// Stores the prefab and power that later throws use, and tells the pool to switch weapons.
    /// </summary>
    public virtual void setWeapon(GameObject weaponPrefab, Vector2 power, int weaponID)
    {
        valuex = power.x;
        valuey = power.y;
        item = weaponPrefab;


        WeaponPoolController.changeWeapon(weaponID);
    }

    /// <summary>
    /// Stops an active ramp-up, then ramps down if the target is lower and up otherwise, at 0.5
    /// units per second: going from 5 to 3 takes about 4 s.
    /// </summary>
    public void ChangeSpeed(float newSpeed)
    {
        if (isSpeedingUp)
        {
            StopCoroutine(callRampUpSpeed);
            isSpeedingUp = false;
        }
        else if (isSlowingDown)
        {
            StopCoroutine(RampDownSpeed(newSpeed));
        }

        if (speed > newSpeed)
        {
            StartCoroutine(RampDownSpeed(newSpeed));
        }
        else
        {
            StartCoroutine(callRampUpSpeed = RampUpSpeed(newSpeed));
        }
    }

    /// <summary>
    /// Subtracts half of each frame's time and checks the target after yielding, then snaps to the
    /// exact target; clearing isSlowingDown from outside ends the ramp early at the target.
    /// </summary>
    private IEnumerator RampDownSpeed(float newSpeed)
    {
        isSlowingDown = true;
        while (isSlowingDown)
        {
            speed -= Time.deltaTime / 2;
            yield return new WaitForEndOfFrame();
            if (speed <= newSpeed)
            {
                isSlowingDown = false;
            }
        }
        speed = newSpeed;
        isSlowingDown = false;
    }
    /// <summary>
    /// Same as the ramp down but upward, with the target checked before yielding.
    /// </summary>
    private IEnumerator RampUpSpeed(float newSpeed)
    {
        isSpeedingUp = true;
        while (isSpeedingUp)
        {
            speed += Time.deltaTime / 2;
            if (speed >= newSpeed)
            {
                isSpeedingUp = false;
            }
            yield return new WaitForEndOfFrame();
        }
        speed = newSpeed;
    }

    /// <summary>
    /// Horizontal velocity is move × m_MaxSpeed, set only when grounded or when air control is on;
    /// speed 1 gives 10 units/s.
    /// </summary>
    public void Move(float move, bool jump)
    {
        if (m_Grounded || m_AirControl)
        {
            m_Anim.SetFloat("Speed", Mathf.Abs(move));
            // Move the character
            m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);
        }

        // If the player should jump...
        if ((m_Grounded || !doubleJump))
        {
            if (jump && !isDead)
            {
                // Add a vertical force to the player.
                m_Anim.SetBool("Ground", false);
                m_Anim.ResetTrigger("doubleJump");
                // Zeroing vertical velocity first makes each jump the same height whether the
                // character was rising or falling.
                m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x, 0);
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));


                //if double jump, play sound and call trigger animation
                if (!m_Grounded)
                {
                    AudioRecycler.playSound(14, 1f);
                    cirCol.enabled = false;
                    m_Anim.SetTrigger("doubleJump");
                    doubleJump = true;
                }
                else
                {
                    AudioRecycler.playSound(10, 1f);
                }
                cirCol.enabled = true;

            }
        }



    }


    void ChangeWeapon(int i)
    {
        WeaponPoolController.changeWeapon(i);
    }


    /// <summary>
    /// With the shield on, a BasicEnemy or Racoon is killed and the shield is spent instead of
    /// taking damage; other enemies still hit. Without the shield, enemies lacking BasicEnemy pass
    /// null and deal 1 damage.
    /// </summary>
    protected virtual void OnCollisionEnter2D(Collision2D other)
    {

        if (other.gameObject.tag == "Enemy")
        {
            if (shieldOn)
            {
                if (other.gameObject.GetComponent<BasicEnemy>() != null)
                {
                    other.gameObject.GetComponent<BasicEnemy>().Kill();
                    ToggleShield(false);
                }
                else if (other.gameObject.GetComponent<Racoon>() != null)
                {
                    other.gameObject.GetComponent<Racoon>().Kill();
                    ToggleShield(false);
                }
                else
                {
                    Hit();
                }
            }
            else
            {
                Hit(other.gameObject.GetComponent<BasicEnemy>());
            }
        }
        if (other.gameObject.tag == "Kill Wall")
        {
            Hit();
        }

        // Saves the fire level so the next area can restore it.
        if (other.gameObject.tag == "EndLevel")
        {
            //Set Consecutive hits to the player so we can properly place it in the next area
            SavePlayerData();
        }
    }

    IEnumerator fadeRekt()
    {
        PauseMenu.gameOver();
        yield return null;

    }



    /// <summary>
    /// While bop is true, prehit has turned the colliders into triggers, so landing on the floor
    /// arrives here rather than in OnCollisionEnter2D.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        //trap enemies and raining rocks
        if (other.tag == "EnemyWeapon")
        {
            Hit();
        }

        if (other.tag == "Floor")
        {
            if (bop && !PauseMenu.isGameOver())
            {

                speed = 0f;
                m_Rigidbody2D.velocity = Vector2.zero;
                m_Rigidbody2D.gravityScale = 2f;

                // At zero health the character freezes in place, the game-over flow starts, a
                // death is counted, time runs at half speed and background music is lowered.
                if (isDead)
                {
                    m_Rigidbody2D.isKinematic = true;
                    AudioRecycler.playSound(13, 1f);
                    StartCoroutine(fadeRekt());
                    GameManager.IncrementDeath();
                    Time.timeScale = 0.5f;
                    if (MusicPlayer.playingIsBackgroundMusic())
                    {
                        MusicPlayer.QuietDown();
                    }
                }
                else
                {
                    // Otherwise the body is made dynamic again and recovery starts.
                    lesgoinvincible();
                    isDead = false;
                }
            }
        }
        if (other.gameObject.tag == "EndLevel")
        {
            //Set Consecutive hits to the player so we can properly place it in the next area
            SavePlayerData();
        }
    }

    /// <summary>
    /// Adds extraSpeed, then takes off fixedDeltaTime each physics step until the speed is back at
    /// its starting value; an extra 2 decays at 1 unit per second over about 2 s.
    /// </summary>
    IEnumerator IE_speedBoost(float extraSpeed)
    {
        float curSpeed = speed;
        speed += extraSpeed;
        while (speed > curSpeed)
        {
            speed -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }

        speed = curSpeed;
    }

    public void lesgoinvincible()
    {
        StartCoroutine(Invincible());
        m_Rigidbody2D.isKinematic = false;
    }
    /// <summary>
    /// Makes the colliders solid again, waits 0.5 s, ends bop and, outside boss levels, ramps speed
    /// up from 0. It then toggles the sprite color 10 times with waits of 9/15, 8/15 … 0 s, about 3
    /// s in total, before restoring the Player layer that prehit replaced.
    /// </summary>
    IEnumerator Invincible()
    {
        cirCol.isTrigger = false;
        boxCol.isTrigger = false;

        yield return new WaitForSeconds(.5f);

        if (bop)
        {
            bop = false;
        }
        if (!GameManager.isBossLevel())
        {
            ChangeSpeed(startSpeed);
        }
        float flashes = 10;

        while (flashes > 0)
        {
            flashes--;
            if (spriteRen.color == faded)
            {
                spriteRen.color = full;
            }
            else
            {
                spriteRen.color = faded;
            }
            yield return new WaitForSeconds(flashes / 15);
        }

        gameObject.layer = LayerMask.NameToLayer("Player");
        m_Anim.SetTrigger("Revive");
    }




    /// <summary>
    /// Common start of any hit: spends the shield, resets the fire level, moves to the Invincible
    /// layer, enters bop and turns colliders into triggers so the character drops with extra
    /// gravity until OnTriggerEnter2D sees the floor.
    /// </summary>
    public virtual void prehit()
    {
        if (shieldOn) ToggleShield(false);

        AudioRecycler.playSound(12, 1f);
        m_Anim.SetInteger("ConsecutiveHits", 0);
        HealthBarGod.ModifyFireToPlayer(0);

        gameObject.layer = LayerMask.NameToLayer("Invincible");
        bop = true;
        cirCol.isTrigger = true;
        boxCol.isTrigger = true;
        m_Rigidbody2D.velocity = Vector2.zero;
        m_Rigidbody2D.gravityScale = 3f;
    }
    /// <summary>
    /// Stops the character, knocks it up and to the left, and subtracts the enemy's damage or 1;
    /// health at or below zero marks it dead, which OnTriggerEnter2D acts on at landing.
    /// </summary>
    public virtual void Hit(BasicEnemy enemy = null)
    {
        prehit();

        speed = 0;

        m_Rigidbody2D.AddForce(new Vector2(-20f, 20f), ForceMode2D.Impulse);

        if (enemy == null)
        {
            PlayerHealth.DeincramentHealth(1);
        }
        else
        {
            PlayerHealth.DeincramentHealth(enemy.damage);
        }

        if (PlayerHealth.GetHealth() > 0)
        {
            healthBar.decreaseHealth(PlayerHealth.GetHealth(), PlayerHealth.GetMaxHealth());
            AudioRecycler.playSound(12, 1f);
            isDead = false;
        }
        else
        {
            healthBar.decreaseHealth(0, PlayerHealth.GetMaxHealth());
            isDead = true;
            AudioRecycler.playSound(13, 1f);
        }
    }

    /// <summary>
    /// The `throwing` flag drops any throw started while another is still in progress, including
    /// its cooldown.
    /// </summary>
    IEnumerator throwBetter()
    {
        if (throwing)
        {
            yield break;
        }

        throwing = true;
        Score.addThrows();
        // The z offset of 10 places the screen point 10 units in front of the camera before
        // converting it to world space.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 10));
        Vector3 moveTowards = mousePos - transform.position;

        tapImage.transform.position = mousePos;
        tapAnim.SetTrigger("Tap");

        for (int i = 0; i < multishot; i++)
        {
            // Each projectile comes from the pool 2 units above the character, starts with the
            // character's horizontal velocity and no vertical velocity, and gets a force scaled by
            // the aim offset and its mass: aiming 4 right and 2 up gives (300 × mass, 170 × mass).
            GameObject clone = WeaponPoolController.getWeapon(item, transform.position + new Vector3(0, 2, 0), Quaternion.identity);

            Rigidbody2D rb = clone.GetComponent<Rigidbody2D>();
            rb.velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, 0);
            rb.AddRelativeForce(new Vector2(moveTowards.x * 75f * rb.mass, moveTowards.y * 85f * rb.mass));
            // Spin is opposite in sign to the horizontal aim.
            if (clone.GetComponent<Weapon>().rotationEnabled) rb.AddTorque(-moveTowards.x * 40);

            yield return new WaitForSeconds(k_CeilingRadius);
        }


        yield return new WaitForSeconds(cooldown);
        throwing = false;
    }

    public void DropLevelSelect()
    {
    }

    /// <summary>
    /// Awards the pinecones 0.7 s after being started.
    /// </summary>
    IEnumerator delay(int value)
    {
        yield return new WaitForSeconds(0.7f);
        Score.AddLocalPinecones(value);
    }

    public void ChangeCooldown(float newCooldown, float waitTime)
    {
        cooldown = newCooldown;
        StartCoroutine(ChangeCooldownBack(waitTime));
    }

    IEnumerator ChangeCooldownBack(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        cooldown = defaultCooldown;
    }

    /// <summary>
    /// Save and Load carry ConsecutiveHits between levels through Score.
    /// </summary>
    public void SavePlayerData()
    {
        Score.setConsecutive(m_Anim.GetInteger("ConsecutiveHits"));
    }

    public void LoadPlayerData()
    {
        m_Anim.SetInteger("ConsecutiveHits", Score.getConsecutive());
    }

    public void TurnOnShield()
    {
        if (!shieldOn)
        {
            ToggleShield(true);
        }
    }

    public bool GetShieldStatus()
    {
        return shieldOn;
    }

    /// <summary>
    /// Turning the shield on raises the fire level to at least 20 with a sound, or awards 500
    /// points if it is already 20 or more, and switches to weapon 1. Turning it off resets the
    /// level to 0 and switches to weapon 0. Either way the fire display is updated.
    /// </summary>
    public void ToggleShield(bool enabled)
    {
        shieldOn = enabled;

        if (enabled)
        {

            if (m_Anim.GetInteger("ConsecutiveHits") < 20)
            {
                m_Anim.SetInteger("ConsecutiveHits", 20);
                AudioRecycler.playSound(45, 1f);
            }
            else
            {
                Score.addScore(500);
            }
            ChangeWeapon(1);
        }
        else
        {
            m_Anim.SetInteger("ConsecutiveHits", 0);
            ChangeWeapon(0);
        }

        HealthBarGod.ModifyFireToPlayer(m_Anim.GetInteger("ConsecutiveHits"));
    }

    /// <summary>
    /// Passing false stops input and the physics-step movement; the separate `disabled` flag is
    /// untouched.
    /// </summary>
    public void Enable(bool val)
    {
        trueDisabled = !val;
    }



}
