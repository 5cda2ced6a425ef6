using UnityEngine;

public class BackgroundScroller : MonoBehaviour {

    [SerializeField]
    private RectTransform selfTransform;

    [SerializeField]
    private RectTransform scrollTransform;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        selfTransform.offsetMax = new Vector2(selfTransform.offsetMax.x, (scrollTransform.offsetMax.y / 2) + 450);
        selfTransform.offsetMin = new Vector2(selfTransform.offsetMin.x, (scrollTransform.offsetMin.y / 2) - 550);
    }
}
