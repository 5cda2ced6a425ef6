/*
 * Smoothly trails the Player-tagged object, found once in Awake, at that object's position plus
 * offset.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	public Vector3 offset;
    private Transform player;
    private float animationConstant = 1f;

    void Awake()
    {
        try
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;

        } catch (System.Exception) {
            Debug.LogWarning("No 'Player' Tag detected, camera will not follow anything.");
            player = null;
        }
    }

    // Update is called once per frame
    void Update () {
        if (player == null)
        {
            return;
        }
        // Each frame covers deltaTime times animationConstant of the remaining gap, about 1.6% at
        // 60 fps, so the motion eases out.
        transform.position = Vector3.Lerp(transform.position, player.position + offset, Time.deltaTime * animationConstant);
	}
}
