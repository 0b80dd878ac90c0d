// Stand-in of the Unity engine's runtime services: Time, Application, PlayerPrefs, Resources,
// Debug, Input, Screen, Profiler and GUILayout, headless.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float scale = 1;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameTime;
            deltaTime = Engine.FrameTime * scale;
            time += deltaTime;
        }
        internal static void Reset() { scale = 1; deltaTime = unscaledDeltaTime = time = 0; frameCount = 0; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>This is the Android build.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// This is always the local-network value, unlike Unity, which reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// This is the folder of the running assembly, unlike Unity, where the path depends on the
        /// platform.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
        /// <summary>Loads the scene at the end of this frame, through the builder registered for its name.</summary>
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        /// <summary>
        /// The address is only logged, not opened as in Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Kept in a JSON file: the UNITY_PLAYERPREFS setting, or playerprefs.json in the working folder.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string loadedPath;

        internal static string Path { get { return System.IO.Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.json"); } }

        static Store Current
        {
            get
            {
                string path = Path;
                if (store == null || path != loadedPath)
                {
                    loadedPath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return store;
            }
        }
        /// <summary>Drops what was read, so the next access reads the file again.</summary>
        internal static void Forget() { store = null; }
        static void Save()
        {
            string dir = System.IO.Path.GetDirectoryName(loadedPath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(loadedPath, JsonSerializer.Serialize(store, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
        static void Remove(string key) { Current.ints.Remove(key); store.strings.Remove(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Current.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Current.strings.TryGetValue(key, out v) ? v : defaultValue; }
        /// <summary>
        /// Each set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value ?? ""; Save(); }
        public static void DeleteAll() { store = Current; store.ints.Clear(); store.strings.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        public TextAsset() { text = ""; }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
        public override string ToString() { return text; }
    }

    /// <summary>Reads text assets from Resources/ beside the game assembly: name.xml, .txt or .json.</summary>
    public static class Resources
    {
        public static Object Load(string name)
        {
            foreach (string ext in new[] { ".xml", ".txt", ".json" })
            {
                string path = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", name + ext);
                if (File.Exists(path)) return new TextAsset(File.ReadAllText(path)) { name = System.IO.Path.GetFileName(name) };
            }
            return null;
        }
        public static T Load<T>(string name) where T : Object { return Load(name) as T; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public enum KeyCode { None = 0, Escape = 27, Home = 278 }

    /// <summary>A headless machine: no keys, touches or axes.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        static readonly System.Collections.Generic.Dictionary<string, float> held = new System.Collections.Generic.Dictionary<string, float>();
        /// <summary>The stick held at a value (the start's move command), until it is held at another.</summary>
        public static void Hold(string axisName, float value) { held[axisName] = Mathf.Clamp(value, -1, 1); }
        public static void Release() { held.Clear(); }
        public static float GetAxis(string axisName) { float value; return held.TryGetValue(axisName, out value) ? value : 0; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size here is fixed at 1280 by 720, unlike Unity, which reports the actual screen or
        /// window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class Profiler
    {
        /// <summary>
        /// These figures come from the .NET runtime and process, not from Unity's own memory
        /// accounting.
        /// </summary>
        public static uint GetMonoHeapSize() { return (uint)GC.GetGCMemoryInfo().HeapSizeBytes; }
        public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetTotalAllocatedMemory() { return (uint)GC.GetTotalAllocatedBytes(); }
        public static uint GetTotalReservedMemory() { return (uint)Environment.WorkingSet; }
        public static uint GetTotalUnusedReservedMemory() { return (uint)Math.Max(0, Environment.WorkingSet - GC.GetTotalMemory(false)); }
    }

    public sealed class GUILayoutOption { }
    /// <summary>OnGUI is not called headless; a label is printed if it is.</summary>
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { Console.WriteLine(text); }
    }
}
