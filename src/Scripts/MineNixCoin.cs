/*
 * Stores a song number, set in the inspector or by setSongNumber, and can switch off its own
 * circle collider while returning that number.
 */
using UnityEngine;

public class MineNixCoin : MonoBehaviour
{
    private CircleCollider2D coll;
    [SerializeField] private int songNumber;

    private void Awake()
    {
        coll = GetComponent<CircleCollider2D>();
    }

    public int getSongNumber()
    {
        return songNumber;
    }

    public int getSongNumberAndDestroy()
    {
        coll.enabled = false;
        return songNumber;
    }

    public void setSongNumber(int i)
    {
        songNumber = i;
    }
}
