/*
 * Posts scores to a web server and fetches highscore lists as JSON. Submitting requires a
 * Highscore instance to have run Start, because the request coroutine runs on that stored
 * instance. Each fetch coroutine yields the request first and then the parsed HighscoreResponse.
 * If the request failed it yields null instead. HighscorePopulate reads that final value through
 * CoroutineWithData.
 */
using UnityEngine;
using System.Collections;

public class Highscore : MonoBehaviour {

    private static Highscore self;

	// Use this for initialization
	void Start () {
        // Stores this instance so static methods can start coroutines on it.
        self = this;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void submitScore(int score)
    {
        // Signed-out players submit nothing.
        if (!GameManager.authenticated)
            return;

        string url = "http://server.example/addHighscore.php";
        WWWForm form = new WWWForm();
        // The form sends the score, the player's email, the current level and the device name.
        form.AddField("score", score);
        form.AddField("email", GameManager.username);
        form.AddField("level", DankCoinSaver.getLevel());
        form.AddField("name", SystemInfo.deviceName);
        WWW www = new WWW(url,form);
        self.StartCoroutine(sendRequest(www));
    }

    /// <summary>
    /// Waits for the post to finish and logs any error. The response body is ignored.
    /// </summary>
    private static IEnumerator sendRequest (WWW www) {
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("Error Posting score: " + www.error);
        }
    }

    public static IEnumerator getAllTime () {
        WWW www = new WWW("http://server.example/Highscores/AllTime.php");
        yield return www;
        // The parsed response is yielded last so that the caller's wrapper can pick it up as the
        // result.
        HighscoreResponse response = www.error == null ? JsonUtility.FromJson<HighscoreResponse>(www.text) : null;
        yield return response;
    }

    public static IEnumerator getMonth () {
        WWW www = new WWW("http://server.example/Highscores/Month.php");
        yield return www;
        HighscoreResponse response = www.error == null ? JsonUtility.FromJson<HighscoreResponse>(www.text) : null;
        yield return response;
    }

    public static IEnumerator getDay () {
        WWW www = new WWW("http://server.example/Highscores/Day.php");
        yield return www;
        HighscoreResponse response = www.error == null ? JsonUtility.FromJson<HighscoreResponse>(www.text) : null;
        yield return response;
    }

    public static IEnumerator getWeek () {
        WWW www = new WWW("http://server.example/Highscores/Week.php");
        yield return www;
        HighscoreResponse response = www.error == null ? JsonUtility.FromJson<HighscoreResponse>(www.text) : null;
        yield return response;
    }

}


/// <summary>
/// The field names must match the JSON keys, because JsonUtility maps data by field name.
/// </summary>
[System.Serializable]
public class HighscoreEntry {
    public int score;
    public string name;
    public string email;
    public string ipaddress;

    public HighscoreEntry () { }

    public override string ToString () {
        return "{score:"+score+",name:"+name+",email:"+email+",ipaddress:"+ipaddress+"}";
    }
}

[System.Serializable]
public class HighscoreResponse {
    public HighscoreEntry[] scores;

    public HighscoreResponse () { }
    public override string ToString () {
        string entries = string.Empty;
        // Entries are joined back to back with no separator between them.
        foreach (HighscoreEntry entr in scores) {
            entries += entr;
        }
        return "["+entries+"]";
    }
}
