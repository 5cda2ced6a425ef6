/*
 * Resets timeScale to 1 and pushes a menu character rightward with one impulse at Start. SpeedUp
 * adds a further impulse along the given direction. SlowDown drops drag to 0.5 for two seconds,
 * then sets it to 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class menuMelveriaMovement : MonoBehaviour {

    Rigidbody2D rb;
	// Use this for initialization
	void Awake ()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    //makes chara running across balcony
    void Start()
    {
        Time.timeScale = 1;
        rb.AddForce(Vector2.right * 20, ForceMode2D.Impulse);
    }

    #region ADPATATIONS TO CAM AND GAME SPEED
    public void SpeedUp(Vector2 direction, float duration)
    {
        rb.AddForce(direction * 10, ForceMode2D.Impulse);
    }

    IEnumerator SpeedUpMore()
    {
        yield return new WaitForEndOfFrame();
    }

    public void SlowDown()
    {
        StartCoroutine(SlowDownMore());
    }

    IEnumerator SlowDownMore()
    {
        rb.drag = .5f;
        yield return new WaitForSeconds(2);
        rb.drag = 2f;
    }
    #endregion
}
