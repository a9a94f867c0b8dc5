// A stand-in for Unity, not Unity: only the members this project calls, each working as Unity
// documents it, plus the part of Unity's player that runs a scene (Engine: the frame loop and
// scene loading). Every turn in this project is about Z, so a Transform keeps only that angle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        /// <summary>
        /// The comparison is exact here, unlike Unity, whose Color equality goes through Vector4
        /// and lets tiny differences pass.
        /// </summary>
        public static bool operator ==(Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
        public static bool operator !=(Color p, Color q) => !(p == q);
        public override bool Equals(object o) => o is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public struct LayerMask
    {
        public int value;
        // Unity's built-in layers and the project's "Movable", by number.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Movable" };
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public enum KeyCode { Space, RightArrow, LeftArrow, LeftShift }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public class Object
    {
        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the copy that rotation.
        /// Components are shallow copies, so their references to the original's parts are not
        /// remapped to the copy as Unity remaps them.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            foreach (var c in original.components.Skip(1))
                copy.components.Add(c.CopyTo(copy));
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// This matches on the name alone, with no active check, unlike Unity, which finds only
        /// active objects and reads a name holding '/' as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour m) m.started = false;
            return c;
        }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour { internal bool started; }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        /// <summary>
        /// The axis is ignored and the turn is always about Z, unlike Unity, which turns about the
        /// given axis.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            position = point + Turn(position - point, angle);
            eulerAngles.z = ((eulerAngles.z + angle) % 360 + 360) % 360;
        }

        static Vector3 Turn(Vector3 v, float angle)
        {
            float r = angle * MathF.PI / 180, cos = MathF.Cos(r), sin = MathF.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    // An axis-aligned box round its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider o)
        {
            Vector3 d = o.transform.position - transform.position;
            return Math.Abs(d.x) < (size.x + o.size.x) / 2 && Math.Abs(d.y) < (size.y + o.size.y) / 2 && Math.Abs(d.z) < (size.z + o.size.z) / 2;
        }
    }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        // The nearest collider the segment meets; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction * (1 / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z));
            float nearest = maxDistance;
            foreach (var c in Engine.All<Collider>())
            {
                Vector3 o = origin - c.transform.position, h = c.size * 0.5f;
                float enter = float.MinValue, exit = float.MaxValue;
                Slab(o.x, direction.x, h.x, ref enter, ref exit);
                Slab(o.y, direction.y, h.y, ref enter, ref exit);
                Slab(o.z, direction.z, h.z, ref enter, ref exit);
                if (enter > 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        static void Slab(float o, float d, float half, ref float enter, ref float exit)
        {
            if (d == 0)
            {
                if (Math.Abs(o) > half) exit = float.MinValue;
                return;
            }
            float t1 = (-half - o) / d, t2 = (half - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
        }
    }

    // The part of Unity's player that runs a scene: its objects, the frame loop and loading.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>();

        // Loads a scene at once, as the player loads its first scene.
        public static void Load(string sceneName)
        {
            objects.Clear();
            touching.Clear();
            SceneManager.active = new Scene { name = sceneName };
            SceneManager.scenes[sceneName]();
        }

        // One fixed step of 0.02 s with these keys held.
        public static void Frame(IEnumerable<KeyCode> keys)
        {
            Input.held = new HashSet<KeyCode>(keys);
            Time.time += 0.02f;
            var scripts = All<MonoBehaviour>().ToList();
            foreach (var s in scripts.Where(s => s.enabled && !s.started))
            {
                s.started = true;
                Send(s, "Start");
            }
            scripts.ForEach(s => Send(s, "FixedUpdate"));
            var colliders = All<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Pairs here need no Rigidbody, unlike Unity, which raises trigger events only when
            // one of the two colliders has one.
            foreach (var a in colliders)
                foreach (var b in colliders.Where(b => b != a && (a.isTrigger || b.isTrigger) && a.Overlaps(b)))
                    if (now.Add((a, b)) && !touching.Contains((a, b)))
                        a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter", b));
            touching = now;
            scripts.ForEach(s => Send(s, "Update"));
            scripts.ForEach(s => Send(s, "LateUpdate"));
            if (SceneManager.pending != null)
            {
                string name = SceneManager.pending;
                SceneManager.pending = null;
                Load(name);
            }
        }

        static void Send(MonoBehaviour s, string method, params object[] args)
        {
            // Disabled scripts get no message here, not even OnTriggerEnter, unlike Unity, which
            // still sends trigger events to disabled MonoBehaviours.
            if (s.enabled)
                s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        // The code that builds each scene, by name; the start hands it in.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Scene active;
        internal static string pending;

        public static Scene GetActiveScene() => active;

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
