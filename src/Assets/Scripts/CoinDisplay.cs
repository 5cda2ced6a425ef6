/*
 * Shows how many of three coins have been unlocked, either for the level being played or for a
 * level fixed in the Inspector. The counts come from DankCoinSaver. Initialize finds the coin
 * images and colours them once. The UpdateDisplay coroutine then keeps checking until all three
 * are unlocked. The coin and lock images found in Initialize are shared with the coroutine, so
 * Initialize must run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class CoinDisplay : MonoBehaviour
{
    /// <summary>
    /// Child index of the first coin under this transform; the coins are the three children that
    /// follow it.
    /// </summary>
    public int hierarchyOffset = 1;
    /// <summary>
    /// Set in the Inspector as a one-based number. Initialize lowers it by one before asking
    /// DankCoinSaver, so 3 becomes 2.
    /// </summary>
    public int level = -1;
    public bool assignedLevel, locks, checkMarks;

    public Sprite checkmarkSprite;
    int coinsActive;
    Image[] lockImages = new Image[3];
    Image[] coins = new Image[3];

    /// <summary>
    /// Without a fixed level, the display is rebuilt every time the object is enabled, so it picks
    /// up the current level's count.
    /// </summary>
    void OnEnable()
    {
        if (!assignedLevel)
        {
            Initialize();
        }
    }

    void Start()
    {
        if (assignedLevel)
        {
            Initialize();
        }
    }

    void Initialize()
    {
        // Runs on each Initialize call, so the value drops by one every time this method runs.
        level--;

        if (!assignedLevel)
            coinsActive = DankCoinSaver.getUnlockedNearInCurrentLevel();
        else
            coinsActive = DankCoinSaver.getUnlockedNearInCustomLevel(level);

        for (int i = 0; i < coins.Length; i++)
        {
            // With hierarchyOffset 1, coins 0 to 2 are children 1 to 3; each coin's first child is
            // its lock image.
            coins[i] = transform.GetChild(i + hierarchyOffset).GetComponent<Image>();
            if (locks)
                lockImages[i] = coins[i].transform.GetChild(0).GetComponent<Image>();
            // With coinsActive 2, coins 0 and 1 turn white and coin 2 stays grey.
            if (i < coinsActive)
            {
                coins[i].color = Color.white;
                if (checkMarks)
                {
                    lockImages[i].sprite = checkmarkSprite;
                    lockImages[i].color = Color.green;
                }
                else if (locks)
                    lockImages[i].gameObject.SetActive(false);
            }
            else
                coins[i].color = Color.grey;
        }

        // A full count needs no further checks, so the coroutine only starts when fewer than three
        // coins are unlocked.
        if (coinsActive != 3)
            StartCoroutine(UpdateDisplay());
    }

    IEnumerator UpdateDisplay()
    {
        // Redraws only when the saved count rises. Coins already white are never turned grey
        // again, and the loop ends once three are unlocked.
        while (coinsActive != 3)
        {
            if (!assignedLevel)
            {
                if(coinsActive < DankCoinSaver.getUnlockedNearInCurrentLevel())
                {
                    coinsActive = DankCoinSaver.getUnlockedNearInCurrentLevel();

                    for (int i = 0; i < coinsActive; i++)
                    {
                        coins[i].color = Color.white;
                        if (checkMarks)
                        {
                            lockImages[i].sprite = checkmarkSprite;
                            lockImages[i].color = Color.green;
                        }
                        else if (locks)
                            lockImages[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (coinsActive < DankCoinSaver.getUnlockedNearInCustomLevel(level))
                {
                    coinsActive = DankCoinSaver.getUnlockedNearInCustomLevel(level);

                    for (int i = 0; i < coinsActive; i++)
                    {
                        coins[i].color = Color.white;
                        if (checkMarks)
                        {
                            lockImages[i].sprite = checkmarkSprite;
                            lockImages[i].color = Color.green;
                        }
                        else if (locks)
                            lockImages[i].gameObject.SetActive(false);
                    }
                }
            }

            // Real time is used, so polling continues once a second even while Time.timeScale is
            // zero.
            yield return new WaitForSecondsRealtime(1);
        }
    }
}
