/*
 * Moves a UI image along a wave path while it fades in and out in a repeating cycle. Update
 * advances the path only while on is true. ShowWave fades in, holds for 1.3 to 2 seconds, clears
 * on, fades out and restarts itself. A player trigger can clear on early, which freezes the
 * motion.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Waves : MonoBehaviour
{
	public float amplitudeX = 1049f;

	public float amplitudeY = 7.16f;

	public float omegaX = 0.1f;

	public float omegaY = 0.3f;

	public float index;

	private bool on = true;

	private Image image;

	private Color alpha;

	private void Start()
	{
		image = GetComponent<Image>();
		image.color = new Vector4(image.color.r, image.color.g, image.color.b, 0f);
		StartCoroutine(ShowWave());
	}

	private void Update()
	{
		if (on)
		{
			index += Time.deltaTime;
			float x = amplitudeX * Mathf.Cos(omegaX * index);
			// Abs keeps y at or above zero, so the image bounces instead of dipping below its
			// origin.
			float y = Mathf.Abs(amplitudeY * Mathf.Sin(omegaY * index));
			transform.localPosition = new Vector3(x, y, 0f);
		}
	}

	private IEnumerator FadeTo(float aValue, float aTime)
	{
		float alpha = image.color.a;
		// t grows by deltaTime/aTime, so it reaches 1 after aTime seconds; the line after the loop
		// then sets the exact target alpha.
		for (float t = 0f; t < 1f; t += Time.deltaTime / aTime)
		{
			Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
			image.color = newColor;
			yield return null;
		}
		image.color = new Color(1f, 1f, 1f, aValue);
	}

	private IEnumerator ShowWave()
	{
		on = true;
		while (on)
		{
			StartCoroutine(FadeTo(0.9f, 0.5f));
			yield return new WaitForSeconds(Random.Range(1.3f, 2f));
			on = false;
		}
		StartCoroutine(FadeTo(0f, 0.5f));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(ShowWave());
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			on = false;
		}
	}
}
