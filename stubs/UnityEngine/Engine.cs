// Stand-in of the Unity engine's player loop: the scene's objects, Unity messages, frames,
// Invoke, destruction, Instantiate and level loading, headless.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The engine loop. The program registers a builder per scene name, loads the first one and
    /// runs frames; each frame advances game time by a fixed 1/30 s times Time.timeScale.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Unlike Unity, where Time.deltaTime follows how long each frame really took, game time
        /// here does not depend on how fast frames run.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> objectSet = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static int deferDepth;
        static string pendingLevel;

        class InvokeEntry { public MonoBehaviour target; public string method; public float due, rate; }

        /// <summary>Called once a frame, after Update and the coroutines (DOTween's stand-in uses it).</summary>
        public static event Action Updated;
        public static string LoadedLevelName { get; private set; } = "";

        /// <summary>Forgets every object, scene builder, time and hook: a fresh engine, for tests.</summary>
        public static void Reset()
        {
            objects.Clear(); objectSet.Clear(); scenes.Clear(); posted.Clear(); toDestroy.Clear(); invokes.Clear();
            Updated = null; deferDepth = 0; pendingLevel = null; LoadedLevelName = "";
            Time.Reset();
            PlayerPrefs.Forget();
            Physics.Reset();
            Input.Release();
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>What the serializer gives an empty field of this type: a blank placeholder for an engine object.</summary>
        public static object Blank(Type type, string name) { return Serializer.Default(type, name, 0); }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad and builds the named scene. As in a
        /// scene file, every field is set before Awake and OnEnable run.
        /// </summary>
        public static void LoadLevelNow(string name)
        {
            Action builder;
            if (!scenes.TryGetValue(name, out builder)) { Debug.LogError("Level '" + name + "' is not in the build"); return; }
            foreach (GameObject go in Roots().Where(g => !g.keepOnLoad).ToList()) DestroyNow(go);
            LoadedLevelName = name;
            Build(builder);
        }
        internal static void RequestLevel(string name) { pendingLevel = name; }

        /// <summary>Runs the builder with Awake and OnEnable held back until it returns.</summary>
        public static void Build(Action builder)
        {
            deferDepth++;
            try { builder(); }
            finally
            {
                if (--deferDepth == 0)
                    foreach (GameObject go in Roots().ToList()) RefreshActivation(go);
            }
        }

        static readonly System.Diagnostics.Stopwatch frameClock = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>
        /// Runs one frame. Frames run as fast as they can, but in step with the wall clock while
        /// a WWW request is under way, as on a device.
        /// </summary>
        public static void Step()
        {
            if (WWW.Pending > 0)
            {
                double left = FrameTime * 1000 - frameClock.Elapsed.TotalMilliseconds;
                if (left > 0) System.Threading.Thread.Sleep((int)Math.Ceiling(left));
            }
            frameClock.Restart();
            Time.Advance();
            foreach (Action a in TakePosted()) Safe(a, "posted");
            List<Component> live = Live();
            foreach (Component c in live)
                if (c is MonoBehaviour mb && !mb.started && IsRunning(mb))
                {
                    mb.started = true;
                    if (Messages.Invoke(mb, "Start", null) is System.Collections.IEnumerator r) mb.StartCoroutine(r);
                }
            foreach (Component c in live) if (IsRunning(c)) Safe(c.Tick, "physics");
            // Component ticks and Physics.Step run exactly once per frame, before Update; Unity
            // instead runs physics at its own fixed timestep, which can mean several steps or none
            // in one frame.
            Physics.Step(live);
            foreach (Component c in live) if (c is MonoBehaviour mb && mb.started && IsRunning(mb)) Messages.Invoke(mb, "Update", null);
            RunInvokes();
            foreach (Component c in live) if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StepCoroutines();
            Updated?.Invoke();
            foreach (Component c in live) if (c is MonoBehaviour mb && mb.started && IsRunning(mb)) Messages.Invoke(mb, "LateUpdate", null);
            RunDestroys();
            if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadLevelNow(l); }
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
        /// <summary>Runs frames until the given seconds of game time have passed (or of real frames, while time is frozen).</summary>
        public static void RunSeconds(float seconds) { Run(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4))); }

        /// <summary>Runs the action on the next frame, before Update (answers from the Java side arrive so).</summary>
        public static void Post(Action action) { lock (posted) posted.Add(action); }
        static List<Action> TakePosted() { lock (posted) { var l = posted.ToList(); posted.Clear(); return l; } }

        static void Safe(Action a, string what)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        static bool IsRunning(Component c) { return !c.destroyed && c.IsEnabled && c.gameObject.activeInHierarchy; }

        static List<Component> Live()
        {
            var list = new List<Component>();
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) list.AddRange(go.components);
            return list;
        }

        // ---- registry ----
        internal static void Register(GameObject go) { if (objectSet.Add(go)) objects.Add(go); }
        internal static bool Contains(GameObject go) { return objectSet.Contains(go); }
        public static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToArray(); }
        public static IEnumerable<GameObject> Roots() { return Objects().Where(g => g.transform.parent == null); }
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- activation: Awake, OnEnable, OnDisable ----
        internal static void ComponentAdded(Component c)
        {
            if (deferDepth == 0 && c.gameObject.InScene) Activate(c);
        }

        internal static void RefreshActivation(GameObject go)
        {
            if (deferDepth > 0 || go.destroyed) return;
            foreach (Transform t in go.transform.SelfAndDescendants())
                if (t.gameObject.InScene)
                    foreach (Component c in t.gameObject.components.ToArray()) Activate(c);
        }

        static void Activate(Component c)
        {
            if (c.destroyed) return;
            bool activeGo = c.gameObject.activeInHierarchy;
            if (activeGo && !c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb) Messages.Invoke(mb, "Awake", null);
            }
            bool should = activeGo && c.IsEnabled && !c.destroyed;
            if (should && !c.enabledCalled)
            {
                c.enabledCalled = true;
                c.OnEngineEnable();
                if (c is MonoBehaviour mb) Messages.Invoke(mb, "OnEnable", null);
            }
            else if (!should && c.enabledCalled)
            {
                c.enabledCalled = false;
                if (c is MonoBehaviour mb)
                {
                    if (!activeGo) mb.Stop(x => true);
                    Messages.Invoke(mb, "OnDisable", null);
                }
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + delay, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.target.destroyed) { invokes.Remove(e); continue; }
                if (Time.time + 1e-5f < e.due) continue;
                if (e.rate > 0) e.due += e.rate; else invokes.Remove(e);
                Messages.Invoke(e.target, e.method, null);
            }
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }
        static void RunDestroys()
        {
            foreach (var e in toDestroy.ToArray())
                if (e.Value <= Time.time + 1e-5f) { toDestroy.Remove(e); DestroyNow(e.Key); }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                    t.gameObject.destroyed = true;
                    objectSet.Remove(t.gameObject);
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Unity does not let a Transform be destroyed and logs an error instead; this stub
                // destroys the Transform's whole game object.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.Stop(x => true);
                invokes.RemoveAll(e => e.target == (object)mb);
                if (c.enabledCalled) Messages.Invoke(mb, "OnDisable", null);
                if (c.awoken) Messages.Invoke(mb, "OnDestroy", null);
            }
            c.enabledCalled = false;
            c.destroyed = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is GameObject || original is Component)
            {
                GameObject src = original as GameObject ?? ((Component)original).gameObject;
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                GameObject copy = null;
                Build(() =>
                {
                    copy = Serializer.CloneHierarchy(src, null, map);
                    if (position.HasValue) copy.transform.position = position.Value;
                    if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                    Serializer.CopyFields(map);
                });
                copy.name = src.name + "(Clone)";
                return original is GameObject ? copy : (Object)map[original];
            }
            Object o = (Object)Activator.CreateInstance(original.GetType(), true);
            Serializer.CopyAllFields(original, o);
            o.name = original.name + "(Clone)";
            return o;
        }
    }
}
