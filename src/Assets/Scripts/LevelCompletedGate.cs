using UnityEngine;

public class LevelCompletedGate : MonoBehaviour {

	[SerializeField] private Songs level;
	[SerializeField] private bool invertLogic = false;
	// Use this for initialization
	void Start () {
		if (DankCoinSaver.getUnlocked (level) == invertLogic) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
