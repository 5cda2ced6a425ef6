/*
 * Each frame, copies the target's x into this position, keeps its own y and z, then adds offset.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
    /*
     * Camera follows the target's xAxis.
     */
    public Transform target;
    public Vector3 offset;

	void Start () {

	}

	void Update () {
        if (target != null) {
           transform.position = new Vector3(target.position.x, transform.position.y, transform.position.z) + offset;
        }
	}
}
