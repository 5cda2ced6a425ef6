/*
 * Flips this object's active state each time ChangeActive is called.
 */
using UnityEngine;

public class WarningText : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void ChangeActive()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
