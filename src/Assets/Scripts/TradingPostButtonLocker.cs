/*
 * Disables a trading post button when enough levels are unlocked, and fades its child images and
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradingPostButtonLocker : MonoBehaviour {

    [SerializeField]
    private int lockAmount = 12;

    void Awake() {
        // The button locks when lockAmount is at most the unlocked count minus one, e.g. with 13
        // unlocked, the default 12 locks.
        if(lockAmount <= DankCoinSaver.getNumberOfUnlocked() - 1) {
            GetComponent<Button>().interactable = false;
            // Five-child buttons fade images 0 and 1 and texts 3 and 4; others fade texts 2 and 3.
            if (transform.childCount == 5) {
                transform.GetChild(0).GetComponent<Image>().color = new Color(1,1,1, .3f);
                transform.GetChild(1).GetComponent<Image>().color = new Color(1,1,1, .3f);
                
                transform.GetChild(3).GetComponent<Text>().color = new Color(1,1,1, .5f);
                transform.GetChild(4).GetComponent<Text>().color = new Color(1,1,1, .5f);
            } else {
                transform.GetChild(2).GetComponent<Text>().color = new Color(1,1,1, .5f);
                transform.GetChild(3).GetComponent<Text>().color = new Color(1,1,1, .5f);
            }
        }
    }
}
