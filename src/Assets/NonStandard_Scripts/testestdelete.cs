/*
 * Empty component with no-op Start and Update; it has no behavior.
 */
using UnityEngine;

public class testestdelete : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
