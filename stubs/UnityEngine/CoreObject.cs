// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public string name
        {
            get { Component c = this as Component; return c != null && (object)c.gameObject != null ? c.gameObject.name : objectName; }
            set { Component c = this as Component; if (c != null && (object)c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// This stub gives only the name, unlike Unity, which also appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, position, rotation); }
        public static Object Instantiate(Object original) { return Clone(original, null, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Runner.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        public static void DestroyImmediate(Object obj) { Runner.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        // Clones the whole hierarchy of the original with every component and its serialized fields; references inside point at the clones.
        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            Runner.awakeHeld++;
            GameObject copy = CloneObject(root, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = root.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Runner.awakeHeld--;
            Runner.AwakePending();
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
                copy.Attach(cc);
                Runner.Wake(cc);
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CloneObject(child.gameObject, map, pairs).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || engine;
                    if (!serialized || f.IsNotSerialized || f.IsInitOnly || f.Name.Contains("k__BackingField") && !engine)
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null)
            {
                return null;
            }
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array copy = Array.CreateInstance(value.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool keepOnLoad;
        internal bool isAsset;

        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf
        {
            get { return activeSelf_; }
            internal set { activeSelf_ = value; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf_)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            transform.Collect(tree);
            List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
            activeSelf_ = value;
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject go = tree[i];
                if (before[i] == go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (value)
                    {
                        Runner.Wake(c);
                    }
                    else if (b != null)
                    {
                        if (b.enabled_ && b.awoken)
                        {
                            Runner.Message(b, "OnDisable");
                        }
                        MonoBehaviour mb = b as MonoBehaviour;
                        if (mb != null)
                        {
                            mb.StopAllCoroutines();
                        }
                    }
                }
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Runner.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<GameObject> tree = new List<GameObject>();
            transform.Collect(tree);
            List<T> found = new List<T>();
            foreach (GameObject go in tree)
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !c.Equals(null))
                {
                    return c;
                }
            }
            return default(T);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    received |= Runner.Message(c, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// This stub compares a name containing '/' as a whole name, unlike Unity, which reads it
        /// as a path in the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return all.Find(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.Find(g => g.activeInHierarchy && g.tag == tag);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner.transform; } }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public bool CompareTag(string tag) { return owner.tag == tag; }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (value == enabled_)
                {
                    return;
                }
                enabled_ = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    Runner.Message(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal List<KeyValuePair<string, float[]>> invokes = new List<KeyValuePair<string, float[]>>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Runner.coroutines.Add(co);
            co.Resume();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Runner.FindMethod(GetType(), methodName);
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
            if (co != null)
            {
                co.methodName = methodName;
            }
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Runner.coroutines.FindAll(c => c.owner == this && c.methodName == methodName))
            {
                co.done = true;
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Runner.coroutines.FindAll(c => c.owner == this && c.routine == routine))
            {
                co.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Runner.coroutines.FindAll(c => c.owner == this))
            {
                co.done = true;
            }
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new KeyValuePair<string, float[]>(methodName, new float[] { Time.time + time, repeatRate }));
        }

        public void CancelInvoke() { invokes.Clear(); }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }


    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
