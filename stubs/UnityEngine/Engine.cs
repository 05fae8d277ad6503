// Stand-in for the Unity engine (not Unity's code): the frame loop, scenes, time, input and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    // What Unity's player does: holds the scene's objects, runs the frames and loads scenes.
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float repeat;
            public bool done;
        }

        const float FixedStep = 0.02f, FrameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<(GameObject obj, double time)> destroys = new List<(GameObject, double)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time, fixedTime;
        internal static string pending;
        internal static SceneManagement.Scene active;
        static bool building;

        public static void AddScene(string name, Action build)
        {
            if (!scenes.Any(s => s.name == name)) scenes.Add((name, build));
        }
        internal static string SceneName(int buildIndex) => scenes[buildIndex].name;

        // Every object of the old scene goes, the new one is built (no Awake meanwhile), then each active object wakes in creation order.
        public static void Load(string name)
        {
            foreach (var g in objects.ToArray()) Remove(g);
            invokes.Clear();
            destroys.Clear();
            active = new SceneManagement.Scene { name = name };
            building = true;
            try { scenes.Find(s => s.name == name).build(); }
            finally { building = false; }
            foreach (var g in objects.ToArray()) Wake(g);
        }

        // A scene object made outside the scene: it gets no messages and is not found, until Instantiate copies it.
        public static void Prefab(GameObject root)
        {
            objects.Remove(root);
            foreach (var child in root.transform.children) Prefab(child.gameObject);
        }

        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy);

        public static void Press(KeyCode key)
        {
            keysDown.Add(key);
            keysHeld.Add(key);
        }
        public static void Release(KeyCode key) => keysHeld.Remove(key);
        public static void Click(float x, float y)
        {
            Mouse.current.position.value = new Vector2(x, y);
            Mouse.current.leftButton.wasPressedThisFrame = true;
        }

        public static void Frame()
        {
            // Each frame adds a fixed 1/60 s scaled by timeScale, whatever the real time taken and
            // whatever Application.targetFrameRate holds; Unity advances by the measured frame
            // time.
            time += FrameTime * Time.timeScale;
            fixedTime += FrameTime * Time.timeScale;
            Time.deltaTime = FixedStep;
            for (; fixedTime >= FixedStep - 1e-6; fixedTime -= FixedStep) Run("FixedUpdate");
            Time.deltaTime = FrameTime * Time.timeScale;
            Run("Update");
            foreach (var call in invokes.ToArray())
            {
                if (call.target.destroyed || call.time > time) continue;
                if (call.repeat > 0) call.time += call.repeat;
                else call.done = true;
                if (call.target.gameObject.activeInHierarchy) Send(call.target, call.method);
            }
            invokes.RemoveAll(c => c.done || c.target.destroyed);
            Run("LateUpdate");
            foreach (var d in destroys.Where(d => d.time <= time).ToArray())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            keysDown.Clear();
            Mouse.current.leftButton.wasPressedThisFrame = false;
            if (pending != null)
            {
                var name = pending;
                pending = null;
                Load(name);
            }
        }

        static void Run(string message)
        {
            foreach (var g in objects.ToArray())
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed || !g.activeInHierarchy) continue;
                    if (!c.started)
                    {
                        c.started = true;
                        Send(c, "Start");
                    }
                    Send(c, message);
                }
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var child in g.transform.children.ToArray()) Remove(child.gameObject);
            // No OnDisable or OnDestroy message is sent here, unlike Unity, which sends both to a
            // destroyed object's components.
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
        }

        internal static void Wake(GameObject g)
        {
            if (building || g.awake || g.destroyed || !g.activeInHierarchy) return;
            g.awake = true;
            // Only Awake is sent here; Unity also sends OnEnable right after Awake and on each
            // later activation.
            foreach (var c in g.components.ToArray()) Send(c, "Awake");
        }
        internal static void WakeTree(GameObject g)
        {
            Wake(g);
            foreach (var child in g.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        // A message or an invoked method: found by name on the component's type or its bases, the most derived first, private ones too.
        internal static void Send(Component c, string name)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = key.Item1; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            try { method?.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        // A copy of the whole hierarchy, each component field by field; references into the original point at the copy's part.
        internal static GameObject Clone(GameObject original, Vector3 position)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                    for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Map(f.GetValue(from), map));
            copy.transform.position = position;
            WakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            if (!original.activeSelf) copy.SetActive(false);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform))) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            if (value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Application
    {
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        public static int targetFrameRate;
    }

    // The log goes to Player.log beside the data folder, as a built Unity game's does.
    public static class Debug
    {
        static StreamWriter log;
        static string logFor;

        public static void Log(object message) => Write(message);
        public static void LogError(object message) => Write(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }

        static void Write(object message)
        {
            if (Application.dataPath != logFor)
            {
                log?.Dispose();
                logFor = Application.dataPath;
                log = new StreamWriter(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(logFor).TrimEnd('/')), "Player.log")) { AutoFlush = true };
            }
            log.WriteLine(message);
        }
    }

    public enum KeyCode { Escape = 27, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, A = 97, D = 100, E = 101, Q = 113, S = 115, W = 119 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.keysHeld.Contains(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = Engine.SceneName(sceneBuildIndex);
        public static Scene GetActiveScene() => Engine.active;
    }
}

namespace UnityEngine.InputSystem
{
    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
        public ButtonControl leftButton { get; } = new ButtonControl();
    }

    public class Vector2Control
    {
        internal Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class ButtonControl
    {
        public bool wasPressedThisFrame { get; internal set; }
    }
}
