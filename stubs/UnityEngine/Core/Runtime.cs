// Stand-in for the engine's Time, Screen, PlayerPrefs, Input, Application, Resources, Debug, Network and Animator
// (not the real engine): plain in-memory versions that the host loop drives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// The fixed step here is read-only at 0.02; in Unity fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return EngineHost.FixedStep; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>Saved values kept in memory; int, float and string are kept apart as the engine does.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are gone when the process ends or the host resets; Unity
        /// writes them to disk and keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { return values.TryGetValue(key, out object v) && v is T t ? t : def; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>Host control: every saved key and value, in key order.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(p => p.Key, StringComparer.Ordinal).ToList(); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }
    public enum KeyCode { None, Escape, S, H, C, X }

    /// <summary>Touches and keys fed by the host: a touch begins, moves, then ends for one frame.</summary>
    public static class Input
    {
        static readonly List<Touch> live = new List<Touch>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();   // frames left
        public static Touch[] touches { get { return live.ToArray(); } }
        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>Host control: the key goes down now and is held for the given frames.</summary>
        public static void PressKey(KeyCode key, int frames = 1) { down.Add(key); held[key] = frames; }
        public static void BeginTouch(int finger, Vector2 position) { Set(finger, position, TouchPhase.Began); }
        public static void MoveTouch(int finger, Vector2 position) { Set(finger, position, TouchPhase.Moved); }
        public static void EndTouch(int finger)
        {
            int i = live.FindIndex(t => t.fingerId == finger);
            if (i >= 0) Set(finger, live[i].position, TouchPhase.Ended);
        }
        static void Set(int finger, Vector2 position, TouchPhase phase)
        {
            int i = live.FindIndex(t => t.fingerId == finger);
            Vector2 old = i >= 0 ? live[i].position : position;
            var t = new Touch { fingerId = finger, position = position, deltaPosition = position - old, phase = phase };
            if (i >= 0) live[i] = t; else live.Add(t);
        }
        internal static void EndFrame()
        {
            down.Clear();
            foreach (KeyCode k in held.Keys.ToList()) if (--held[k] <= 0) held.Remove(k);
            live.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < live.Count; i++) { Touch t = live[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; live[i] = t; }
        }
        internal static void Clear() { live.Clear(); down.Clear(); held.Clear(); }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        /// <summary>Host control: every address that OpenURL was asked to open.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static void LoadLevel(string name) { EngineHost.pendingScene = name; }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }
        /// <summary>
        /// No browser opens here: the address is only recorded and logged, unlike Unity, which
        /// hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }

        /// <summary>Each frame a load's progress rises by 0.3 up to 0.9; the frame after, the scene loads.</summary>
        internal static void Advance()
        {
            foreach (AsyncOperation op in loads.ToList())
            {
                if (op.progress >= 0.9f) { loads.Remove(op); op.progress = 1f; op.isDone = true; EngineHost.pendingScene = op.scene; }
                else op.progress = Mathf.Min(0.9f, op.progress + 0.3f);
            }
        }
        internal static void Clear() { loads.Clear(); OpenedUrls.Clear(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Host control: what Load returns for a path.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
        public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
        internal static void Clear() { assets.Clear(); }
    }

    public static class Debug
    {
        /// <summary>Host control: set to false to keep the log quiet.</summary>
        public static bool Echo = true;
        public static void Log(object message) { if (Echo) Console.WriteLine("log: " + message); }
    }

    public struct NetworkPlayer
    {
        /// <summary>This machine's IPv4 address, or the loopback when it has none.</summary>
        public string ipAddress
        {
            get
            {
                try
                {
                    foreach (var a in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
                        if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a)) return a.ToString();
                }
                catch (System.Net.Sockets.SocketException) { }
                return "127.0.0.1";
            }
        }
    }
    public static class Network { public static NetworkPlayer player { get { return new NetworkPlayer(); } } }

    public class RuntimeAnimatorController : Object { }

    /// <summary>An animator's parameter store; no state machine runs.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// A parameter never set gives the type's default value silently; Unity's Animator logs a
        /// warning for a parameter its controller does not define.
        /// </summary>
        T Get<T>(string name) { return parameters.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public int GetInteger(string name) { return Get<int>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        protected internal override void OnCloned(Component source) { parameters = new Dictionary<string, object>(parameters); }
        public override string ToString() { return string.Join(", ", parameters.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)); }
    }
}
