/*
 * Pins this object's local y to 2.2 while the assigned Player is at or below y 5. Above that
 * height it leaves the position unchanged.
 */
using UnityEngine;

public class FocalPointFollow : MonoBehaviour
{
    [SerializeField]
    private Transform Player;
	
	// Update is called once per frame
	void Update ()
    {
        if(Player.position.y <= 5)
        {
            transform.localPosition = new Vector2(transform.localPosition.x, 2.2f);
        } else
        {
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
        }
	}
}
