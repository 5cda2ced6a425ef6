/*
 * Holds serialized references to the small, medium and large panels. Its text and image fields are
 * never assigned, and its lifecycle methods are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPanelController : MonoBehaviour {

    [SerializeField] private GameObject small;
    [SerializeField] private GameObject medium;
    [SerializeField] private GameObject large;

    private Text l_pausePines, l_pauseSongsUn,m_unlockAmm,m_unlockSongName,m_unlockSongDetails;
    private Image m_unlockCoin0, m_unlockCoin1, m_unlockCoin2;

	void Awake () {
	}

    void Start () {

    }

	void Update () {
	}
}
