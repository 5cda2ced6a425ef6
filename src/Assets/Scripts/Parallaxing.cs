/*
 * Moves each object tagged Parallax against camera motion, scaled by its z position. Setup runs at
 * Start and again after each scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Parallaxing : MonoBehaviour {
	private GameObject[] parallaxObjects;
	private Vector3[] originalPositions;
	private float[] parallaxScales;

	private Transform cam;
	private Vector3 lastCamPos = Vector3.zero;
	private Vector3 originalCamPos;

	[SerializeField]
	private bool reltiveParallaxing;

	void Awake(){
	}

	void Start () {
		setupParallaxing ();
	}


	private void setupParallaxing()
	{
		cam = Camera.main.transform;
		lastCamPos = Camera.main.transform.position;


		parallaxObjects = GameObject.FindGameObjectsWithTag ("Parallax");
		originalCamPos = cam.position;

		originalPositions = new Vector3[parallaxObjects.Length];
		parallaxScales = new float[parallaxObjects.Length];

		for (int i = 0; i < parallaxObjects.Length; i++) {
			// The scale is -z/50. An object at z = -10 gets 0.2 and moves 2 units left when the
			// camera moves 10 right; a positive z gives a negative scale, so the object moves with
			// the camera.
			parallaxScales [i] = parallaxObjects [i].transform.position.z * -1;

			parallaxScales [i] = parallaxScales [i] / 50;

			originalPositions [i] = parallaxObjects [i].transform.position;
		}
	}

	public void OnLevelWasLoaded(){
		setupParallaxing ();
	}

	void Update ()
	{
		for (int i = 0; i < parallaxObjects.Length; i++) {
			// The default mode places each object from its recorded start position and the
			// camera's total travel. The relative mode adds only this frame's camera change to the
			// object's current position.
			if (!reltiveParallaxing) {

				float parallaxX = (originalCamPos.x - cam.position.x) * parallaxScales [i];
				float parallaxY = (originalCamPos.y - cam.position.y) * parallaxScales [i];

				float targetPosX = originalPositions [i].x + parallaxX;
				float targetPosY = originalPositions [i].y + parallaxY;

				parallaxObjects [i].transform.position = new Vector3 (targetPosX, targetPosY, parallaxObjects [i].transform.position.z);
			} else {
				float parallaxX = (lastCamPos.x - cam.position.x) * parallaxScales [i];
				float parallaxY = (lastCamPos.y - cam.position.y) * parallaxScales [i];

				float targetPosX = parallaxObjects [i].transform.position.x + parallaxX;
				float targetPosY = parallaxObjects [i].transform.position.y + parallaxY;

				parallaxObjects [i].transform.position = new Vector3 (targetPosX, targetPosY, parallaxObjects [i].transform.position.z);
			}
		}
		// Recorded after every object has moved, so the next frame's relative change is measured
		// from here.
		lastCamPos = Camera.main.transform.position;
	}
}
