// Stand-in for the Unity engine (UnityEngine): only the members that src/ calls, keeping the
// engine rules of ../shared/ENGINE.md. Engine.cs holds the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        /// <summary>Degrees about z, then x, then y, as the engine applies them.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            float h = (float)Math.PI / 360f;
            var qx = new Quaternion((float)Math.Sin(x * h), 0f, 0f, (float)Math.Cos(x * h));
            var qy = new Quaternion(0f, (float)Math.Sin(y * h), 0f, (float)Math.Cos(y * h));
            var qz = new Quaternion(0f, 0f, (float)Math.Sin(z * h), (float)Math.Cos(z * h));
            return qy * qx * qz;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            double wa = 1 - t, wb = t;
            if (dot < 0.9999)
            {
                double angle = Math.Acos(dot), sin = Math.Sin(angle);
                wa = Math.Sin((1 - t) * angle) / sin;
                wb = Math.Sin(t * angle) / sin;
            }
            return new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y),
                (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
        }

        /// <summary>The angle about z in degrees, 0 to 360, for the host's screen.</summary>
        public float zAngle =>
            (float)((Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * 180 / Math.PI + 360) % 360);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();
        /// <summary>0 to 1, both ends included.</summary>
        public static float value => (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second per frame, whereas Unity reports the real time the
        /// last frame took.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode { Z, X, LeftArrow, RightArrow, Escape }

    public enum TouchPhase { Began, Stationary }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key) && !Engine.lastKeys.Contains(key);
        public static int touchCount => Engine.touches.Length;
        public static Touch GetTouch(int index) => Engine.touches[index];
    }

    /// <summary>As in the engine, the size can't be read while a component is created.</summary>
    public static class Screen
    {
        /// <summary>
        /// Always 480 by 800 here, whatever the display, whereas Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width => Size(480);
        public static int height => Size(800);
        static int Size(int size) => Engine.constructing
            ? throw new InvalidOperationException("Screen can't be read while a component is created; read it in Start")
            : size;
    }

    /// <summary>Kept in memory for the run, across level loads.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void LoadLevel(string name)
        {
            int index = Engine.scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Level '" + name + "' is not in the scene list");
            else Engine.pendingLevel = index;
        }
        /// <summary>Marks the run as over; the host stops reading commands.</summary>
        public static void Quit()
        {
            Engine.quit = true;
            Console.WriteLine("Application quit");
        }
        /// <summary>
        /// Only prints the URL; Unity would open it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    public class WaitForEndOfFrame { }

    public class Coroutine { }

    public class Object
    {
        internal bool destroyed;
        public string name;

        /// <summary>A destroyed or null object tests false.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add((GameObject)obj);

        public static T Instantiate<T>(T original) where T : Object
        {
            // GameObjects only; Unity also clones from a component, returning the copy's matching
            // component.
            var go = (GameObject)(Object)original;
            return (T)(Object)go.Clone(go.transform.localPosition, go.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            ((GameObject)original).Clone(position, rotation);
    }

    /// <summary>A new object joins the loaded scene, and starts on the next frame.</summary>
    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        /// <summary>
        /// No OnEnable or OnDisable message is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components)
                if (c is T t) return t;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c;
            try { Engine.constructing = true; c = new T { gameObject = this }; }
            finally { Engine.constructing = false; }
            // No Awake is sent when the component is added, whereas Unity calls Awake at once.
            components.Add(c);
            return c;
        }

        /// <summary>Copies the object with its components' field values.</summary>
        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components)
                if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            // Shallow copy: arrays and lists stay shared with the original, whereas Unity's clone
            // gets its own.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour mb) mb.started = false;
            return copy;
        }
    }

    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;
    }

    public class Behaviour : Component { }

    public class Collider2D : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class TrailRenderer : Component
    {
        public float startWidth;
    }

    public class Texture : Object { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield at once; each yield resumes at the end of a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Yielded values are ignored: the routine resumes at Frame's next coroutine step,
            // possibly in the same frame, whereas Unity resumes a null yield on the next frame.
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
            return new Coroutine();
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls the script's own Start, Update or OnTriggerEnter2D, where it has one.</summary>
        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Script exceptions leave Frame unwrapped and end the frame; Unity logs them and goes
            // on.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
