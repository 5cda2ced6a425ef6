using UnityEngine;

public class AnimatorLayerController : MonoBehaviour
{
}
