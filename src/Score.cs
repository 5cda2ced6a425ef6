/*
 * Keeps the pinecone currency, per-level pinecones, multiplier, score and throw accuracy in static
 * fields that every caller shares. Each mutator ends in applyChanges, which saves the pinecone
 * total to PlayerPrefs and animates only the on-screen counters whose value changed since the last
 * call. On the first run, enabling wipes all saved prefs and seeds a starting balance; otherwise
 * it loads the saved total. After each level load the counters are found again, and hit and throw
 * tallies are cleared unless it is a boss level.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	private const string PINECONES_KEY = "PINECONES";

    /// <summary>
    /// Holds -1 until OnEnable reads the saved value.
    /// </summary>
    private static int pinecones = -1;
    private static int lastPinecones = -1;
    private static TextAnimator pinconeTextAnim = null;
    private static TextAnimator multiplierTextAnim = null;
    private static TextAnimator localPineconeTextAnim = null;
    private static TextAnimator scoreTextAnim = null;
	
    public const int TIER_THREE = 100;
    public const int TIER_TWO = 200;
    public const int TIER_ONE = int.MaxValue;

	private static int localPinecones;
	private static int score;
	private static int multiplier;
	private static int lastLocalPinecones;
	private static int lastScore;
	private static int lastMultiplier;

	private static float hits;
	private static float throws;

    private static int consecutiveHits;

    private static Score self;

	// Use this for initialization
	private void OnEnable () {
        // Only the first enabled instance is kept; later ones leave it unchanged.
        if(self == null) {
            self = this;
        }
        if (GameManager.hasPlayed() == false) {
            PlayerPrefs.DeleteAll();
			Score.setPinecones(207);
			PlayerPrefs.SetInt("TUTORIAL", 0);
            DankCoinSaver.firstTimeSetup();
            GameManager.setPlayed();
        }
        // Read after the first-run branch, so a fresh install gets back the seeded 207.
        pinecones = PlayerPrefs.GetInt(PINECONES_KEY);
	}

    private void OnLevelWasLoaded() {
		Time.timeScale = 1f;
		resetTextAnimators();
        
        if(GameManager.isBossLevel() == false) {
            resetHitsAndThrows();
        }
	}

	private void Start() {
		resetTextAnimators();
	}

    public void resetTextAnimators() {
		// Each lookup has its own try, so a missing tag skips only that counter and leaves its
		// previous reference in place.
		try {
			pinconeTextAnim = GameObject.FindGameObjectWithTag("pineconeMonitor").GetComponent<TextAnimator>();
		} catch (System.Exception) {

		}
		try {
			localPineconeTextAnim = GameObject.FindGameObjectWithTag("localPineconeMonitor").GetComponent<TextAnimator>();
		} catch (System.Exception) {

		}
		try {
			multiplierTextAnim = GameObject.FindGameObjectWithTag("multiplierMonitor").GetComponent<TextAnimator>();
		} catch (System.Exception) {

		}
		try {
			scoreTextAnim = GameObject.FindGameObjectWithTag("scoreMonitor").GetComponent<TextAnimator>();
		} catch (System.Exception) {

		}
	// Zeroing the last-shown values makes applyChanges animate every counter whose value is
	// nonzero on the newly found displays; a value of 0 matches and is not animated.
	lastLocalPinecones = 0;
	lastMultiplier = 0;
	lastPinecones = 0;
	lastScore = 0;
	applyChanges();
	}


    // Pinecones
    public static void addPinecones(int i) {
        pinecones += i;
		applyChanges();
    }

	public static void resetPinecones() { 
		pinecones = 0;
		applyChanges();
	}

    public static void subtractPinecones(int i) {
        pinecones -= i;
		applyChanges();
    }

    public static int getPinecones() {
        return pinecones;
    }

    private static void applyChanges() {
        PlayerPrefs.SetInt(PINECONES_KEY, pinecones);
        PlayerPrefs.Save();
		try {
			if (pinconeTextAnim != null && pinecones != lastPinecones) { 
				pinconeTextAnim.Animate("" + pinecones);
					
			} if (localPineconeTextAnim != null && localPinecones != lastLocalPinecones) { 
				localPineconeTextAnim.Animate("" + localPinecones);
				
			} if(multiplierTextAnim != null && multiplier != lastMultiplier) {
				multiplierTextAnim.Animate("" + multiplier);
			}  if (scoreTextAnim != null && score != lastScore) { 
					 scoreTextAnim.Animate("" + score);
					
				} 


			// These are only reached if no Animate call threw, so after an exception every counter
			// is compared against its old value again on the next change.
			lastPinecones = pinecones;
			lastLocalPinecones = localPinecones;
			lastMultiplier = multiplier;
			lastScore = score;
		} catch (System.Exception) {

		}
    }

	public static void AddLocalPinecones(int i){
		localPinecones += i;
		applyChanges();
	}

	public static int GetLocalPinecones(){
		return localPinecones;
	}

    public static void DeincramentMultiplyer(){
		// Steps down by 5 above 5 and by 1 otherwise, e.g. 8 becomes 3, then 2; a value of 0 or
		// less is left alone and nothing is saved.
		if (multiplier > 0){
            if(multiplier > 5) {
                multiplier -= 5;
            } else {
			    multiplier --;
            }
			applyChanges();
		}

	}
	public static void IncramentMultiplyer() {
		multiplier ++;
		applyChanges();
	}

	public static void setMultiplier(int i) {
		multiplier = i;
		applyChanges();
	}

	public static int GetMultiplyer() {
		return multiplier;
	}

	public static void SetLocalPinecones(int i) {
		localPinecones = i;
		applyChanges();
	}

	public static void ResetLocalPinecones(){
		localPinecones = 0;
		applyChanges();
	}

	public static void setPinecones(int i) {
		pinecones = i;
		applyChanges();
	}





    // Score
    public static void addScore(int i) {

        // While the player is on fire the added amount doubles, so 10 adds 20.
        if(HealthBarGod.GetIsPlayerOnFire()) {
            i *=2;
        }



        score += i;
		applyChanges();
    }

	public static void resetScore() {
		score = 0;
		applyChanges();
	}

    public static int getScore() {
        return score;
    }



	public static void addHit()
	{
		hits ++;
	}
	public static void addThrows()
	{
		throws ++;
	}

	public static float getAccuracy()
	{
		
		// With no throws the result is 0 instead of a division by zero; 3 hits in 4 throws gives
		// 0.75.
		float acc = throws == 0 ? 0 : hits / throws;
		return acc;
	}
	public static int convertAccuracyToMultiplier (){
		
		// Turns the ratio into a whole percentage, so 0.75 becomes 75.
		return Mathf.RoundToInt (getAccuracy() * 100);
	}

    public static void setConsecutive(int i) {
        consecutiveHits = i;

    }

    public static int getConsecutive() {
        return consecutiveHits;
    }

    private static void resetConsecutive() {
        consecutiveHits = 0;
    }

	public static void resetHitsAndThrows()
	{
		hits = 0;
		throws = 0;
        // Clearing the tallies also clears the streak of consecutive hits.
        resetConsecutive();
	}

}
