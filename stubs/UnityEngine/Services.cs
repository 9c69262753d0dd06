// Stand-in for UnityEngine's static services: Time, Input, PlayerPrefs, Application, Random, Debug,
// Resources. Time and Input hold what the host sets for each frame; PlayerPrefs is kept in memory.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Input
    {
        /// <summary>The keys the host holds down this frame.</summary>
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        /// <summary>Whether the host holds the left mouse button this frame.</summary>
        public static bool MouseHeld;
        static bool mouseHeldBefore;
        public static Vector3 mousePosition;

        static KeyCode Named(string name)
        {
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "escape": return KeyCode.Escape;
                case "return": return KeyCode.Return;
                case "space": return KeyCode.Space;
                default: throw new ArgumentException("Input Key named: " + name + " is unknown");
            }
        }

        public static bool GetKey(KeyCode key) { return HeldKeys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Named(name)); }
        public static bool GetKeyDown(KeyCode key) { return HeldKeys.Contains(key) && !heldBefore.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Named(name)); }
        /// <summary>
        /// Only button 0 is modelled, so any other button always reads as not held, unlike Unity,
        /// which reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && MouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && MouseHeld && !mouseHeldBefore; }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(HeldKeys);
            mouseHeldBefore = MouseHeld;
        }

        internal static void Clear()
        {
            HeldKeys.Clear(); heldBefore.Clear();
            MouseHeld = mouseHeldBefore = false;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        /// <summary>
        /// Save writes nothing, and the values live only in this process's memory, unlike Unity,
        /// which stores them on disk between runs.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static int targetFrameRate = -1;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        /// <summary>
        /// NextDouble is below 1, so max itself is never returned, unlike Unity, whose float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Resources
    {
        /// <summary>Nothing is packed as a resource here: always null.</summary>
        public static T Load<T>(string path) where T : Object { return null; }
    }
}
