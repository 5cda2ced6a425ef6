/*
 * Makes a collectible bob up and down on a looping tween, with each coin given a random value from
 * 0 to 1 for that tween. When a Player-tagged object touches it, it plays its sound and starts
 * spin, scale and rise tweens.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    AudioSource coin;
    Collider2D cd;

	// Use this for initialization
	void Start ()
    {
        coin = gameObject.GetComponent<AudioSource>();
        cd = gameObject.GetComponent<Collider2D>();
        float pingpongTime = Random.Range(0f, 1f);
        gameObject.MoveBy(Vector2.up / 4, 1, pingpongTime, EaseType.easeInOutCubic, LoopType.pingPong);
    }
	
	// Update is called once per frame
	void  Update ()
    {

	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            coin.Play();
            gameObject.RotateBy(Vector2.up * 2, 1, 0, EaseType.easeInExpo);
            gameObject.ScaleBy(Vector2.zero * 2, 0.5f, 0.5f, EaseType.easeInBack);
            gameObject.MoveBy(Vector2.up * 2, 1, 0, EaseType.easeOutBack);
            // Turning the collider off stops repeated triggers while the exit tweens run.
            cd.enabled = false;
        }
    }
}
