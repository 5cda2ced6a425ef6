/*
 * Drives a 2D enemy that stays hidden and still until the player comes within range, then wakes,
 * shows its sprite and walks sideways. Awake caches the player transform and the starting values,
 * Start hides the sprite and animator, and Update tests range and moves the enemy. Throwable hits
 * lower health and start either a knockback squash or Kill, which disables colliders, awards score
 * and shrinks the object until it is deactivated. Touching the player ramps up speed and then
 * shrinks the enemy away. Reset restores the cached health, speed, scale and colliders so the
 * enemy can be reused. The bop flag is shared by hits, floor landings and Update, and pauses
 * walking during knockback.
 */
using UnityEngine;
using System.Collections;

public class BasicEnemy : MonoBehaviour
{
    private int initialHealth;
    [SerializeField] private int damageModifier;
    private float initialSpeed;
    [HideInInspector] public int damage = 1;
    public float speed = 10;
    [SerializeField] private float animationSpeed = 5;
    [SerializeField] private int health = 1, pointValue;
    [SerializeField] bool hasSound;
    [SerializeField] bool usesGravity = true;
    bool reverse;
    [SerializeField] int audioRecyclerIndex;
    bool hasPlayedAttackSound;

    bool isMoving;
    bool visible = true;

    int score = 0;
    [SerializeField] Animator m_Anim;
    private Transform player;
    [SerializeField] SpriteRenderer sr;
    [SerializeField] Rigidbody2D rb;
    bool bop;
    private Vector2 originalScale;
    bool closeEnoughToWalk, notAwoken;

    void Awake()
    {
        // An object tagged Player must exist when Awake runs, or reading transform here throws.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        originalScale = transform.localScale;
        initialHealth = health;
        initialSpeed = speed;
        // Damage is taken once from the starting health plus damageModifier, so health 3 with
        // modifier 2 gives 5, and later health changes never alter it.
        damage = health + damageModifier;
    }


    // Use this for initialization
    void Start()
    {
        score = pointValue;
        
        // The sprite and animator stay off until WakeUp, so the enemy is unseen before the player
        // gets close.
        m_Anim.enabled = false;
        sr.enabled = false;
        isMoving = false;
        closeEnoughToWalk = false;
        notAwoken = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!closeEnoughToWalk)
        {
            // The enemy must be less than 120 units ahead on x, and an enemy behind the player
            // also passes because the difference is negative. The player's y must lie between the
            // enemy's y minus 150 and plus 50. For example, an enemy at (200,0) and a player at
            // (100,-20) give 100 < 120 with y in range, so walking starts; nothing in this class
            // clears the flag again.
            if (transform.position.x - player.transform.position.x < 120)
            {
                if(player.position.y < transform.position.y + 50)
                {
                    if(player.position.y > transform.position.y - 150)
                    closeEnoughToWalk = true;
                }
            }
        }
        else
        {
            // notAwoken makes WakeUp run once per activation, and Reset arms it again.
            if (notAwoken)
                WakeUp();

            // While bop is set after a hit, walking pauses until a floor landing clears it.
            if (!bop)
            {
                // The enemy moves left by speed units per second, and reverse moves it right
                // instead.
                if (!reverse)
                    transform.Translate(Vector2.left * Time.deltaTime * speed);
                else
                    transform.Translate(-Vector2.left * Time.deltaTime * speed);
            }
        }
    }

    void WakeUp()
    {
        notAwoken = false;
        sr.enabled = true;
        m_Anim.enabled = true;
        // The animator Speed parameter is ten times animationSpeed, so the default 5 gives 50.
        m_Anim.SetFloat("Speed", animationSpeed * 10);
        if (!hasPlayedAttackSound && hasSound)
        {
            AudioRecycler.playSound(audioRecyclerIndex);
            hasPlayedAttackSound = true;
        }

        if (usesGravity)
        {
            rb.gravityScale = 2;
        }
    }

    void OnBecameInvisible()
    {
        visible = false;
        if (gameObject.name != "Can" && gameObject.activeSelf && !visible)
        {
        }
    }

    void OnDisable()
    {
        visible = false;
    }

    void OnBecameVisible()
    {
        visible = true;
    }

    IEnumerator RendererOffScreen()
    {
        yield return new WaitForSeconds(1);
        if (!visible)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Floor")
        {

            if (m_Anim.enabled == false && isMoving)
            {
                bop = false;
                m_Anim.enabled = true;
            }

            // Landing freezes vertical position so the enemy runs along the floor, and GetHitBoi
            // lifts this freeze for the knockback hop.
            if (rb.constraints != RigidbodyConstraints2D.FreezePositionY)
            {
                rb.constraints = RigidbodyConstraints2D.FreezePositionY;
            }
            // The first landing after a knockback ends bop, which resumes walking and restores the
            // forward animation speed.
            if (bop)
            {
                bop = false;
                m_Anim.SetFloat("Speed", animationSpeed * 10);
            }

        }

        if (other.gameObject.tag == "Player")
            SpeedUp();

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "ThrowableItem")
        {
            health -= other.gameObject.GetComponent<Weapon>().damage;
        }


        // Health is checked on every trigger entry, so any other trigger also plays the hit
        // reaction while health stays above zero.
        if (health <= 0)
        {
            Kill();
        }
        else
        {
            StartCoroutine(GetHitBoi());
        }
    }

    IEnumerator GetHitBoi()
    {
        bop = true;
        AudioRecycler.playSound(3);
        // Clearing constraints undoes the floor Y freeze so the impulse can lift the enemy, while
        // rotation stays locked.
        rb.constraints = RigidbodyConstraints2D.None;
        rb.freezeRotation = true;
        // An enemy with positive speed is knocked up and to the right, and any other enemy is
        // knocked straight up.
        if(speed > 0)
        rb.AddForce(new Vector2(50f, 50f), ForceMode2D.Impulse);
        else
            rb.AddForce(new Vector2(00f, 50f), ForceMode2D.Impulse);

        // A negative Speed value plays the walk animation backwards during knockback.
        m_Anim.SetFloat("Speed", animationSpeed * -5);
        sr.color = Color.red;
        // Scale drops by 0.2 per frame until x reaches two thirds of the original, then grows by
        // 0.1 per frame back to about the original. With an original of 3, it goes 3, 2.8 … 2.0,
        // then 2.1 … 3.0.
        while (transform.localScale.x > originalScale.x / 1.5)
        {
            transform.localScale -= new Vector3(.2f, .2f);
            yield return new WaitForEndOfFrame();
        }

        while (transform.localScale.x < originalScale.x)
        {
            transform.localScale += new Vector3(.1f, .1f);
            yield return new WaitForEndOfFrame();
        }

        sr.color = Color.white;
    }

    public void Kill()
    {
        // The animator is re-enabled so the Dead animation plays even if the enemy never woke.
        m_Anim.enabled = true;
        // Scale is set to (1,1), so ShrinkAway always shrinks from an x of 1.
        transform.localScale = Vector2.one;
        if (HealthBarGod.GetIsPlayerOnFire())
            sr.color = Color.black;
        else
            sr.color = Color.white;
        m_Anim.SetBool("Dead", true);
        AudioRecycler.playSound(4);
        // Disabling every collider stops further hits and player contact while dying.
        foreach (Collider2D c in gameObject.GetComponents<Collider2D>())
        {
            c.enabled = false;
        }

        if (transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

        // score holds pointValue from Start, and it is shown at the death position before the
        // multiplier is raised and the points are added.
        ScoreUI.TakePosition(gameObject.transform.position, score);
        Score.IncramentMultiplyer();
        Score.addScore(pointValue);

        StartCoroutine(ShrinkAway());
    }

    IEnumerator ShrinkAway()
    {
        // The enemy shrinks by 0.01 per frame to a third of its starting x, about 67 frames from 1
        // to 0.33. The object is then deactivated rather than destroyed, so Reset can reuse it.
        float shrunk = transform.localScale.x / 3;
        while (transform.localScale.x > shrunk)
        {
            transform.localScale -= new Vector3(.01f, .01f);
            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(false);
    }

    public int getHealth()
    {
        return health;
    }

    public void setHealth(int i)
    {
        health = i;
    }

    public void SpeedUp()
    {
        StartCoroutine(BuildSpeed());
    }

    IEnumerator BuildSpeed()
    {
        // Only a positive speed ramps up, by 0.15 every 0.01 s until it reaches ten times its
        // starting value, so 10 to 100 takes 600 steps. The enemy then shrinks away, and the
        // raised speed lasts until Reset restores initialSpeed.
        float originalSpeed = speed;
        if (originalSpeed > 0)
        {
            while (speed < originalSpeed * 10)
            {
                speed += .15f;
                yield return new WaitForSeconds(.01f);
            }

            StartCoroutine(ShrinkAway());
        }
    }

    public void Reset()
    {
        m_Anim.SetBool("Dead", false);
        m_Anim.SetTrigger("Reborn");
        m_Anim.SetFloat("Speed", 80);
        transform.localScale = originalScale;
        rb.constraints = RigidbodyConstraints2D.None;
        rb.freezeRotation = true;

        foreach (Collider2D c in gameObject.GetComponents<Collider2D>())
        {
            c.enabled = true;
        }

        if (transform.childCount > 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }

        // The animator is switched off again so that the next WakeUp turns it back on.
        m_Anim.enabled = false;
        health = initialHealth;
        speed = initialSpeed;
        notAwoken = true;
    }

    /// <summary>
    /// Passing true makes the enemy walk right and flips the sprite, and passing false restores
    /// leftward walking.
    /// </summary>
    public void ReverseEnemy(bool rev = true)
    {
        reverse = rev;
        sr.flipX = reverse;
    }
}
