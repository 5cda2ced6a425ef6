/*
 * Runs full-screen fades and scene loads through one instance kept in a static field, so the
 * static entry points work only after Awake has set it. Fading out raises the alpha of an Image on
 * a tagged loading canvas, then either loads the scene directly or, through fadeOutAndLoad, shows
 * a loading image and loads asynchronously. When a scene arrives, OnLevelWasLoaded disables the
 * tagged player, waits briefly and fades in, and the player is enabled again after the fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FadeController : MonoBehaviour {
	private static FadeController self = null;
	private GameObject loadingCanvas;
	private Image fadeImage;
	private GameObject loadingImage;
	private PlatformerCharacter2D player;
	private AsyncOperation ao;

	void Awake() {
		if (self == null) {
			self = this;
		} else {
			Destroy (gameObject);
		}

		// The fade image must be the canvas's first child and the loading image the fade image's
		// first child.
		if (loadingCanvas == null) {
			loadingCanvas = GameObject.FindGameObjectWithTag ("LoadingCanvas");
		}
		fadeImage = loadingCanvas.transform.GetChild (0).GetComponent<Image> ();
		loadingImage = fadeImage.transform.GetChild (0).gameObject;
	}

	void Start(){
		// Build index 0 starts without a fade-in.
		if (SceneManager.GetActiveScene ().buildIndex != 0) {
			fadeIn ();
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.F)) {
			fadeOutAndLoad ("MAIN MENU");
		}
	}

	public static void fadeIn()
	{
		self.StartCoroutine (self.fadeInEnum ());

	}

	/// <summary>
	/// Lowers alpha by 0.05 every 0.015 s of real time, so an opaque image clears in 20 steps,
	/// about 0.3 s. The 75-step cap ends the loop even if alpha never reaches 0, and real-time
	/// waits keep fades running when Time.timeScale is 0.
	/// </summary>
	IEnumerator fadeInEnum()
	{
		if (loadingImage.activeSelf) {
			loadingImage.SetActive (false);
		}

		fadeImage.enabled = true;

		int i = 0;

		while (i < 75) {
			Color color = fadeImage.color;
			color = new Color(color.r, color.g, color.b, Mathf.Max(color.a - 0.05f, 0.0f));
			fadeImage.color = color;

			if (color.a == 0) {
				break;
			}

			yield return new WaitForSecondsRealtime (0.015f);
			i++;
		}

		// The canvas is hidden only after the fade, and the player is re-enabled one short wait
		// later.
		loadingCanvas.SetActive (false);

		yield return new WaitForSecondsRealtime (0.01f);
		if (player != null) {
			player.Enable (true);
		}
	}

	public static void fadeOut()
	{
		self.StartCoroutine (self.fadeOutEnum (null));
	}

	public static void fadeOut(string level)
	{
		self.StartCoroutine (self.fadeOutEnum (level));
	}

	public static void loadLevel(string level)
	{
		fadeOut (level);
	}

	public static void loadCurrentLevel()
	{
		fadeOut (SceneManager.GetActiveScene().name);
	}

	public static void loadLvl(string level)
	{
		fadeOut (level);
	}

	public void Quit()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Raises alpha in 0.05 steps until it reaches 1. With a null level it only darkens the screen
	/// and loads nothing.
	/// </summary>
	IEnumerator fadeOutEnum(string level)
	{
		loadingCanvas.SetActive (true);
		Color color = fadeImage.color;

		while(fadeImage.color.a < 1)
		{
			color = new Color(color.r, color.g, color.b, Mathf.Min(color.a + 0.05f, 1.0f));
			fadeImage.color = color;
			yield return new WaitForSecondsRealtime(0.015f);
			color = fadeImage.color;
		}
		yield return new WaitForSecondsRealtime (0.01f);
		if (level != null) {
			SceneManager.LoadScene (level);
		}
	}

	/// <summary>
	/// Tries three component types on the object tagged Player and disables whichever is found, so
	/// it stays still during the fade-in.
	/// </summary>
	public void OnLevelWasLoaded() {
		player = null;
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlatformerCharacter2D> ();
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player").GetComponent<TutorialPlayerController> ();
		}
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player").GetComponent<MelveriaBoss> ();
		}

		if (player != null) {
			player.Enable (false);
		}

		StartCoroutine (waitToFadeIn ());
	}

	IEnumerator waitToFadeIn()
	{
		yield return new WaitForEndOfFrame ();
		// This wait uses scaled time, unlike the fades.
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForEndOfFrame ();
		fadeIn ();
	}

	public static void fadeOutAndLoad(string level)
	{
		self.StartCoroutine (self.fadeToLoad (level));
	}

	public static void fadeOutAndLoad(int level)
	{
		self.StartCoroutine (self.fadeToLoad (level));
	}

	IEnumerator fadeToLoad(string level)
	{
		loadingCanvas.SetActive (true);
		Color color = fadeImage.color;

		while(fadeImage.color.a < 1)
		{
			color = new Color(color.r, color.g, color.b, Mathf.Min(color.a + 0.05f, 1.0f));
			fadeImage.color = color;
			yield return new WaitForSecondsRealtime(0.015f);
			color = fadeImage.color;
		}
		yield return new WaitForSecondsRealtime (0.01f);

		loadingImage.SetActive (true);

		if (level != null) {
			StartCoroutine (LoadLevelInBackground (level));
		}
	}

	IEnumerator fadeToLoad(int level)
	{
		loadingCanvas.SetActive (true);
		Color color = fadeImage.color;

		while(fadeImage.color.a < 1)
		{
			color = new Color(color.r, color.g, color.b, Mathf.Min(color.a + 0.05f, 1.0f));
			fadeImage.color = color;
			yield return new WaitForSecondsRealtime(0.015f);
			color = fadeImage.color;
		}
		yield return new WaitForSecondsRealtime (0.01f);

		loadingImage.SetActive (true);

		StartCoroutine (LoadLevelInBackground (level));
	}

	IEnumerator LoadLevelInBackground(string level)
	{
		yield return new WaitForSecondsRealtime (1);
		ao = SceneManager.LoadSceneAsync(level);
		// Unity holds an async load at progress 0.9 while activation is disallowed. The loop then
		// allows activation and yields each frame until loading finishes.
		ao.allowSceneActivation = false;

		while (!ao.isDone)
		{
			if (ao.progress == 0.9f)
			{
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}

	IEnumerator LoadLevelInBackground(int level)
	{
		yield return new WaitForSecondsRealtime (1);
		ao = SceneManager.LoadSceneAsync(level);
		ao.allowSceneActivation = false;

		while (!ao.isDone)
		{
			if (ao.progress == 0.9f)
			{
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
}
