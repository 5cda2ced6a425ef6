/*
 * Ends the level once when the Player enters the trigger. It stops the camera from following,
 * saves the player's data, and fades to the scene named by level.
 */
using UnityEngine;

public class EndLevel : MonoBehaviour {
    public string level;
    private bool canLoad = true;

    // Use this for initialization
    void Start () {
	
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player"){
			if (canLoad) {
				EndLevelNow();
			}
        }
    }

	void EndLevelNow(){  
		// Clearing the flag first means repeated trigger entries during the fade cannot start a
		// second load.
		canLoad = false;
        Camera.main.GetComponent<Camera2DFollow>().enabled = false;
        PlatformerCharacter2D player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlatformerCharacter2D>();
        player.SavePlayerData();
        FadeController.loadLevel(level);
	}	

	// Update is called once per frame
	void Update () {
	
	}
}
