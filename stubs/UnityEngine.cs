// Stand-in for the part of the Unity engine that the game's scripts call. Nothing is drawn and no
// physics is solved: the host lays out the scene, sets positions, velocities and input, and runs frames.
using System.Collections.Generic;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
        public static void Destroy(Object o) {
            // Takes effect at once: the object, and for a GameObject its components, test false
            // right away, whereas Unity destroys them after the current Update loop.
            o.destroyed = true;
            if (o is GameObject g) foreach (var c in g.components) c.destroyed = true;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string name, object value = null) { gameObject.SendMessage(name, value); }
    }
    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { internal bool awoken, started; }

    public class GameObject : Object {
        public string name, tag;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        /// <summary>
        /// The second argument is the tag here; Unity's GameObject(string, params Type[]) takes
        /// components to add instead.
        /// </summary>
        public GameObject(string name, string tag = "Untagged") {
            this.name = name; this.tag = tag;
            transform = new Transform { gameObject = this };
            Scene.objects.Add(this);
        }
        public T AddComponent<T>() where T : Component, new() {
            // Awake waits for the next Scene.Frame here; Unity runs Awake inside AddComponent on
            // an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(System.Type type) {
            return components.Find(c => c && type.IsInstanceOfType(c));
        }
        public void SendMessage(string name, object value = null) {
            // A component without the method is skipped silently; Unity's SendMessage by default
            // logs an error when no receiver is found.
            foreach (var c in components.ToArray()) if (c) Scene.Call(c, name, value);
        }
        public static GameObject Find(string name) { return Scene.objects.Find(g => g && g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Scene.objects.Find(g => g && g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Scene.objects.FindAll(g => g && g.tag == tag).ToArray();
        }
    }

    // The host's scene: the live objects and the call that runs one frame.
    public static class Scene {
        public static List<GameObject> objects = new List<GameObject>();
        internal static bool unload;

        internal static void Call(Component c, string name, object value = null) {
            var m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
        static void CallAll(string name, System.Func<MonoBehaviour, bool> pick = null) {
            foreach (var g in objects.ToArray())
                foreach (var c in g.components.ToArray())
                    if (c && c is MonoBehaviour b && (pick == null || pick(b))) Scene.Call(b, name);
        }
        public static void Clear() {
            objects.Clear(); unload = false;
            Input.Clear(); Input.keys.Clear(); Input.axes.Clear(); Input.touches.Clear();
        }
        public static void Frame() {
            GUI.controls.Clear();
            CallAll("Awake", b => !b.awoken && (b.awoken = true));
            CallAll("Start", b => !b.started && (b.started = true));
            // FixedUpdate and OnGUI each run exactly once a frame here, where Unity may run
            // FixedUpdate zero or several times a frame and OnGUI once per GUI event.
            CallAll("FixedUpdate");
            CallAll("Update");
            CallAll("OnGUI");
            Time.time += Time.deltaTime;
            Input.Clear();
            objects.RemoveAll(g => !g);
            if (unload) objects.Clear();
            unload = false;
        }
    }

    public class Transform : Component {
        Vector3 local;
        Transform parentTransform;
        public Quaternion rotation = new Quaternion(N.Quaternion.Identity);
        public Vector3 position {
            // Only the parent's position is added; Unity also applies the parent's rotation and
            // scale.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Transform parent {
            get { return parentTransform; }
            set { var p = position; parentTransform = value; position = p; }
        }
        public Vector3 up { get { return new Vector3(N.Vector3.Transform(N.Vector3.UnitY, rotation.q)); } }
    }

    public class Rigidbody : Component {
        public Vector3 velocity, centerOfMass;
        public bool isKinematic;
    }
    public class Collider : Component {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// An axis-aligned box from position and size alone; Unity's bounds follow rotation and
        /// scale.
        /// </summary>
        public Bounds bounds { get { return new Bounds { center = transform.position, size = size }; } }
    }
    public class WheelCollider : Collider {
        public float radius, suspensionDistance, steerAngle, rpm, motorTorque, brakeTorque;
    }
    public class Collision { public GameObject gameObject; }
    public struct RaycastHit { public Vector3 point; }

    public struct Bounds {
        public Vector3 center, size;
        public bool Contains(Vector3 p) {
            return System.Math.Abs(p.x - center.x) <= size.x / 2 && System.Math.Abs(p.y - center.y) <= size.y / 2
                && System.Math.Abs(p.z - center.z) <= size.z / 2;
        }
    }

    public static class Physics {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
            hit = new RaycastHit();
            var o = origin.v; var d = N.Vector3.Normalize(direction.v);
            float best = maxDistance; bool found = false;
            foreach (var g in Scene.objects) foreach (var c in g.components) {
                var box = c as Collider;
                if (!box || box is WheelCollider || box.bounds.Contains(origin)) continue;
                var half = box.size.v / 2; var centre = box.transform.position.v;
                float near = 0, far = best;
                for (int i = 0; i < 3; i++) {
                    float a = (centre[i] - half[i] - o[i]) / d[i], b = (centre[i] + half[i] - o[i]) / d[i];
                    if (float.IsNaN(a) || float.IsNaN(b)) { a = float.NegativeInfinity; b = float.PositiveInfinity; }
                    near = System.Math.Max(near, System.Math.Min(a, b));
                    far = System.Math.Min(far, System.Math.Max(a, b));
                }
                if (near <= far) { best = near; found = true; }
            }
            if (found) hit.point = new Vector3(o + d * best);
            return found;
        }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 v { get { return new N.Vector3(x, y, z); } }
        public float magnitude { get { return v.Length(); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.v + b.v); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.v - b.v); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.v); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.v * f); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(N.Vector3.Lerp(a.v, b.v, Mathf.Clamp(t, 0, 1))); }
        public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.v, b.v); }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }
    public struct Quaternion {
        internal N.Quaternion q;
        internal Quaternion(N.Quaternion q) { this.q = q; }
        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) {
            const float rad = (float)System.Math.PI / 180;
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
        }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) { return System.Math.Clamp(value, min, max); }
        public static float MoveTowards(float current, float target, float maxDelta) {
            return System.Math.Abs(target - current) <= maxDelta ? target : current + System.Math.Sign(target - current) * maxDelta;
        }
    }
    public static class Random {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }
    public static class Debug {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }
    public static class Time {
        /// <summary>
        /// deltaTime is a fixed 0.02 s per frame, not measured as in Unity.
        /// </summary>
        public static float deltaTime = 0.02f, time;
    }

    public enum KeyCode { R, F1, Space, DownArrow, S, Escape }
    public struct Touch { public Vector2 position; public int tapCount; }
    public static class Input {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static List<Touch> touches = new List<Touch>();
        public static void Press(KeyCode key) { keys.Add(key); down.Add(key); }
        public static void Release(KeyCode key) { keys.Remove(key); up.Add(key); }
        internal static void Clear() { down.Clear(); up.Clear(); GUI.click = null; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0; }
    }

    public static class Screen {
        public static int width = 1024, height = 768, sleepTimeout;
    }
    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }
    public static class Application {
        public static int loadedLevel, levelCount = 1;
        public static void LoadLevel(int level) {
            loadedLevel = level;
            Scene.unload = true;
            System.Console.WriteLine("Level " + level + " loaded");
        }
        public static void OpenURL(string url) { System.Console.WriteLine("Opened " + url); }
    }
    public static class PlayerPrefs {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Held in memory only; Unity's PlayerPrefs persist between runs.
        /// </summary>
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        /// <summary>
        /// Edges count as inside here; Unity's Rect.Contains leaves out the far x and y edges.
        /// </summary>
        internal bool Contains(Vector2 p) { return p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height; }
    }
    public struct Control { public string kind, text, style; public Rect rect; }
    public static class GUI {
        public static GUISkin skin;
        public static List<Control> controls = new List<Control>();
        public static Vector2? click;
        public static void Label(Rect rect, string text, string style) {
            controls.Add(new Control { kind = "Label", rect = rect, text = text, style = style });
        }
        public static bool Button(Rect rect, string text, string style = "button") {
            controls.Add(new Control { kind = "Button", rect = rect, text = text, style = style });
            return click.HasValue && rect.Contains(click.Value);
        }
    }
    public class GUISkin { }
    public class Texture { }
    public class Texture2D : Texture { }
    public class GUITexture : Behaviour { public Rect pixelInset; }
    public class HideInInspector : System.Attribute { }
}
