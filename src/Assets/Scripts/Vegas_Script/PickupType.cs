/*
 * Kinds of collectible pickup; values run from 0 (Weapon) to 4 (Life).
 */
using UnityEngine;

public enum PickupType
{
	Weapon,
	Powerup,
	Pinecone,
	Health,
	Life
}
