/*
 * Turns the wheel by turnSpeed degrees each physics step while its first eight children turn back
 * by the same amount locally, keeping the cars upright.
 */
using UnityEngine;

public class FerrisWheel : MonoBehaviour {

    [SerializeField]
    private float turnSpeed = .5f;
    private Transform[] cars = new Transform[8];
    
	// Use this for initialization
	void Awake ()
    {
		// This needs at least eight children.
		for(int i = 0; i < cars.Length; i ++)
        {
            cars[i] = transform.GetChild(i);
        }
	}

    // Update is called once per frame
    void FixedUpdate ()
    {
        transform.eulerAngles += new Vector3(0, 0, turnSpeed);

        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].localEulerAngles -= new Vector3(0, 0, turnSpeed);
        }
    }
}
