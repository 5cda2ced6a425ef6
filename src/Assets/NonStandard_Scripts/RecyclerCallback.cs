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
		randomizer = base.gameObject.GetComponent<SpriteRandomizer>();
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
		SPRITE_WIDTH = width;
	}

	public void setID(int i)
	{
		id = i;
	}

	public void FixedUpdate()
	{
		if (player.transform.position.x - base.transform.position.x > (float)callback.MAX_DISTANCE + SPRITE_WIDTH)
		{
			if (randomizer != null)
			{
				randomizer.randomize();
			}
			callback.leftFrame(id);
		}
	}

	private float SPRITE_WIDTH = 30f;
}
