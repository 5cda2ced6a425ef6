/*
 * Throws the weapon object toward a point in an upward arc and brings it back to the holder. Fire
 * launches it only while it is inactive. FixedUpdate stops it while it is off screen, and once
 * offScreenDelay has passed pulls it straight back at 30 units per second, deactivating it within
 * one unit of the holder.
 */
using UnityEngine;

public class PlayerBoomerang : PlayerWeapon
{
    Rigidbody2D body;
    SpriteRenderer rend;
    public float offScreenDelay;
    private float timer;
    Collider2D collid;

    public bool returning = true;

    // Use this for initialization
    void Start()
    {
        body = weapon.GetComponent<Rigidbody2D>();
        rend = weapon.GetComponent<SpriteRenderer>();
        collid = weapon.GetComponent<Collider2D>();
        Disable();
    }

    void Fire(Vector3 point)
    {
        if (IsDisabled())
        {
            returning = false;
            Enable();
            weapon.transform.position = transform.position;
            float dirX = 2; //right

            float height = 20;
            body.gravityScale = 1;
            // The launch lift grows with distance: a point 10 units away gives 8 + 10 × 0.2 = 10.
            height = 8f + Vector3.Distance(transform.position, point) * 0.2f * body.gravityScale;

            Vector3 newVelocity = point - transform.position;
            // Horizontal and vertical speed are twice the offset to the target, with the lift
            // added upward.
            body.velocity = newVelocity * dirX + Vector3.up * height;

            weapon.transform.right = body.velocity;
            timer = offScreenDelay;
        }
    }
    private void FixedUpdate()
    {
        weapon.transform.right = body.velocity;
        body.gravityScale = 1;
        // While off screen it is held still with no gravity each step, and the timer runs down
        // until returning begins.
        if (!rend.isVisible)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                returning = true;
                if (body.velocity.x > 0)
                {
                    body.velocity = -1 * body.velocity;
                }
            }
            body.velocity = new Vector2(0, 0);
            body.gravityScale = 0;
        }

        if (returning)
        {
            weapon.transform.position = Vector3.MoveTowards(weapon.transform.position, transform.position, 30 * Time.deltaTime);

            if (Vector3.Distance(weapon.transform.position, transform.position) < 1)
            {
                Disable();
            }
            weapon.transform.right = weapon.transform.position - transform.position;
        }
        // While returning, the body is kinematic and its collider is off, so it passes through
        // everything on the way back.
        body.isKinematic = returning;
        collid.enabled = !returning;
    }
}
