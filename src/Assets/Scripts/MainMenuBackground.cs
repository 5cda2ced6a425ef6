using UnityEngine;

public class MainMenuBackground : MonoBehaviour {

    /// <summary>
    /// settings is a value type, so copies never share changes.
    /// </summary>
    public struct settings
    {
        public float x;
        public float y;
        public Material mat;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
