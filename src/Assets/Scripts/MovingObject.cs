using UnityEngine;

public class MovingObject : MonoBehaviour {
    /*
     * Moves the gameobject the script is attached to by its speed.
     */
    public float speed;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(-speed * Time.deltaTime, 0, 0);
	}
}
