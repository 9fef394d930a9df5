// Stand-in for the Unity player loop (UnityEngine, host-only, not Unity API): scenes, prefabs, frames and the lifecycle calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int suppress, assetDepth;
        internal static string pendingLevel;

        /// <summary>The root objects of the scene, including those kept by DontDestroyOnLoad.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>Registers the code that builds a scene for Application.LoadLevel(name). Lifecycle calls wait until it returns.</summary>
        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Registers a prefab for Resources.Load(path): built on first load as an asset tree (root named as the
        /// path's last segment) that is never in the scene and gets no lifecycle calls.</summary>
        public static void AddPrefab(string path, Action<GameObject> build)
        {
            prefabBuilders[path] = build;
            prefabs.Remove(path);
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject go) && go) return go;
            if (!prefabBuilders.TryGetValue(path, out Action<GameObject> build)) return null;
            assetDepth++;
            suppress++;
            try
            {
                go = prefabs[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                build(go);
            }
            finally
            {
                assetDepth--;
                suppress--;
            }
            return go;
        }

        /// <summary>One frame: pending level load, time advance, Start, Update, then coroutines whose wait is over.</summary>
        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            if (pendingLevel != null) LoadLevel();
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            // Advances by the frame step, unlike Unity, where this follows the real clock whatever
            // the frame time.
            Time.realtimeSinceStartup += deltaTime;
            Time.frameCount++;
            MonoBehaviour[] starting = pendingStart.ToArray();
            pendingStart.Clear();
            foreach (MonoBehaviour b in starting)
                if (b.onEnabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            var updating = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root, updating);
            // Only Update is sent each frame; FixedUpdate, LateUpdate and the other per-frame
            // messages Unity sends are never called here.
            foreach (MonoBehaviour b in updating)
                if (b.onEnabled && b.started) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner.gameObject.Live || co.owner.destroyed) co.done = true;
                else if (co.frame < Time.frameCount && Time.time >= co.until && (co.waitFor == null || co.waitFor.done)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Destroys every scene object (kept ones too) without lifecycle calls; clears the pending load, time,
        /// input, built prefabs and records. Registered scenes and prefab builders stay.</summary>
        public static void Reset()
        {
            suppress = 1;
            assetDepth = 0;
            foreach (GameObject go in roots.ToArray()) Object.Destroy(go);
            suppress = 0;
            roots.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            prefabs.Clear();
            pendingLevel = null;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Input.touches = new Touch[0];
            Screen.width = 1280;
            Screen.height = 720;
            Screen.dpi = 96;
            Application.loadedLevelName = "";
            Application.version = "1.0";
            Application.OpenedURLs.Clear();
            Gizmos.Lines.Clear();
            Gizmos.color = Color.white;
        }

        static void LoadLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            if (!scenes.TryGetValue(level, out Action build))
            {
                Debug.LogError("Level '" + level + "' couldn't be loaded: no such scene.");
                return;
            }
            foreach (GameObject go in roots.ToArray())
                if (!go.keep) Object.Destroy(go);
            Application.loadedLevelName = level;
            suppress++;
            try { build(); }
            finally { suppress--; }
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root, list);
            Sync(list);
        }

        internal static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour b) list.Add(b);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
        }

        /// <summary>Brings the behaviours under go in line with their object's state: Awake, OnEnable, OnDisable.</summary>
        internal static void Sync(GameObject go)
        {
            if (suppress > 0) return;
            var list = new List<MonoBehaviour>();
            Collect(go, list);
            Sync(list);
        }

        internal static void Sync(List<MonoBehaviour> list)
        {
            if (suppress > 0) return;
            foreach (MonoBehaviour b in list)
                if (!b.awoken && !b.destroyed && b.gameObject.Live)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (MonoBehaviour b in list) SyncEnable(b);
        }

        internal static void SyncEnable(MonoBehaviour b)
        {
            if (suppress > 0) return;
            bool live = !b.destroyed && b.gameObject.Live;
            if (!live) StopCoroutines(b);
            bool on = live && b.awoken && b.enabled;
            if (on == b.onEnabled) return;
            b.onEnabled = on;
            if (on && !b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Acts at once, unlike Unity's Destroy, which waits until after the current Update loop;
        /// OnDisable and OnDestroy run first, and then the object and its subtree read as null.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            var go = obj as GameObject;
            var list = new List<MonoBehaviour>();
            if (go is not null) Collect(go, list);
            else if (obj is MonoBehaviour mb) list.Add(mb);
            foreach (MonoBehaviour b in list)
                if (b.onEnabled)
                {
                    b.onEnabled = false;
                    if (suppress == 0) Call(b, "OnDisable");
                }
            foreach (MonoBehaviour b in list)
            {
                if (b.awoken && suppress == 0) Call(b, "OnDestroy");
                StopCoroutines(b);
            }
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (go is null) return;
            MarkDestroyed(go);
            Transform t = go.transform;
            if (t.parentT is null) roots.Remove(go);
            else t.parentT.children.Remove(t);
            t.parentT = null;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, b)) co.done = true;
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits on Time.time,
        /// a Coroutine waits for it to end, an IEnumerator runs nested.</summary>
        internal static void Step(Coroutine co)
        {
            co.frame = Time.frameCount;
            co.until = 0;
            co.waitFor = null;
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator nested)
                    {
                        co.stack.Push(nested);
                        continue;
                    }
                    if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                    else co.waitFor = y as Coroutine;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            co.done = true;
        }

        /// <summary>Calls a parameterless lifecycle method (most derived, any visibility); exceptions are logged, as Unity does.</summary>
        static void Call(MonoBehaviour b, string name)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                // Any lifecycle method returning IEnumerator is started as a coroutine here, while
                // Unity allows this for Start but not for Awake.
                if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>SendMessage to one component: the method of that name matching the argument, else the other overload.</summary>
        internal static bool Send(Component c, string name, object arg)
        {
            MethodInfo exact = null, other = null;
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != name || ps.Length > 1) continue;
                    if (ps.Length == 0 ? arg == null : arg != null && ps[0].ParameterType.IsInstanceOfType(arg)) exact ??= m;
                    else if (ps.Length == 0 || !ps[0].ParameterType.IsValueType) other ??= m;
                }
            MethodInfo pick = exact ?? other;
            if (pick == null) return false;
            try
            {
                pick.Invoke(c, BindingFlags.DoNotWrapExceptions, null, pick.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return true;
        }
    }
}
