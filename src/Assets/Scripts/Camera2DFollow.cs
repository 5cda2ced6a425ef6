/*
 * Eases the camera toward a target each frame, leading it in the direction it moves along x, and
 * adds a random shake while a timer runs. Each LateUpdate removes last frame's shake, follows the
 * target, then applies a fresh offset, so the shake never builds up in the follow position.
 * ShakeCamera can be called from anywhere; where the main camera has no instance, it adds one
 * marked shake-only so that Start does not look for the player.
 */
using UnityEngine;

public class Camera2DFollow : MonoBehaviour
{
    /*
     * Camera follows the target (the player if none is set) with some look-ahead, and shakes on demand.
     */
    public Transform target;
    public float damping = 5f;
    public float lookAheadFactor = 3f;
    public float lookAheadSpeed = 2f;

    private bool shakeOnly;
    private float offsetZ;
    private float lastTargetX;
    private float lookAhead;
    private float shakeAmount;
    private float shakeTime;
    private Vector3 shakeOffset;
    private Vector3 shakenPosition;

    void Start()
    {
        if (target == null && !shakeOnly)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                target = player.transform;
            }
        }
        if (target != null)
        {
            offsetZ = transform.position.z - target.position.z;
            lastTargetX = target.position.x;
        }
    }

    void LateUpdate()
    {
        Vector3 position = transform.position;
        // The shake is taken off only if nothing else moved the camera since the last frame; the
        // 0.0001 tolerance absorbs float error.
        if (Vector3.Distance(position, shakenPosition) < 0.0001f)
        {
            position -= shakeOffset;
        }

        if (target != null)
        {
            float moveX = target.position.x - lastTargetX;
            lastTargetX = target.position.x;
            // A move of more than 0.001 per frame aims the look-ahead at plus or minus
            // lookAheadFactor, otherwise at 0. The Lerp then closes lookAheadSpeed times deltaTime
            // of the gap, for example 2 times 0.02, which is 4% per frame.
            float wantedLookAhead = Mathf.Abs(moveX) > 0.001f ? lookAheadFactor * Mathf.Sign(moveX) : 0f;
            lookAhead = Mathf.Lerp(lookAhead, wantedLookAhead, lookAheadSpeed * Time.deltaTime);
            Vector3 wanted = target.position + new Vector3(lookAhead, 0, offsetZ);
            position = Vector3.Lerp(position, wanted, damping * Time.deltaTime);
        }

        shakeOffset = Vector3.zero;
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            shakeOffset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
        }
        shakenPosition = position + shakeOffset;
        transform.position = shakenPosition;
    }

    void OnDisable()
    {
        if (Vector3.Distance(transform.position, shakenPosition) < 0.0001f)
        {
            transform.position -= shakeOffset;
        }
        shakeOffset = Vector3.zero;
        shakeTime = 0;
    }

    public static void ShakeCamera(float amount, float duration)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            return;
        }
        Camera2DFollow follow = camera.GetComponent<Camera2DFollow>();
        if (follow == null)
        {
            follow = camera.gameObject.AddComponent<Camera2DFollow>();
            follow.shakeOnly = true;
        }
        follow.shakeAmount = amount;
        follow.shakeTime = duration;
    }
}
