/*
 * Shows one help screen at a time inside a scroll view and makes it the view's content.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoScreen : MonoBehaviour {


    [SerializeField] private ScrollRect infoScreenScrollView;
    [SerializeField] private RectTransform[] helpScreens = new RectTransform[3];
    private RectTransform OpenScreen;

	/// <summary>
	/// When several screens start active, the last one in the array becomes the tracked screen.
	/// </summary>
	void Awake () {
        for (int i = 0; i < helpScreens.Length; i++) {
            if (helpScreens[i].gameObject.activeSelf)
            {
                OpenScreen = helpScreens[i];
            }
        }
	}
	

    /// <summary>
    /// The index is 1-based, so swapScreen(1) shows helpScreens[0] after hiding the previous
    /// screen.
    /// </summary>
    public void swapScreen (int i)
    {
        if (OpenScreen != null) {
            OpenScreen.gameObject.SetActive(false);
        }
        OpenScreen = helpScreens[i-1];
        OpenScreen.gameObject.SetActive(true);
        infoScreenScrollView.content = OpenScreen;

    }

}
