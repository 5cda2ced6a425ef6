/*
 * Picks a random sprite from the list on Start and again on each randomize call; the list needs at
 * least one sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRandomizer : MonoBehaviour
{
	[SerializeField]
	public List<Sprite> sprites;

	private SpriteRenderer spriteRenderer;

	public void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	public void Start()
	{
		spriteRenderer.sprite = sprites[Random.Range(0, sprites.Count)];
	}

	public void randomize()
	{
		// The int Range excludes its upper bound; for 3 sprites it gives 0..89, and the modulo
		// maps that back to 0..2.
		int index = Random.Range(0, sprites.Count * 30) % sprites.Count;
		Sprite sprite = sprites[index];
		spriteRenderer.sprite = sprite;
	}
}
