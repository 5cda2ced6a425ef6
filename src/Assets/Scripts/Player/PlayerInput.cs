/*
 * Turns each left mouse press into a message to this GameObject's components: a press in the left
 * 30% of the screen sends Jump, and any other press sends Fire with the world point under the
 * cursor.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{

    private Camera mainCam;
    // Use this for initialization
    void Start()
    {
        mainCam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (MouseLessThanScreenX(0.3f))
            {
                // With DontRequireReceiver, nothing fails when no component here handles the
                // message.
                SendMessage("Jump", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // The plane is z = 0, so Fire gets a target in the 2D play plane.
                Plane gPlane = new Plane(-Vector3.forward, Vector3.zero);
                float distance = 0;
                Ray ray = mainCam.ScreenPointToRay(Input.mousePosition);

                if (gPlane.Raycast(ray, out distance))
                {
                    Vector3 target = ray.GetPoint(distance);
                    SendMessage("Fire", target, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Example: on a 1000-pixel-wide screen with fraction 0.3, a press at x 299 counts and a press
    /// at x 300 does not.
    /// </summary>
    private bool MouseLessThanScreenX(float fraction)
    {
        return Input.mousePosition.x < Screen.width * fraction;
    }
}
