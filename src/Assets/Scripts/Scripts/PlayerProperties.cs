/*
 * Stores which of three forms the player is in, set per object.
 */
using UnityEngine;

public class PlayerProperties : MonoBehaviour {

	public PlayerState playerState;

	public enum PlayerState
	{
		MelveriaUnarmed,
		MelveriaArmed,
		MelveriaBig
	};

}
