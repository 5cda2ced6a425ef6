// Stand-in for the Unity engine (UnityEngine): the frame loop that plays a scene, messages, coroutines, Time and scenes.
// Runner is the stand-in's own API for whoever plays a scene (the example, the tests): Reset, Step, Run and the input of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Runner
    {
        /// <summary>
        /// Each frame adds exactly 0.02 seconds of game time, however long it takes to run, whereas
        /// a Unity frame lasts as long as it really takes.
        /// </summary>
        public const float FrameTime = 0.02f;

        public static readonly List<string> Errors = new List<string>();

        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static int awakeHeld;
        internal static List<Component> pendingAwake = new List<Component>();
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        static List<Action> nextFrameInput = new List<Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Starts from an empty world: no objects, time 0, prefs kept in the given file, scene 0 active.
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            GameObject.all.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingAwake.Clear();
            nextFrameInput.Clear();
            Errors.Clear();
            awakeHeld = 0;
            pendingScene = null;
            pendingAsync = null;
            Time.Reset();
            Input.Clear();
            SceneManager.Reset();
            PlayerPrefs.Open(prefsFile);
            Application.quit = false;
        }

        // Loads a scene at once: its content is made by the handlers of SceneManager.sceneLoaded.
        public static void Load(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
            FinishLoad();
        }

        // A prefab: an asset that is never active itself; Instantiate makes live copies of it.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        public static void Press(KeyCode key)
        {
            nextFrameInput.Add(() => Input.Press(key));
        }

        public static void Click(Vector3 screenPosition)
        {
            nextFrameInput.Add(() => Input.Click(screenPosition));
        }

        public static void Touch(Vector2 screenPosition)
        {
            nextFrameInput.Add(() => Input.Tap(screenPosition));
        }

        public static void Run(float seconds)
        {
            Step(Mathf.CeilToInt(seconds / FrameTime - 0.001f));
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Application.quit; i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            Input.NextFrame();
            foreach (Action feed in nextFrameInput)
            {
                feed();
            }
            nextFrameInput.Clear();
            Time.Advance(FrameTime);
            foreach (Behaviour b in Behaviours())
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled && !Doomed(b))
                {
                    b.started = true;
                    Message(b, "Start");
                }
            }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Resume(typeof(WaitForFixedUpdate));
            }
            Call("Update");
            RunInvokes();
            Resume(null);
            Call("LateUpdate");
            Renderer.UpdateVisibility();
            Resume(typeof(WaitForEndOfFrame));
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null && (pendingAsync == null || pendingAsync.allowSceneActivation))
            {
                FinishLoad();
            }
        }

        // Destroyed in Awake (queued, not yet done): Start is never called, as in Unity.
        static bool Doomed(Component c)
        {
            return destroyQueue.Any(d => d.Value <= Time.time && (ReferenceEquals(d.Key, c) || ReferenceEquals(d.Key, c.gameObject)));
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return GameObject.all.ToArray().SelectMany(g => g.components.ToArray()).OfType<Behaviour>();
        }

        static void Call(string message)
        {
            foreach (Behaviour b in Behaviours())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled && b is MonoBehaviour)
                {
                    Message(b, message);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Behaviours().OfType<MonoBehaviour>())
            {
                foreach (KeyValuePair<string, float[]> inv in mb.invokes.ToArray())
                {
                    if (inv.Value[0] <= Time.time && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        if (inv.Value[1] < 0f)
                        {
                            mb.invokes.Remove(inv);
                        }
                        else
                        {
                            inv.Value[0] += Math.Max(inv.Value[1], FrameTime);
                        }
                        Message(mb, inv.Key);
                    }
                }
            }
        }

        static void Resume(Type phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.ReadyIn(phase))
                {
                    co.Resume();
                }
            }
        }

        internal static void FinishLoad()
        {
            string name = pendingScene;
            pendingScene = null;
            if (pendingAsync != null)
            {
                pendingAsync.isDone = true;
                pendingAsync.progress = 1f;
                pendingAsync = null;
            }
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Scene scene = SceneManager.SetActive(name);
            awakeHeld++;
            SceneManager.OnLoaded(scene);
            awakeHeld--;
            AwakePending();
            foreach (Behaviour b in Behaviours())
            {
                if (b.isActiveAndEnabled && b is MonoBehaviour)
                {
                    Message(b, "OnLevelWasLoaded", scene.buildIndex);
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (awakeHeld > 0)
            {
                pendingAwake.Add(c);
                return;
            }
            Behaviour b = c as Behaviour;
            if (b == null || !c.gameObject.activeInHierarchy || c.destroyed)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Message(b, "Awake");
            }
            if (b.enabled_ && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                Message(b, "OnEnable");
            }
        }

        internal static void AwakePending()
        {
            if (awakeHeld > 0)
            {
                return;
            }
            Component[] pending = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (Component c in pending)
            {
                Wake(c);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken)
                {
                    if (b.isActiveAndEnabled)
                    {
                        Message(b, "OnDisable");
                    }
                    Message(b, "OnDestroy");
                }
                if (c is MonoBehaviour)
                {
                    ((MonoBehaviour)c).StopAllCoroutines();
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            go.transform.Collect(tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is Transform))
                    {
                        DestroyNow(c);
                    }
                }
                g.destroyed = true;
                g.transform.destroyed = true;
                GameObject.all.Remove(g);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                }
                methods[key] = found;
            }
            return found;
        }

        // Calls a message on a component, as Unity does: found by name up the class hierarchy, an IEnumerator result runs as a coroutine.
        internal static bool Message(Component target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    ((MonoBehaviour)target).StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until;

        /// <summary>
        /// This waits against the simulated realtimeSinceStartup, so it lasts whole frames of 0.02
        /// seconds rather than wall-clock time as in Unity: a wait of 0.05 started when that clock
        /// reads 0 ends in the third frame after, when the clock reaches 0.06.
        /// </summary>
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until - 1e-5f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeAt;
        int yieldedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool ReadyIn(Type phase)
        {
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return false;
            }
            object w = waitingOn;
            if (w is WaitForFixedUpdate || w is WaitForEndOfFrame)
            {
                return phase == w.GetType();
            }
            if (phase != null || yieldedFrame == Time.frameCount)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= resumeAt - 1e-5f;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            if (w is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)w).keepWaiting;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return true;
        }

        internal void Resume()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                waitingOn = top.Current;
                yieldedFrame = Time.frameCount;
                if (waitingOn is WaitForSeconds)
                {
                    resumeAt = Time.time + ((WaitForSeconds)waitingOn).seconds;
                }
                if (waitingOn is IEnumerator && !(waitingOn is CustomYieldInstruction))
                {
                    stack.Push((IEnumerator)waitingOn);
                    continue;
                }
                return;
            }
            done = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        internal static float fixedTime;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = fixedTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            // realtimeSinceStartup grows by the fixed frame length rather than by wall-clock time
            // as in Unity, so it runs in step with unscaledDeltaTime.
            realtimeSinceStartup += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static List<string> order;
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;


        static List<string> Order()
        {
            if (order == null)
            {
                // The build order is read once from the non-blank, trimmed lines of scenes.txt
                // beside the program, where Unity takes it from the build settings.
                order = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scenes.txt")).Where(l => l.Trim().Length > 0).Select(l => l.Trim()).ToList();
            }
            return order;
        }

        internal static void Reset()
        {
            sceneLoaded = null;
            active = new Scene { name = Order()[0], buildIndex = 0 };
        }

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException from the list here, where
        /// Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene(Order()[sceneBuildIndex]); }

        public static void LoadScene(string sceneName)
        {
            if (Order().IndexOf(sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Runner.pendingScene = sceneName;
            Runner.pendingAsync = null;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(Order()[sceneBuildIndex]); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            Runner.pendingAsync = new AsyncOperation();
            return Runner.pendingAsync;
        }

        internal static Scene SetActive(string name)
        {
            active = new Scene { name = name, buildIndex = Order().IndexOf(name) };
            return active;
        }

        internal static void OnLoaded(Scene scene)
        {
            if (sceneLoaded != null)
            {
                // Every load is reported as LoadSceneMode.Single, because this stub has no
                // additive loading, unlike Unity, whose LoadScene also takes a LoadSceneMode.
                sceneLoaded(scene, LoadSceneMode.Single);
            }
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;

        internal AsyncOperation()
        {
            // Progress starts at 0.9 and jumps to 1 when the load finishes at the end of a frame,
            // where Unity raises it step by step while the scene loads.
            progress = 0.9f;
        }
    }
}
