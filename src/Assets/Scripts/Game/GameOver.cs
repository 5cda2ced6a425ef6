/*
 * Resets the score multiplier and shows one coin object for each song unlocked near this level's
 * first song. The unlocked count must not exceed the length of the coins array.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    [SerializeField] private GameObject[] coins = new GameObject[3];
    [SerializeField] private Songs firstSongInLevel;

	// Use this for initialization
	void Awake () {
        // The multiplier is set to zero here, so scoring stops multiplying once this screen loads.
        Score.setMultiplier(0);
        int songsUnlocked = DankCoinSaver.getNumberUnlockedNear(firstSongInLevel);
        Debug.Log("Songs unlocked: " + songsUnlocked);
        // If two songs are unlocked, coins[0] and coins[1] are shown and coins[2] keeps its scene
        // state.
        for (int i = 0; i < songsUnlocked; i++)
        {
            if(coins[i]!=null)
                coins[i].SetActive(true);
        }
	}
}
