// Stand-in for the Unity engine (UnityEngine): Animator parameters (no clips run).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [System.NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [System.NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
        [System.NonSerialized] Dictionary<string, int> ints = new Dictionary<string, int>();

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public float GetFloat(string name)
        {
            float v;
            return floats.TryGetValue(name, out v) ? v : 0f;
        }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public int GetInteger(string name)
        {
            int v;
            return ints.TryGetValue(name, out v) ? v : 0;
        }

        public void SetInteger(string name, int value) { ints[name] = value; }

        /// <summary>
        /// Triggers are stored as bools that stay set until ResetTrigger, while in Unity a
        /// transition consumes them.
        /// </summary>
        public void SetTrigger(string name) { bools[name] = true; }

        public void ResetTrigger(string name) { bools[name] = false; }
    }
}
