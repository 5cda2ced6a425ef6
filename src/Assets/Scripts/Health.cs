/*
 * Tracks hit points clamped between zero and maxHP, and healing is negative damage passed through
 * Damage. At zero, Kill sends messages to other scripts on the object, spawns an optional
 * replacement and optionally destroys the object. It may also show a canvas and destroy every
 * object tagged ThrowableItem.
 */
using UnityEngine;


public class Health : MonoBehaviour
{
    public int maxHP, health;

    public GameObject destroyed, activateCanvas = null;
    public bool destroy = true;

    // Use this for initialization
    void Start()
    {
        health = maxHP;
    }

    public void Damage(int amt)
    {
        // Only positive damage sends Hit, so healing never triggers it.
        if (amt > 0)
        {
            SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
        }

        health -= amt;
        // With maxHP 10, health 3 and Damage(5), health becomes -2, clamps to 0 and Kill runs. Any
        // later call that leaves health at 0 runs Kill again.
        health = Mathf.Clamp(health, 0, maxHP);
        if (health == 0)
        {
            Kill();
        }
    }

    //can pass in negative damage to heal, but more intuitive and nice to have this function
    public void Heal(int amt)
    {
        Damage(-amt);
    }

    private void Kill()
    {
        SendMessage("GameWon", false, SendMessageOptions.DontRequireReceiver);
        SendMessage("Killed", SendMessageOptions.DontRequireReceiver);

        if (destroyed != null)
        {
            Instantiate(destroyed, transform.position, Quaternion.identity);
        }

        if (destroy)
        {
            // Destroy takes effect only after the current frame's update, so the canvas steps
            // below still run.
            Destroy(gameObject);
        }

        if (activateCanvas != null)
        {
            activateCanvas.SetActive(true);
            var items = GameObject.FindGameObjectsWithTag("ThrowableItem");
            foreach (GameObject go in items)
            {
                Destroy(go);
            }

        }
    }
}
