// Stand-in for the Unity engine (UnityEngine): plain 2D physics (bodies, box-shaped colliders, contact messages, queries).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public float drag;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal float torque;
        [NonSerialized] Vector3 lastLocal, lastWorld;
        [NonSerialized] bool placed;

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
            set
            {
                constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation
                    : constraints & ~RigidbodyConstraints2D.FreezeRotation;
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                this.force += force;
            }
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(transform.rotation * (Vector3)relativeForce, mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                // An impulse torque here divides by mass and turns the result into degrees, while
                // Unity divides by the body's rotational inertia.
                angularVelocity += torque / mass * Mathf.Rad2Deg;
            }
            else
            {
                this.torque += torque;
            }
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                velocity *= 1f / (1f + dt * drag);
                angularVelocity += torque / mass * Mathf.Rad2Deg * dt;
            }
            force = Vector2.zero;
            torque = 0f;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                velocity.x = 0f;
            }
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                velocity.y = 0f;
            }
            if (freezeRotation)
            {
                angularVelocity = 0f;
            }
            // A body moves in world space: a parent's motion does not drag it, a script's move of it counts.
            Vector3 pos = placed && transform.localPosition == lastLocal ? lastWorld : transform.position;
            transform.position = pos + (Vector3)(velocity * dt);
            lastLocal = transform.localPosition;
            lastWorld = transform.position;
            placed = true;
            if (angularVelocity != 0f)
            {
                transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 scale = new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
                Vector2 min, max;
                LocalBox(out min, out max);
                // The box ignores the transform's rotation, so a turned collider keeps an upright
                // box; Unity's bounds enclose the rotated shape.
                Vector3 center = transform.position + new Vector3((min.x + max.x) / 2f * s.x, (min.y + max.y) / 2f * s.y, 0f);
                return new Bounds(center, new Vector3((max.x - min.x) * scale.x, (max.y - min.y) * scale.y, 0f));
            }
        }

        internal virtual void LocalBox(out Vector2 min, out Vector2 max)
        {
            min = offset - Vector2.one / 2f;
            max = offset + Vector2.one / 2f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void LocalBox(out Vector2 min, out Vector2 max)
        {
            min = offset - size / 2f;
            max = offset + size / 2f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void LocalBox(out Vector2 min, out Vector2 max)
        {
            // A circle becomes its square box here, so contacts and queries can hit its corners,
            // where Unity's round shape would not.
            min = offset - Vector2.one * radius;
            max = offset + Vector2.one * radius;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points;

        internal override void LocalBox(out Vector2 min, out Vector2 max)
        {
            base.LocalBox(out min, out max);
            if (points == null || points.Length == 0)
            {
                return;
            }
            min = max = points[0];
            foreach (Vector2 p in points)
            {
                min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
            }
            min += offset;
            max += offset;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;

        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public float fraction;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        const float Contact = 0.01f;

        /// <summary>
        /// Each collider is tested by its box here, not by its true shape as in Unity.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                Vector2 nearest = new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
                if ((nearest - point).sqrMagnitude <= radius * radius)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Hits are tested against axis-aligned boxes, and no surface normal is set, unlike Unity's
        /// RaycastHit2D.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            Vector2 d = end - start;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                float t0 = 0f, t1 = 1f;
                if (Slab(start.x, d.x, b.min.x, b.max.x, ref t0, ref t1) && Slab(start.y, d.y, b.min.y, b.max.y, ref t0, ref t1) && t0 < bestT)
                {
                    bestT = t0;
                    best.collider = c;
                    best.fraction = t0;
                    best.point = start + d * t0;
                    best.distance = d.magnitude * t0;
                }
            }
            return best;
        }

        static bool Slab(float s, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Mathf.Abs(d) < 1e-8f)
            {
                return s >= min && s <= max;
            }
            float a = (min - s) / d, b = (max - s) / d;
            t0 = Mathf.Max(t0, Mathf.Min(a, b));
            t1 = Mathf.Min(t1, Mathf.Max(a, b));
            return t0 <= t1;
        }

        static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                {
                    foreach (Collider2D c in go.GetComponents<Collider2D>())
                    {
                        if (c.enabled)
                        {
                            list.Add(c);
                        }
                    }
                }
            }
            return list;
        }

        static bool Dynamic(Rigidbody2D rb)
        {
            return rb != null && !rb.isKinematic;
        }

        /// <summary>
        /// Unlike Unity, solids only stop a dynamic body landing on a top from above: overlaps from
        /// the side or below are not pushed apart. Only enter messages are sent, with no exit or
        /// stay messages.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Rigidbody2D rb in go.GetComponents<Rigidbody2D>())
                    {
                        rb.Step(dt);
                    }
                }
            }

            List<Collider2D> cols = Colliders(-1);
            Rigidbody2D[] bodies = cols.ConvertAll(c => c.attachedRigidbody).ToArray();
            Bounds[] box = cols.ConvertAll(c => c.bounds).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null || ra != null && ra == rb || a.gameObject == b.gameObject || !Touch(box[i], box[j]))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Dynamic(ra) && !Dynamic(rb))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!trigger)
                    {
                        if (Dynamic(ra) && !Dynamic(rb))
                        {
                            Land(ra, i, j, cols, bodies, box);
                        }
                        else if (Dynamic(rb) && !Dynamic(ra))
                        {
                            Land(rb, j, i, cols, bodies, box);
                        }
                    }
                    if (touching.Contains((a, b)) || touching.Contains((b, a)))
                    {
                        continue;
                    }
                    if (trigger)
                    {
                        messages.Add(() => Pair(a, ra, b, rb, "OnTriggerEnter2D", b, a));
                    }
                    else
                    {
                        messages.Add(() => Pair(a, ra, b, rb, "OnCollisionEnter2D", new Collision2D { collider = b, rigidbody = rb },
                            new Collision2D { collider = a, rigidbody = ra }));
                    }
                }
            }
            touching = now;
            foreach (Action send in messages)
            {
                send();
            }
        }

        static bool Touch(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x + Contact && b.min.x <= a.max.x + Contact
                && a.min.y <= b.max.y + Contact && b.min.y <= a.max.y + Contact;
        }

        // A falling body whose middle is above a solid's top is set on that top.
        static void Land(Rigidbody2D body, int i, int j, List<Collider2D> cols, Rigidbody2D[] bodies, Bounds[] box)
        {
            float top = box[j].max.y;
            if (body.velocity.y > 0f || box[i].center.y < top || box[i].min.y >= top)
            {
                return;
            }
            body.transform.position += new Vector3(0f, top - box[i].min.y, 0f);
            body.velocity.y = 0f;
            for (int k = 0; k < cols.Count; k++)
            {
                if (bodies[k] == body)
                {
                    box[k] = cols[k].bounds;
                }
            }
        }

        // Both sides hear of a contact, even if the first one's message disables its collider (Weapon and BasicEnemy both do);
        // a contact whose collider an earlier contact's message of this step disabled sends nothing.
        static void Pair(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb, string message, object toA, object toB)
        {
            if (a.isActiveAndEnabled && b.isActiveAndEnabled)
            {
                Send(a, ra, message, toA);
                Send(b, rb, message, toB);
            }
        }

        static void Send(Collider2D self, Rigidbody2D body, string message, object other)
        {
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != self.gameObject)
            {
                body.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
