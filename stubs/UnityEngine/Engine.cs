// Stand-in for the Unity engine's player loop (the engine is not rebuilt): scenes registered by
// name and built in code, prefabs registered under a Resources path, frames of a fixed 1/60 s,
// Invoke, delayed destroys; plus Time, Application, Resources, TextAsset, Debug, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the program playing the engine calls: register scenes and prefabs, run frames.</summary>
    public static class Engine
    {
        public const float FrameTime = 1 / 60f;
        /// <summary>The current scene's objects, active or not.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        internal static string nextLevel;

        /// <summary>Runs once a frame after Update, where tween engines do their work.</summary>
        public static event Action Tick;

        internal class Pending
        {
            public Object target;
            public string method;
            public float due, repeat;
            public Pending(Object target, string method, float due, float repeat) { this.target = target; this.method = method; this.due = due; this.repeat = repeat; }
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Takes a built object out of the scene as an asset, loadable from Resources under path if one is given.</summary>
        public static GameObject Prefab(GameObject go, string path = null)
        {
            foreach (GameObject o in Hierarchy(go)) { o.isAsset = true; objects.Remove(o); }
            if (path != null) prefabs[path] = go;
            return go;
        }

        /// <summary>Ends the current scene's objects and builds the named scene (an empty one if none is registered).</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject o in objects.ToList()) DestroyNow(o);
            invokes.Clear();
            destroys.Clear();
            nextLevel = null;
            Application.loadedLevelName = name;
            building = true;
            try { if (scenes.TryGetValue(name, out Action build)) build(); }
            finally { building = false; }
            WakeNew();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            WakeNew();
            foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "Update");
            foreach (Pending p in invokes.ToList())
            {
                if (p.target == null) invokes.Remove(p);
                else if (Time.time >= p.due)
                {
                    if (p.repeat < 0) invokes.Remove(p); else p.due += p.repeat;
                    Call((Component)p.target, p.method);
                }
            }
            Tick?.Invoke();
            foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "LateUpdate");
            foreach (Pending p in destroys.ToList())
                if (Time.time >= p.due) { destroys.Remove(p); DestroyNow(p.target); }
            if (nextLevel != null) LoadScene(nextLevel);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(b => b.awoken && b.enabled && b != null).ToList();
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Hierarchy(c.gameObject)));
        }

        /// <summary>Wakes what the scene's builder or the driving program has created since the last time.</summary>
        static void WakeNew()
        {
            foreach (GameObject o in objects.ToList()) if (o.transform.parent == null) Wake(o, false);
        }

        /// <summary>Awake and OnEnable for components that have not woken; OnEnable again for the others where asked.</summary>
        internal static void Wake(GameObject go, bool enableAwoken)
        {
            if (building || go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
            {
                if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
                else if (!enableAwoken) continue;
                if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Wake(child.gameObject, enableAwoken);
        }

        internal static void Destroy(Object obj, float t) { destroys.Add(new Pending(obj, null, Time.time + t, -1)); }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null)) return;
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                foreach (GameObject o in Hierarchy(go))
                {
                    o.destroyed = true;
                    objects.Remove(o);
                    foreach (Component c in o.components) c.destroyed = true;
                }
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            obj.destroyed = true;
        }

        /// <summary>Whether the component has a method of that name taking no argument or one.</summary>
        public static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the method by name, with the argument where it takes one; an exception is logged, as the engine does.</summary>
        public static void Call(Component c, string name, object value = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null || c == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException); }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.nextLevel = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load<Object>(path); }

        /// <summary>A registered prefab, a text file from the copied Resources folder, or a blank texture or sprite named by its path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (Engine.prefabs.TryGetValue(path, out Object prefab)) return prefab as T;
            if (typeof(T) == typeof(TextAsset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
            }
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            return new Texture { name = path } as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }
}
