/*
 * Moves the player in the boss level: Start brings it onto the stage from the left, and Jump gives
 * it up to maxJumps jumps before it touches ground again. Update recomputes grounded every frame,
 * and each grounded frame refills the jumps.
 */
using UnityEngine;
using System.Collections;

public class PlayerJumpBoss : MonoBehaviour {

    public float jumpHeight;
    public int maxJumps;
    public float stageLeftPos;

    bool grounded;
    int jumpsAllowed;
    Rigidbody2D body;
    Transform groundCheck;

    // Use this for initialization
    void Start () {
        groundCheck = transform.Find("groundCheck");
        body = GetComponent<Rigidbody2D>();
        // The entrance coroutine needs body, so body must be set first.
        StartCoroutine("EnterStageLeft");
	}
	
	// Update is called once per frame
	void Update () {
        CheckGrounded();
    }

    IEnumerator EnterStageLeft()
    {
        // The body is kinematic during the entrance so physics does not move it while it is
        // translated by hand.
        body.isKinematic = true;
        while (transform.position.x < stageLeftPos)
        {
            // The player moves 3 units per second to the right until it reaches stageLeftPos.
            transform.Translate(Time.deltaTime * 3, 0, 0);
            yield return new WaitForSeconds(0);
        }
        // The x is snapped to stageLeftPos because the last step can overshoot it.
        transform.position = new Vector3(stageLeftPos, transform.position.y, transform.position.z);
        body.isKinematic = false;
    }

    void CheckGrounded()
    {
        // A line is cast from the player to its groundCheck child, checking only the Ground layer.
        grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));      
        if (grounded)
        {
            jumpsAllowed = maxJumps;
        }
    }

    void Jump()
    {
        if(jumpsAllowed > 0)
        {
            // This sets the whole velocity, so any horizontal speed is lost.
            body.velocity = new Vector2(0, jumpHeight);
            jumpsAllowed--;
        }
    }
}
