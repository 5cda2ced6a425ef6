/*
 * ThrowObject spawns a copy of item two units above player with the player's horizontal velocity,
 * then pushes and spins it toward the mouse.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThrowItem : MonoBehaviour {

    private GameObject item;

    [SerializeField]
    private GameObject player;

    private float valuex;
    private float valuey;
    private Image powerUpImage;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetMouseButtonDown(0)) {
        } 
	}

    void OnTriggerEnter2D(Collider2D other) {
      
    }

    void ThrowObject() {
        if(item == null) {
            return;
        }

        // Adding 10 to z gives ScreenToWorldPoint a depth of 10 units from the camera.
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0,0,10));

        Vector3 targetDirection = mousePosition - transform.position;
    
        GameObject newObject = Instantiate(item, player.transform.position + new Vector3(0,2,0), Quaternion.identity) as GameObject;
        Rigidbody2D rb = newObject.GetComponent<Rigidbody2D>();
        rb.velocity = new Vector3(player.GetComponent<Rigidbody2D>().velocity.x, 0);
        // Force scales with distance to the mouse and with mass, e.g. a target 3 units right with
        // valuex 2 and mass 1 gives 6.
        rb.AddRelativeForce(new Vector2(targetDirection.x * valuex * rb.mass, targetDirection.y * valuey * rb.mass));
        rb.AddTorque(-targetDirection.x * 10);
    }
}
