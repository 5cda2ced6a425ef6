// Stand-in for the Unity engine (UnityEngine): Input, Screen, Random, Debug, PlayerPrefs, Application, SystemInfo, Handheld, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only a few keys exist here, numbered 0 to 11 in order, while Unity's values follow character
    /// codes, such as 32 for Space and 97 for A, so casts to or from int differ.
    /// </summary>
    public enum KeyCode { None, Space, Escape, A, B, F, I, J, M, N, O, P }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseDown, mouseHeld;
        static List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        /// <summary>
        /// Only "Jump" is mapped, to Space, and any other name gives false, while Unity reads every
        /// button set up in its input manager, such as Fire1, and throws for a name that is not set
        /// up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && GetKeyDown(KeyCode.Space); }

        internal static void Clear()
        {
            down.Clear();
            held.Clear();
            up.Clear();
            touchList.Clear();
            mouseDown = mouseHeld = false;
        }

        // A key or button pressed in one frame is released in the next.
        internal static void NextFrame()
        {
            up = held;
            held = new HashSet<KeyCode>();
            down.Clear();
            mouseDown = mouseHeld = false;
            touchList.Clear();
        }

        internal static void Press(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        internal static void Click(Vector3 position)
        {
            mousePosition = position;
            mouseDown = mouseHeld = true;
        }

        internal static void Tap(Vector2 position)
        {
            // The pointer follows the touch, as Unity simulates the mouse with touches.
            mousePosition = position;
            touchList.Add(new Touch { fingerId = touchList.Count, position = position, phase = TouchPhase.Began });
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Random
    {
        /// <summary>
        /// The seed is fixed at 0, so every run draws the same numbers, while Unity seeds its
        /// generator differently each launch.
        /// </summary>
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) { random = new System.Random(seed); }


        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        [Obsolete("Use Random.Range instead")]
        public static float RandomRange(float min, float max) { return Range(min, max); }

        [Obsolete("Use Random.Range instead")]
        public static int RandomRange(int min, int max) { return Range(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message)
        {
            Runner.Errors.Add(message + "");
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            string trace = exception.StackTrace ?? "";
            LogError(exception.GetType().Name + ": " + exception.Message + " " + trace.Split('\n')[0].Trim());
        }
    }

    // Kept in a JSON file whose place is a setting: Runner.Reset(file), else the variable UNITY_PLAYERPREFS, else playerprefs.json here.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        internal static void Open(string path)
        {
            file = path ?? Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.json";
            values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value)
        {
            if (file == null)
            {
                Open(null);
            }
            values[key] = JsonSerializer.SerializeToElement(value);
            // Every write goes to the file at once, where Unity keeps changes in memory until Save
            // is called or the application quits.
            Save();
        }

        static JsonElement? Get(string key)
        {
            if (file == null)
            {
                Open(null);
            }
            JsonElement e;
            return values.TryGetValue(key, out e) ? e : (JsonElement?)null;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { JsonElement? e = Get(key); return e.HasValue && e.Value.ValueKind == JsonValueKind.Number && e.Value.TryGetInt32(out int i) ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { JsonElement? e = Get(key); return e.HasValue && e.Value.ValueKind == JsonValueKind.Number ? e.Value.GetSingle() : defaultValue; }

        public static bool HasKey(string key) { return Get(key).HasValue; }


        public static void DeleteAll() { values.Clear(); Save(); }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(values));
            }
        }
    }

    public static class Application
    {
        internal static bool quit;

        public static bool isMobilePlatform { get { return false; } }

        public static bool isEditor { get { return false; } }


        public static void Quit() { quit = true; }
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate() { vibrations++; }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player", "Invincible" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }
}
