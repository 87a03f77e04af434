// Stand-in for the Unity engine: a plain replacement with only what the game's scripts call. It runs
// the scripts' callbacks as the engine does (Awake, OnEnable, Start, Update, OnDisable, OnDestroy);
// Engine.Step runs one frame. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.CopyTree(null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from) Engine.CopyFields(from, (Component) pair.Value, map);
            if (source.activeSelf) copy.SetActive(true);
            return (T) map[original];
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static void Destroy(Object obj)
        {
            // Here the object or component is torn down at once, with OnDisable and OnDestroy
            // called before Destroy returns; Unity delays the destruction until after the current
            // frame's Update loop.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) { c.gameObject.components.Remove(c); (c as MonoBehaviour)?.Finish(c.gameObject.activeInHierarchy); }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Propagate(!was);
        }

        void Propagate(bool on)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                if (on) b.Wake(); else if (b.enabled) b.Call("OnDisable");
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.Propagate(on);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component) Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) (c as MonoBehaviour)?.Wake();
            return c;
        }

        /// <summary>
        /// Matches the whole name only; unlike Unity, a path through the hierarchy written with '/'
        /// is not understood.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.active = parent != null && active;
            map[this] = copy;
            map[transform] = copy.transform;
            transform.CopyTo(copy.transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var c in components.Where(c => c != transform))
            {
                var cc = (Component) Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children) child.gameObject.CopyTree(copy.transform, map);
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
            bool wasActive = activeInHierarchy;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Finish(wasActive);
            transform.SetParent(null);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && b.awake && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
            if (enabled) Call("OnEnable");
        }

        internal void Finish(bool wasActive)
        {
            if (wasActive && enabled) Call("OnDisable");
            if (awake) Call("OnDestroy");
        }

        internal void Call(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // An exception from a callback is rethrown here and stops the rest of the frame, while
            // Unity logs it and goes on with the other scripts.
            try { m?.Invoke(this, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        /// <summary>
        /// Position is the plain sum of local positions up the parents; parent scale and rotation,
        /// which Unity applies, are ignored.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// With worldPositionStays only the position is kept and localScale is left as it was;
        /// Unity also adjusts rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        internal virtual void CopyTo(Transform copy)
        {
            copy.localPosition = localPosition;
            copy.localScale = localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;

        internal override void CopyTo(Transform copy)
        {
            base.CopyTo(copy);
            ((RectTransform) copy).anchoredPosition = anchoredPosition;
        }
    }

    /// <summary>Runs frames and keeps the scene's objects: the engine's own loop.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();

        /// <summary>One frame of the given real seconds: Start where due, then Update.</summary>
        public static void Step(float seconds = 1f / 60f)
        {
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            var live = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.started && Running(b))) { b.started = true; b.Call("Start"); }
            foreach (var b in live.Where(b => b.started && Running(b))) b.Call("Update");
            Input.keyDown = KeyCode.None;
        }

        static bool Running(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.components.Contains(b) && b.gameObject.activeInHierarchy;
        }

        /// <summary>Unloads the scene and forgets what the run kept (prefs, time, settings).</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) g.DestroyTree();
            objects.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Application.companyName = Application.productName = Application.bundleIdentifier = "";
            Screen.width = 1920;
            Screen.height = 1080;
            SceneManagement.SceneManager.active = 0;
        }

        /// <summary>Sets a serialized field, public or private, as a scene file does.</summary>
        public static void Set(object target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour) to).enabled = b.enabled;
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList) Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values are handed over as the same reference, so a plain serializable class or
            // a dictionary field ends up shared by original and copy; Unity copies serializable
            // plain classes by value and leaves non-serialized fields at their initial values.
            return value;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int) Math.Floor(f); }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Time
    {
        public static float timeScale = 1f, deltaTime, unscaledDeltaTime, unscaledTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("Debug.Log: " + message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run; Unity keeps PlayerPrefs on disk between runs.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>The project's player settings; the example and the tests set them.</summary>
    public static class Application
    {
        public static string companyName = "", productName = "", bundleIdentifier = "";
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>
        /// Only prints the URL; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public enum KeyCode { None, U }

    public static class Input
    {
        /// <summary>The key pressed in the coming frame; the example and the tests set it.</summary>
        public static KeyCode keyDown;
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the object's name; no sound is played.
        /// </summary>
        public void Play() { Console.WriteLine("AudioSource.Play: " + name); }
    }

    public class Sprite : Object { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Image : Behaviour { public Sprite sprite; }
    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        internal static int active;
        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }
        /// <summary>
        /// Only records the index and prints it; unlike Unity, no objects are destroyed and no
        /// scene is loaded.
        /// </summary>
        public static void LoadScene(int buildIndex) { active = buildIndex; Console.WriteLine("SceneManager.LoadScene: " + buildIndex); }
    }
}
