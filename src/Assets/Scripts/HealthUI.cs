/*
 * Shows health as a row of images, redrawing only when Health.health changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour {

	public Sprite regular;
	public Sprite dead;

	public Image[] healthImages;

	public Health health;
	int storedHealth;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (storedHealth != health.health) {
			storedHealth = health.health;
			SetHealth();
		}
	}

	void SetHealth() {
		for (int i = 0; i < healthImages.Length; i++) {
			healthImages[i].sprite = dead;
			// Images with index below health get the regular sprite, e.g. health 2 fills images 0
			// and 1.
			if(i <= health.health - 1) {
				healthImages[i].sprite = regular;
			}
		}
	}
}
