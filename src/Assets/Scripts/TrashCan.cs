using UnityEngine;

public class TrashCan : MonoBehaviour
{
    /*
     * A script that describes the movement of the person that comes out of the 
     * trash can.
     * Upon receiving a hit (or more), the character flies away.
     * Has invincibility to prevent too many hits.
     */
    GameObject racoon;
    Racoon racoonScript;
    Transform trash;
    BoxCollider2D trashCollider;
    bool alive;

	// Use this for initialization
	void Awake () {
        alive = true;
        racoon = transform.GetChild(0).gameObject;
        racoonScript = racoon.GetComponent<Racoon>();
        trashCollider = transform.parent.GetComponent<BoxCollider2D>();
	}

    void Start() {
        racoon.transform.parent = transform.parent;
    }

    void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Player") {
            React();
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "ThrowableItem") {
            React();
        }
    }

    //Changes the layer to invincible
    void React()
    {
        if (alive)
        {
            gameObject.layer = LayerMask.NameToLayer("Invincible");
            trashCollider.enabled = false;
            if(racoon != null && racoon.transform.parent != null)
            {
                racoonScript.Fly();
            }
        }
        alive = false;
    }
}
