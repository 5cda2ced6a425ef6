/*
 * Player weapon that grows in when enabled and flies facing its velocity unless set to spin. It
 * shrinks away and deactivates on contact, or two seconds after reset. Contacts drive the player's
 * Animator ConsecutiveHits counter and fire level: enemy or boss hits raise the count, and being
 * caught by an enemy weapon zeroes it. Every miss turns the player's shield off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon : MonoBehaviour {

    [SerializeField]
    private ParticleSystem explosion;
    [SerializeField]
    public int damage;
    private Collider2D _collider;
    [SerializeField]
    public bool rotationEnabled;
    private Animator anim;
    private Rigidbody2D rb;
    [SerializeField]
    public Vector3 scale = Vector3.one;

    // Use this for initialization
    void Awake()
    {
        if (gameObject.tag != "ThrowableItem") // dirty fix because one weapon does not have the tag...
            gameObject.tag = "ThrowableItem";
        // Keeps the authored scale as the size Grow returns to after reset halves it.
        scale = transform.localScale;
        _collider = GetComponent<Collider2D>();
	    anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    public void reset(Vector3 position, Quaternion rotation)
    {
        // Half size lets Grow animate back to the saved scale, e.g. 0.5 to 1 in five 0.1 steps.
        transform.localScale = Vector2.one/2;
        transform.position = position;
        transform.rotation = rotation;
        _collider.enabled = true;
        // A weapon that has touched nothing after two seconds is removed as a miss.
        StartCoroutine(rekt());
    }

    public void PlaySound()
    {
        if (rotationEnabled)
        {
            AudioRecycler.playSound(9);
        }
        else
        {
            AudioRecycler.playSound(65);
        }
    }

    void OnEnable()
    {
        StartCoroutine(Grow());
    }

    IEnumerator Grow()
    {
        while (transform.localScale.x < scale.x)
        {
            // Adds 0.1 per step until x reaches the saved scale, so the final size can exceed it
            // by up to 0.1.
            transform.localScale += new Vector3(.1f, .1f, .1f);
            yield return new WaitForSeconds(0.01f);
        }
    }

    void Update ()
    {
        if (!rotationEnabled)
        {
            var v = rb.velocity;
            // Points the weapon along its travel, e.g. velocity (0, 1) gives 90 degrees.
            var angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    IEnumerator rekt()
    {
        yield return new WaitForSeconds(2);
        StartCoroutine(DestroyWeapon(false));
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Hit(other);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        Hit(other.collider);
    }

    private void Hit(Collider2D other)
    {
        // disable all colliders to prevent player being hit by enemy weapons
        foreach (Collider2D c in GetComponents<Collider2D>())
            c.enabled = false;

        if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Boss")
        {
            //weapon hits any ol' enemy or boss
            StartCoroutine(DestroyWeapon(true));
            Score.addHit();
            if (HealthBarGod.GetIsPlayerOnFire())
            {
                Camera2DFollow.ShakeCamera(0.3f, 0.5f);
            }
            else
            {
                Camera2DFollow.ShakeCamera(0.15f, 0.4f);
            }
        }
        else if (other.gameObject.tag != "EnemyWeapon")
        {
            //if he throws it and it hits nothing (or something passive, in this case) then it's destroyed
            StartCoroutine(DestroyWeapon(false));
        }

        //if the user's weapon is caught(hit by an enemy weapon), the user's weapon is destroyed
        if (other.gameObject.tag == "EnemyWeapon")
        {
            // Being caught resets the streak and the fire level to zero before the usual miss
            // removal.
            AudioRecycler.playSound(4);
            anim.SetInteger("ConsecutiveHits", 0);
            HealthBarGod.ModifyFireToPlayer(0);
            StartCoroutine(DestroyWeapon(false));
        }        
    }



    IEnumerator DestroyWeapon(bool hit)
    {
        //needs weapon contacts so it only changes if the weapon connected
        if (hit)
        {
            // The streak lives on the player's Animator, so it carries across weapons; the sound
            // plays only when the count is exactly 20.
            anim.SetInteger("ConsecutiveHits", anim.GetInteger("ConsecutiveHits") + 1);
            if(anim.GetInteger("ConsecutiveHits") == 20)
            {
              AudioRecycler.playSound(45);
            }
        } else
        {
            // if true, break shield
            if(anim.gameObject.GetComponent<PlatformerCharacter2D>().GetShieldStatus())
            {
              AudioRecycler.playSound(59);
            }
            // The shield goes off on every miss; the sound plays only if it was up.
            anim.gameObject.GetComponent<PlatformerCharacter2D>().ToggleShield(false);
        }
        HealthBarGod.ModifyFireToPlayer(anim.GetInteger("ConsecutiveHits"));
        while (transform.localScale.x > .1f)
        {
            // Shrinks 0.2 per physics step until 0.1 or less, e.g. five steps from 1, then
            // deactivates the object.
            transform.localScale -= new Vector3(.2f, .2f, .2f);
            yield return new WaitForFixedUpdate();
        }
        gameObject.SetActive(false);
    }
}
