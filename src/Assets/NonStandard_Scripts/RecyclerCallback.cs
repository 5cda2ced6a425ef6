/*
 * Watches one recycled element. On each physics step it checks whether the tagged player is more
 * than the recycler's MAX_DISTANCE plus the sprite width to its right. If so, it rerolls the
 * sprite when a SpriteRandomizer is attached and asks the SpriteRecycler to move the element
 * ahead.
 */
using UnityEngine;

internal class RecyclerCallback : MonoBehaviour
{
	private SpriteRecycler callback;

	private int id;

	[SerializeField]
	private static GameObject player;

	private SpriteRandomizer randomizer;

	private void Start()
	{
		randomizer = GetComponent<SpriteRandomizer>();
		// The player is looked up once, and every instance shares it through the static field.
		if (player == null)
		{
			player = GameObject.FindWithTag("Player");
		}
	}

	public void setCallback(SpriteRecycler callback)
	{
		this.callback = callback;
	}

	public void setSpriteWidth(float width)
	{
		spriteWidth = width;
	}

	public void setID(int i)
	{
		id = i;
	}

	public void FixedUpdate()
	{
		if (player.transform.position.x - transform.position.x > callback.MAX_DISTANCE + spriteWidth)
		{
			if (randomizer != null)
			{
				randomizer.randomize();
			}
			callback.leftFrame(id);
		}
	}

	private float spriteWidth = 30f;
}
