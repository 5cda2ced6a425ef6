/*
 * On player contact with destroys set, the object deactivates and its Rigidbody2D is stopped. On
 * throwable contact, when enabled, the throwable and this object deactivate according to their two
 * flags.
 */
using UnityEngine;

public class Explode : MonoBehaviour
{
    public bool destroys = false, destroysSelf = false, destroysOther = false;
    public bool collidesWithThrowable = false;
    protected Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && destroys)
        {
            gameObject.SetActive(false);
            rb.velocity = Vector3.zero;
            rb.angularVelocity = 0;
        }

        if (other.tag == "ThrowableItem" && collidesWithThrowable)
        {
            other.gameObject.SetActive(!destroysOther);
            gameObject.SetActive(!destroysSelf);
        }
    }

}
