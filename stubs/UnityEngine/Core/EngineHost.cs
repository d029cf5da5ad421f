// Stand-in for the engine's player loop and scene loading (not the real engine): the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FixedStep = 0.02f;
        static readonly List<GameObject> world = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int suspended;
        static float fixedAccumulator;
        internal static string pendingScene;

        public static string ActiveScene { get; private set; }
        public static event Action<string> SceneLoaded;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys the objects not kept across loads, builds the scene, then wakes what it built.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in world.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            ActiveScene = name;
            int first = world.Count;
            suspended++;
            try { scenes[name](); } finally { suspended--; }
            foreach (GameObject g in world.Skip(first).Where(g => g.transform.parent == null).ToList()) Refresh(g);
            SceneLoaded?.Invoke(name);
        }

        /// <summary>Builds a prefab in code: an asset outside the world, never woken, copied by Instantiate.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            GameObject g;
            suspended++;
            try { g = build(); } finally { suspended--; }
            foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) { t.gameObject.isAsset = true; t.gameObject.keep = true; world.Remove(t.gameObject); }
            return g;
        }

        public static void Reset()
        {
            foreach (GameObject g in world.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            world.Clear(); doomed.Clear(); pendingStart.Clear(); pendingScene = null; fixedAccumulator = 0;
            Time.time = 0; Time.deltaTime = 0; ActiveScene = null; SceneLoaded = null;
            PlayerPrefs.DeleteAll(); Input.Clear(); Networking.NetworkManager.Shutdown(); Resources.Clear(); Application.Clear();
        }

        /// <summary>One frame: Start, fixed steps with physics, Update, coroutines, LateUpdate, end-of-frame work.</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            RunStarts();
            fixedAccumulator += dt;
            while (fixedAccumulator >= FixedStep - 1e-5f)
            {
                fixedAccumulator -= FixedStep;
                // Time.time moves only here, in whole fixed steps, so with the default 1/60 frame
                // it trails the summed frame times by up to one step. Unity advances Time.time by
                // each frame's deltaTime and caps how many fixed steps one frame may take; this
                // loop has no cap.
                Time.time += FixedStep;
                Time.deltaTime = FixedStep;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(FixedStep);
            }
            Time.deltaTime = dt;
            RunStarts();
            Broadcast("Update");
            // Coroutines here step only while their behaviour is on, and the else branch of Sync
            // clears them when it turns off, even when only enabled was cleared. Unity stops a
            // behaviour's coroutines when its GameObject is deactivated, but keeps running them
            // while just the component is disabled.
            foreach (MonoBehaviour mb in Live<MonoBehaviour>().ToList())
                foreach (Coroutine c in mb.coroutines.ToList()) if (mb.isOn && c.waitUntil <= Time.time) StepCoroutine(mb, c);
            Broadcast("LateUpdate");
            foreach (var d in doomed.ToList()) if (d.Value <= Time.time) { doomed.Remove(d); if (d.Key) DestroyNow(d.Key); }
            Application.Advance();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
            Input.EndFrame();
        }

        public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += 1f / 60f) Frame(); }

        internal static IEnumerable<GameObject> AllObjects() { return world.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<T> AllComponents<T>()
        {
            return world.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>()).ToList();
        }
        static IEnumerable<T> Live<T>() where T : Behaviour { return AllComponents<T>().Where(b => b.isOn); }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>().ToList()) if (mb.isOn && mb.started) Call(mb, message, null);
        }
        /// <summary>Host control: the Start of behaviours woken since the last frame, which the engine runs before it delivers UI events.</summary>
        public static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                Behaviour b = pendingStart[0];
                pendingStart.RemoveAt(0);
                if (b.isOn && !b.started && !b.destroyed) { b.started = true; Call(b, "Start", null); }
            }
        }

        internal static void Register(GameObject g) { world.Add(g); }

        /// <summary>Brings each behaviour of an object and its children in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject g)
        {
            foreach (Component c in g.components.ToList()) Sync(c);
            foreach (Transform t in g.transform.children.ToList()) Refresh(t.gameObject);
        }
        internal static void Sync(Component c)
        {
            Behaviour b = c as Behaviour;
            GameObject g = c.gameObject;
            if ((object)b == null || suspended > 0 || g.isAsset) return;
            bool active = g.activeInHierarchy && !b.destroyed;
            if (active && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            bool on = active && b.enabled;
            if (on == b.isOn) return;
            b.isOn = on;
            if (on) { Call(b, "OnEnable", null); if (!b.started) pendingStart.Add(b); }
            else { Call(b, "OnDisable", null); if (b is MonoBehaviour mb) mb.coroutines.Clear(); }
        }

        /// <summary>Calls a message found by name through the class and its bases, private ones included.</summary>
        internal static void Call(Component c, string name, object arg)
        {
            if (!(c is MonoBehaviour mb)) return;
            string key = c.GetType().FullName + ":" + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object r;
            try { r = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(c, name, e.InnerException); return; }
            if (r is IEnumerator routine) mb.StartCoroutine(routine);
        }

        // As the engine: a script's exception is printed and the frame goes on with the next script.
        static void Report(Component c, string message, Exception e)
        {
            Console.WriteLine("error: " + c.GetType().Name + "." + message + ": " + e.Message);
        }

        internal static void StepCoroutine(MonoBehaviour mb, Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Report(mb, "coroutine", x); mb.coroutines.Remove(c); return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                return;
            }
            mb.coroutines.Remove(c);
        }

        internal static void ScheduleDestroy(Object o, float when) { doomed.Add(new KeyValuePair<Object, float>(o, when)); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.children.ToList()) DestroyNow(t.gameObject);
                g.destroyed = true;
                foreach (Component c in g.components.ToList()) DestroyNow(c);
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                world.Remove(g);
            }
            else if (o is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject; Unity refuses to
                // destroy a Transform, logs an error and leaves the object alone.
                if (c is Transform && !c.gameObject.destroyed) { DestroyNow(c.gameObject); return; }
                c.destroyed = true;
                Sync(c);
                if (c is Behaviour b && b.awoken) Call(c, "OnDestroy", null);
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>Instantiate: a deep copy of a GameObject tree, references inside the copy pointing at the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy;
            try
            {
                copy = CopyTree(src, null, map);
                foreach (var pair in map.ToList()) if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
                foreach (var pair in map.ToList()) if (pair.Value is Component c) c.OnCloned((Component)pair.Key);
                copy.name = src.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { suspended--; }
            Refresh(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, true) { layer = src.layer, tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            map[src] = g;
            foreach (Component c in src.components)
            {
                // MemberwiseClone copies every field, private and unserialized ones included, and
                // list or dictionary fields stay shared until Remap or OnCloned replaces them.
                // Unity's Instantiate copies only serialized fields and leaves the others at their
                // initial values.
                var k = (Component)c.MemberwiseCloneComponent();
                k.go = g;
                if (k is Behaviour b) { b.awoken = b.isOn = b.started = false; }
                if (k is MonoBehaviour mb) mb.coroutines = new List<Coroutine>();
                if (k is Transform t) { t.children = new List<Transform>(); t.parentT = parent; if (parent != null) parent.children.Add(t); }
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out Object n)) f.SetValue(c, n); }
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object n2)) na.SetValue(n2, i);
                        f.SetValue(c, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object n3) ? n3 : e);
                        f.SetValue(c, nl);
                    }
                }
        }
    }
}
