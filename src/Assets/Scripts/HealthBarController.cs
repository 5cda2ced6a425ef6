/*
 * Drives one health bar UI: a main fill, a trailing second fill that drains toward it, a fire bar,
 * and a name label with an optional boss face. decreaseHealth and ModifyFire set fills and colours
 * at once and start coroutines for the trailing drain and for flashing. Those coroutines loop
 * until a setter clears the critical or enraged flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HealthBarController : MonoBehaviour {
    [SerializeField]
    private Image hB_main;
    [SerializeField]
    private Image hB_second;
    [SerializeField]
    private Image hB_background;
    [SerializeField]
    private Image fB_main;
    [SerializeField]
    private Image f_image;
    [SerializeField]
    private Text nameText;

    private bool enraged;
    private bool critical;
    [SerializeField]
    private Sprite[] faces = new Sprite[4];
    [SerializeField]
    private Color green = new Color(0,1,0,1);
    [SerializeField]
    private Color red = new Color(1,0,0,1);
    [SerializeField]
    private Color darkRed = new Color(.36f,0,0,1);
    [SerializeField]
    private Color black = new Color(0,0,0,1);
    [SerializeField]
    private Color orange = new Color(1,.35f, 0, 1);
    [SerializeField]
    private Color lightOrange = new Color(1,.58f,0,1);

    private static bool playerOnFire = false;
    
    void Awake() {
        // Boss bars hide themselves outside boss levels, but Awake still runs on and sets the
        // name.
        if (!isPlayerBar() && !GameManager.isBossLevel()) {
            gameObject.SetActive(false);
        }
        nameText.text = getName();
        // A player bar created while PlayerHealth is below max is drawn at that value at once
        // instead of full.
        if(isPlayerBar() && PlayerHealth.GetHealth() < PlayerHealth.GetMaxHealth()) {
            decreaseHealth(PlayerHealth.GetHealth(), PlayerHealth.GetMaxHealth());
        }
    }

    public void decreaseHealth(float health, float maxHealth)
    {
        // At or below 10% the flashing loop starts once, and the critical flag blocks a second
        // loop. Rising back to at least 10%, or reaching zero, clears the flag so the loop exits,
        // e.g. 1/20 = 0.05 starts it and 3/20 = 0.15 stops it.
        if(health / maxHealth <= .1f && !critical) {
           StartCoroutine(heathBarLowFlash());
        } else if (health <= 0 || health / maxHealth >= .1f) {
            if(critical) {
                critical = false;
            }
        }

        if (health == maxHealth) {
            hB_main.color = green;
        } else {
            hB_main.color = red;
        }
        if(health > 0) {
            hB_main.fillAmount = health / maxHealth;
        } else {
            hB_main.fillAmount = 0;
        }
        StartCoroutine(slowHeathDec());
    }

    private IEnumerator slowHeathDec() {
        yield return new WaitForSeconds(.2f);
        // After a 0.2 s pause, drains the trailing fill by 0.02 every 0.01 s until it reaches the
        // main fill.
        while (hB_second.fillAmount > hB_main.fillAmount) {
            yield return new WaitForSeconds(.01f);
            hB_second.fillAmount -= .02f;
        }
    }

    private IEnumerator heathBarLowFlash() {
        critical = true;
        int colorIdentifier = 0;
        while (critical) {
            switch (colorIdentifier % 2) {
                case 0:
                    hB_background.color = darkRed;
                    colorIdentifier++;
                    break;
                case 1:
                    hB_background.color = black;
                    colorIdentifier--;
                    break;
            }
            yield return new WaitForSeconds(.2f);
        }
        hB_background.color = black;
    }
	


    /// <summary>
    /// Sets the fire bar
    /// </summary>
    /// <param name="value">the current fire value</param>
    public void ModifyFire(float value, float maxValue) {
        // At or above maxValue the bar fills to 1 and flashing starts; below it, enraged is
        // cleared, which ends any running FlashFire loop.
        if (value < maxValue) {
            fB_main.color = orange;
            enraged = false;
			if(value > 0) {
	            fB_main.fillAmount = value / maxValue;
			} else {
				fB_main.fillAmount = 0;
			}
        } else {
            fB_main.fillAmount = maxValue / maxValue;
            StartCoroutine(FlashFire());
        }
    }

    private IEnumerator FlashFire() {
        enraged = true;
        int colorIdentifier = 0;
        while (enraged) {
            switch (colorIdentifier % 2) {
                case 0:
                    fB_main.color = orange;
                    hB_main.color = orange;
                    colorIdentifier++;
                    break;
                case 1:
                    fB_main.color = lightOrange;
                    hB_main.color = lightOrange;
                    colorIdentifier--;
                    break;
            }
            yield return new WaitForSeconds(.1f);
        }
        // Once flashing ends, the health fill's colour is green only if it is exactly full,
        // otherwise red.
        if(hB_main.fillAmount == 1) {
            hB_main.color = green;
        } else {
            hB_main.color = red;
        }
    }
    
    private bool isPlayerBar() {
        // Reads the tenth character of the object's name; a name shorter than ten characters makes
        // Substring throw.
        return transform.name.Substring(9,1) == "P" ? true : false;
    }

    private int getLevel() {
        if (GameManager.isBossLevel()) {
            // The twelfth character of the scene name must be the boss digit; non-boss levels
            // count as 1.
            return int.Parse(SceneManager.GetActiveScene().name.Substring(11,1));
        }
        return 1;
    }

    private string getName() {
        string nameReturn = string.Empty;
        // Boss numbers 1 to 4 map to faces 0 to 3; any other number leaves the name empty and the
        // face unchanged.
        if (!isPlayerBar()) {
            switch (getLevel()) {
                case 1:
                    nameReturn = "Jimmy";
                    f_image.sprite = faces[0];
                    break;
                case 2:
                    nameReturn = "Hipster";
                    f_image.sprite = faces[1];
                    break;
                case 3:
                    nameReturn = "Debby";
                    f_image.sprite = faces[2];
                    break;
                case 4:
                    nameReturn = "Governor";
                    f_image.sprite = faces[3];
                    break;
            }
        } else {
            if (!GameManager.HasBeatenTheGame()) {
                nameReturn = "Rhymer";
            } else {
                nameReturn = "The King Of Maine";
            }
        }
        return nameReturn;
    }
}
