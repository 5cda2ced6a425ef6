/*
 * Moves the camera toward the nearest object tagged with snappingNodeTag, and while the left mouse
 * button is held it pans by mouse drag instead. The nearest node is cached and found again after
 * each release, so the camera settles on whichever node is nearest where the drag ended.
 */
using UnityEngine;
using System.Linq;

public class NodeSnappingCamera : MonoBehaviour {

    private bool touch;
    private GameObject nearestCameraSnappingNode;

    [SerializeField]
    private string snappingNodeTag = "CameraSnappingNode";

    Vector3 DesiredMousePos = Vector3.zero;

    void Update() {
        //If the game isn't being touched, apply the normal snapping effect 
        if (!touch)
        {
            if (nearestCameraSnappingNode == null)
            {
                GameObject[] nodes = GameObject.FindGameObjectsWithTag(snappingNodeTag);
                
                // With no tagged nodes, the script disables itself so the search is not repeated
                // every frame.
                if (nodes.Length == 0)
                {
                    Debug.LogWarning("No camera snapping nodes in the scene, disabling script...");
                    enabled = false;
                    return;
                }

                GameObject min = nodes[0];

                foreach (GameObject point in nodes)
                {
                    if (Vector3.Distance(point.transform.position, gameObject.transform.position) <
                        Vector3.Distance(min.transform.position, gameObject.transform.position))
                    {
                        min = point;
                    }
                }

                nearestCameraSnappingNode = min;
            }
            

            // Closes a fraction of the remaining distance each frame, Time.deltaTime * 8, e.g.
            // about 0.13 at 60 fps.
            transform.position = Vector3.Lerp(transform.position, nearestCameraSnappingNode.transform.position, Time.deltaTime * 8f);
            
            if (Input.GetMouseButton(0))
            {
                touch = true;

                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                DesiredMousePos = mousePosition;
            }
        }

        //If the game is being touched, applythe panning effect on the x axis
        if (touch)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            
            // DesiredMousePos is the grab point in world space, and shifting by it minus the
            // current mouse world point keeps the grabbed point under the cursor.
            transform.position += DesiredMousePos - mousePosition;

            //Stops the game from transitioning immediately to the other snapping node on touch
            if (!Input.GetMouseButton(0))
            {
                touch = false;
                nearestCameraSnappingNode = null;
            }
        }
    }
}
