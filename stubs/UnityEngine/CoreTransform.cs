// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform (rotations are full quaternions; the game turns about z).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 localPosition_;
        internal Quaternion localRotation_ = Quaternion.identity;
        internal Vector3 localScale_ = Vector3.one;
        [System.NonSerialized] internal Transform parent_;
        [System.NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPosition_; }
            set { localPosition_ = value; }
        }

        public Vector3 localScale
        {
            get { return localScale_; }
            set { localScale_ = value; }
        }

        public Vector3 position
        {
            get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
            set { localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
            set { localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation_.eulerAngles; }
            set { localRotation_ = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_); }
        }

        // Setting right turns the object about z so that its x axis points that way (a 2D game).
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.AngleAxis(Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg, Vector3.forward); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent
        {
            get { return parent_; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return parent_ == null ? this : parent_.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// A root object always reports 0 here, while Unity gives its place among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() { return parent_ == null ? 0 : parent_.children.IndexOf(this); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parent_ != null)
            {
                parent_.children.Remove(this);
            }
            parent_ = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale_ = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        /// <summary>
        /// Adds directly to localPosition and ignores the object's rotation, while Unity's default
        /// Space.Self moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition_ += translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public void Rotate(Vector3 eulers) { localRotation_ = localRotation_ * Quaternion.Euler(eulers); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal void Collect(List<GameObject> tree)
        {
            tree.Add(gameObject);
            foreach (Transform c in children)
            {
                c.Collect(tree);
            }
        }
    }

    /// <summary>
    /// offsetMin and offsetMax are plain stored fields that move nothing here, while in Unity they
    /// are derived from the anchors and sizeDelta and reshape the rectangle.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}
