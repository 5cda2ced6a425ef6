/*
 * Unlocks level buttons based on the saved LEVELS_UNLOCKED count. Its first four children must be
 * Buttons with a fixed child layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour {

    private int levelsUnlocked;
    private Button[] buttons = new Button[4];

    void Awake () {
        if (PlayerPrefs.HasKey("LEVELS_UNLOCKED")) {
            levelsUnlocked =PlayerPrefs.GetInt("LEVELS_UNLOCKED");
        }
        else {
            PlayerPrefs.SetInt("LEVELS_UNLOCKED",0);
        }
        for(int i=0;i<buttons.Length;i++)
        {
            buttons[i] = transform.GetChild(i).GetComponent<Button>();
            // With a saved value of 2, buttons 0 through 2 unlock. Locked buttons keep their scene
            // state.
            if(i<=levelsUnlocked) { // this level is unlocked
                buttons[i].interactable = true;
                // Child indices are fixed: 5 is hidden, 2 and its children are tinted white, 1 and
                // 3 receive the city and county text, and 6 switches its first child on and its
                // second off.
                buttons[i].transform.GetChild(5).gameObject.SetActive(false);
                Transform trans = buttons[i].transform.GetChild(2);
                trans.GetComponent<Image>().color = Color.white;
                if(trans.childCount>1)
                {
                    trans.GetChild(0).GetComponent<Image>().color = Color.white;
                    trans.GetChild(1).GetComponent<Image>().color = Color.white;
                }
                else
                {
                    trans.GetChild(0).GetComponent<Image>().color = Color.white;
                }
                buttons[i].transform.GetChild(1).GetComponentInChildren<Text>().text =  GameManager.getCity(i) ;
                buttons[i].transform.GetChild(3).GetComponentInChildren<Text>().text = GameManager.getCounty(i);
                Transform canvas = buttons[i].transform.GetChild(6);
                canvas.GetChild(0).gameObject.SetActive(true);
                canvas.GetChild(1).gameObject.SetActive(false);

            }
        }
    }
}
