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
		base.gameObject.SetActive(!base.gameObject.activeSelf);
	}
}
