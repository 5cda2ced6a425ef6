// Stand-in for the Unity engine (UnityEngine): orthographic camera looking down +z, Ray and Plane.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Setting this to false changes nothing here because every projection below is
        /// orthographic, while Unity would switch to a perspective projection.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all.ToArray())
                {
                    if (go.activeInHierarchy && go.CompareTag("MainCamera"))
                    {
                        foreach (Camera c in go.GetComponents<Camera>())
                        {
                            if (c.enabled)
                            {
                                return c;
                            }
                        }
                    }
                }
                return null;
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        internal Bounds ViewBounds()
        {
            Vector3 p = transform.position;
            return new Bounds(new Vector3(p.x, p.y, 0f), new Vector3(orthographicSize * 2f * aspect, orthographicSize * 2f, float.MaxValue));
        }

        /// <summary>
        /// The camera's rotation is ignored and the view is assumed to look along +z, while Unity
        /// applies the camera's full transform.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            float h = orthographicSize * 2f;
            return new Vector3(p.x + (v.x - 0.5f) * h * aspect, p.y + (v.y - 0.5f) * h, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            float h = orthographicSize * 2f;
            return new Vector3((w.x - p.x) / (h * aspect) + 0.5f, (w.y - p.y) / h + 0.5f, w.z - p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        /// <summary>
        /// The ray always points along +z whatever the camera's rotation, while in Unity it follows
        /// the camera's forward direction.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 s)
        {
            s.z = nearClipPlane;
            return new Ray(ScreenToWorldPoint(s), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(along) < 1e-6f)
            {
                enter = 0f;
                return false;
            }
            enter = (-Vector3.Dot(ray.origin, normal) - distance) / along;
            return enter > 0f;
        }
    }
}
