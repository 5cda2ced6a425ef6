/*
 * Pooled score label that flashes random colors while the player is on fire. Disabling it, which
 * is what recycle does, cancels the color cycling. isActive reads the active state that recycle
 * clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class scorePoolObject : MonoBehaviour
{
	private static Vector3[] ratios = new Vector3[4]
	{
		new Vector3(0.5f, 0.5f, 0.5f),
		new Vector3(0.6f, 0.6f, 0.6f),
		new Vector3(0.7f, 0.7f, 0.7f),
		new Vector3(1f, 1f, 1f)
	};

	[SerializeField]
	public Transform _transform;

	[SerializeField]
	public Text _text;

	private static Color[] colors = new Color[6]
	{
		Color.cyan,
		Color.green,
		Color.yellow,
		Color.red,
		Color.white,
		Color.blue
	};

	// Update is called once per frame
	void Update()
	{
	}

	private void OnEnable()
	{
		if (HealthBarGod.GetIsPlayerOnFire())
		{
			// The interval is drawn once per enable, so each label flickers at its own fixed rate
			// between 0.2 and 0.4 seconds.
			InvokeRepeating("RandomColors", 0f, Random.Range(0.2f, 0.4f));
		}
		else
		{
			Debug.Log(this._text.text);
		}
	}

	private void OnDisable()
	{
		CancelInvoke();
	}

	private void RandomColors()
	{
		// Checked again on every tick, so the color stops changing once the fire state ends.
		if (HealthBarGod.GetIsPlayerOnFire())
		{
			GetComponentInChildren<Text>().color = colors[Random.Range(0, colors.Length)];
		}
	}

	public bool isActive()
	{
		return gameObject.activeInHierarchy;
	}

	public void recycle()
	{
		gameObject.SetActive(false);
	}
}
