/*
 * Sets a level button's lock image and interactivity from the exists and unlocked flags. It also
 * gives the lock a random tilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour {

    public bool exists;
    public bool unlocked;
    private Button buttonScript;
    private RectTransform lockImage;

    void Awake () {
        buttonScript = GetComponent<Button>();
        lockImage = transform.GetChild(2).GetComponent<RectTransform>();
        // The integer overload tilts the lock between -12 and 11 degrees.
        lockImage.localEulerAngles = new Vector3(0,0,Random.Range(-12,12));
        if (unlocked && exists) {
            lockImage.gameObject.SetActive(false);
            buttonScript.interactable = true;
        }
        else if (!exists && !unlocked)
        {
            buttonScript.interactable = false;
            lockImage.gameObject.SetActive(false);
        }
        else if(exists) {
            lockImage.gameObject.SetActive(true);
            buttonScript.interactable = false;
        }
    }


	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
