/*
 * Tracks game-wide progress in static state kept across scene loads: pinecone and iced-coffee
 * counters, death count, completion and played flags, and level names. Pinecone and coffee counts
 * live in memory and reach PlayerPrefs only through SaveData, which runs on each level load.
 * Deaths and flags are written to PlayerPrefs at once. Level name lookups take the current index
 * from DankCoinSaver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.SocialPlatforms;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Rows are level indexes 0 to 3, and columns are city, county and level label; any other index
	/// throws IndexOutOfRangeException.
	/// </summary>
	readonly static string[,] levelDetails = 
	{
		{ "Wells, Maine", "York County", "Level 1" },
		{ "Portland, Maine", "Cumberland County", "Level 2" },
		{ "Fryeburg, Maine", "Oxford County", "Level 3" },
		{ "Augusta, Maine", "Kennebec County", "Level 4" }
	};
		
	static int pinecones = 0;
	static int icedCoffee = 0;
	Parallaxing par;

	private static GameManager self = null;
	public static bool authenticated = false;
	public static string username;

	void Awake(){
		// Only the first instance is recorded in self, and later instances leave it unchanged.
		if (self == null) {
			self = this;
		}

		par = GetComponent<Parallaxing> ();
	}

	public void OnLevelWasLoaded(){
		fixParallaxing ();

		// Stored totals are reloaded only when both counters are zero, as after startup. If
		// pinecones is 3 and icedCoffee is 0, nothing is reloaded and 3 is saved.
		if (pinecones == 0 && icedCoffee == 0) {
			pinecones = GetPinecones ();
			icedCoffee = GetIcedCoffee ();
		}
		SaveData ();

		GC.Collect ();
	}

	void Start () {
		DontDestroyOnLoad (this);
	}

	void Update(){
		// A collection is forced on every 30th frame.
		if ((Time.frameCount % 30) == 0) {
			GC.Collect ();
		}
	}

	public void fixParallaxing() {
		if (par == null) {
			return;
		}

		// Disabling and then re-enabling runs the component's OnDisable and OnEnable again.
		par.enabled = false;
		par.enabled = true;
	}

	public static bool isBossLevel(){
		// An empty scene name makes Substring throw.
		return SceneManager.GetActiveScene().name.Substring(0,1) == "B";
	}

	public static string getCity() {
		return getCity (DankCoinSaver.getLevel ());
	}

	public static string getCity(int i) {
		return levelDetails [i, 0];
	}

	public static string getCounty() {
		return getCounty (DankCoinSaver.getLevel ());
	}

	public static string getCounty(int i){
		return levelDetails [i, 1];
	}

	public static string getLevel() {
		return getLevel (DankCoinSaver.getLevel ());
	}

	public static string getLevel(int i) {
		return levelDetails [i, 2];
	}

	public static void IncrementPinecone(){
		pinecones++;
	}

	public static void SavePinecones(){
		PlayerPrefs.SetInt ("TotalPinecones", pinecones);
	}

	public static int GetPinecones(){
		return PlayerPrefs.GetInt ("TotalPinecones");
	}

	public static void IncrementIcedCoffee(){
		icedCoffee++;
	}

	public static void SaveIcedCoffee(){
		PlayerPrefs.SetInt ("TotalIcedCoffee", icedCoffee);
	}

	public static int GetIcedCoffee(){
		return PlayerPrefs.GetInt ("TotalIcedCoffee");
	}

	public static void IncrementDeath(){
		// The counter is read from and written to PlayerPrefs directly, with a missing key
		// starting the count at 1.
		if (PlayerPrefs.HasKey ("TotalDeaths")) {
			PlayerPrefs.SetInt ("TotalDeaths", PlayerPrefs.GetInt ("TotalDeaths") + 1); 
		} else {
			PlayerPrefs.SetInt ("TotalDeaths", 1);
		}
	}

	public static int GetDeaths(){
		return PlayerPrefs.GetInt ("TotalDeaths");
	}

	public static void SaveData(){
		SavePinecones ();
		SaveIcedCoffee ();
	}

	public static void SetBeatGame()
	{
		PlayerPrefs.SetInt ("HasBeatenTheGame", 1);
		DankCoinSaver.unlockSong (13);
	}

	public static bool HasBeatenTheGame()
	{
		if (PlayerPrefs.HasKey ("HasBeatenTheGame")) {
			// A stored value of 1 or 2 counts as beaten, and any other value does not.
			if (PlayerPrefs.GetInt ("HasBeatenTheGame") == 1 || PlayerPrefs.GetInt ("HasBeatenTheGame") == 2) {
				return true;
			}
		}

		return false;
	}

	public static bool hasPlayed()
	{
		return (PlayerPrefs.HasKey ("HasPlayed") && PlayerPrefs.GetInt ("HasPlayed", 0) == 1);
	}

	public static void setPlayed()
	{
		PlayerPrefs.SetInt ("HasPlayed", 1);
	}

	public static void setNotPlayed()
	{
		PlayerPrefs.SetInt ("HasPlayed", 0);
	}

	public static void authenticateEmail(){
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				string info = "Username: " + Social.localUser.userName +
				"\nUser ID: " + Social.localUser.id +
				"\nIsUnderage: " + Social.localUser.underage;
				// A user whose lowercased name equals this fixed name is not marked authenticated.
				if (Social.localUser.userName.ToLower() != "lerpz") {
					authenticated = true;
					username = Social.localUser.userName;
				}
			}
		});
	}

	static Action<bool> sg;
}
