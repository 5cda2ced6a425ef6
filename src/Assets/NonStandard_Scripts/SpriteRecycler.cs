/*
 * Builds an endless row of copies of a prefab. Start places elementsCount instances side by side,
 * spaced by the prefab's rendered width plus an optional buffer. It gives each instance a
 * RecyclerCallback that holds its list index. When a callback reports that its element has fallen
 * behind the player, recycle moves that element just past the one moved most recently, so the row
 * keeps extending ahead.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRecycler : MonoBehaviour
{
	[SerializeField]
	public GameObject recyclerPrefab;

	[SerializeField]
	public int elementsCount = 3;

	[SerializeField]
	public Vector3 startingPosition;

	[SerializeField]
	private float buffer;

	[SerializeField]
	private bool hasBuffer;

	private List<GameObject> objects;

	private float spriteWidth;

	/// <summary>
	/// Index of the rightmost element; Start sets it to the last one built.
	/// </summary>
	private int lastRecycledIndex = -1;

	public int MAX_DISTANCE = 100;

	private void Awake()
	{
	}

	private void Start()
	{
		if (hasBuffer)
		{
			spriteWidth = recyclerPrefab.GetComponent<Renderer>().bounds.size.x + buffer;
		}
		else
		{
			spriteWidth = recyclerPrefab.GetComponent<Renderer>().bounds.size.x;
		}
		objects = new List<GameObject>();
		for (int i = 0; i < elementsCount; i++)
		{
			GameObject element = Object.Instantiate(recyclerPrefab);
			element.transform.parent = transform;
			element.transform.position = new Vector3(startingPosition.x + i * spriteWidth, startingPosition.y, startingPosition.z);
			RecyclerCallback recyclerCallback = element.AddComponent<RecyclerCallback>();
			recyclerCallback.setCallback(this);
			recyclerCallback.setSpriteWidth(spriteWidth);
			recyclerCallback.setID(i);
			objects.Add(element);
		}
		lastRecycledIndex = elementsCount - 1;
	}

	private void Update()
	{
	}

	public void leftFrame(int i)
	{
		recycle(i);
	}

	/// <summary>
	/// Example: three elements of width 10 from x 0 sit at 0, 10 and 20. When element 0 leaves, it
	/// moves to 30 and becomes the last; element 1 then goes to 40.
	/// </summary>
	private void recycle(int i)
	{
		GameObject element = objects[i];
		float x = objects[lastRecycledIndex].transform.position.x;
		element.transform.position = new Vector3(x + spriteWidth, objects[0].transform.position.y, startingPosition.z);
		lastRecycledIndex = i;
	}
}
