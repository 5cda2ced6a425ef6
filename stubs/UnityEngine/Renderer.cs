// Stand-in for the Unity engine (UnityEngine): bounds, renderers with visibility in the main camera, sprites, materials, particle systems (no pixels).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size / 2f;
        }

        public Vector3 size
        {
            get { return extents * 2f; }
            set { extents = value / 2f; }
        }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 point)
        {
            Vector3 lo = min, hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }

        public bool Intersects(Bounds other)
        {
            Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
            return lo.x <= ohi.x && olo.x <= hi.x && lo.y <= ohi.y && olo.y <= hi.y && lo.z <= ohi.z && olo.z <= hi.z;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 v;
            return offsets.TryGetValue(name, out v) ? v : Vector2.zero;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public Material[] materials = { new Material() };
        [NonSerialized] bool wasVisible;

        public Material material
        {
            // Unity's getter makes and returns a copy of the material; this one returns the
            // array's first entry itself.
            get { return materials[0]; }
            set { materials[0] = value; }
        }

        /// <summary>
        /// Unity's renderer bounds come from the drawn sprite or mesh; this box is just the lossy
        /// scale around the position.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0f));
            }
        }

        public bool isVisible
        {
            get
            {
                // Only the main camera counts here; Unity's isVisible also counts other cameras,
                // including the scene view.
                Camera cam = Camera.main;
                return enabled && gameObject.activeInHierarchy && cam != null && cam.ViewBounds().Intersects(bounds);
            }
        }

        internal static void UpdateVisibility()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (Renderer r in go.GetComponents<Renderer>())
                {
                    bool now = r.isVisible;
                    if (now != r.wasVisible)
                    {
                        r.wasVisible = now;
                        if (r.enabled && go.activeInHierarchy)
                        {
                            go.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Pause() { isPlaying = false; }

        public void Stop() { isPlaying = false; }
    }
}
