// A plain stand-in for the Unity engine: only the members that the scripts in src/Game call, and Engine,
// the engine's part of one frame, for the host (examples/Play) and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Vector3? click; // the host's pending click, in screen coordinates, for this frame
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void Clear()
        {
            objects.Clear();
            contacts.Clear();
            click = null;
            Input.held.Clear();
            Application.levelAsked = null;
        }

        /// <summary>
        /// Unity runs Awake as soon as a component is added; here Awake and Start both wait for the
        /// next Frame, and every hook is found by name through reflection.
        /// </summary>
        public static void Frame()
        {
            List<Component> all = objects.SelectMany(o => o.components).ToList();
            List<Component> fresh = all.Where(c => !c.started).ToList();
            foreach (Component c in fresh) { c.started = true; Send(c, "Awake"); }
            foreach (Component c in fresh) Send(c, "Start");
            foreach (Component c in all) Send(c, "Update");

            // Unlike Unity, where a 2D collision or trigger message needs a Rigidbody2D on either
            // object, contacts here need none. Any two colliders less than one unit apart on both
            // x and y count as touching.
            List<Collider2D> colliders = objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
                    if (Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1) now.Add((colliders[i], colliders[j]));
                }
            foreach ((Collider2D a, Collider2D b) in now.Except(contacts).ToList()) { Touch(a, b); Touch(b, a); }
            contacts = now;

            GUI.buttons.Clear();
            foreach (Component c in objects.SelectMany(o => o.components).ToList()) Send(c, "OnGUI");
            click = null;
        }

        static void Touch(Collider2D self, Collider2D other)
        {
            foreach (Component c in self.gameObject.components.ToList())
                if (self.isTrigger || other.isTrigger) Send(c, "OnTriggerEnter2D", other);
                else Send(c, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }

        static void Send(Component c, string message, params object[] args)
        {
            if (!c.gameObject.destroyed) c.GetType().GetMethod(message)?.Invoke(c, args.Length == 0 ? null : args);
        }
    }

    public class Object
    {
        /// <summary>
        /// Unity copies the whole object with its components; this copy keeps only the name with
        /// (Clone), the tag, the layer and the position, and ignores the rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Unity destroys the object after the current frame's updates; here it leaves the scene at
        /// once and its components get no more messages.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            Engine.objects.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform { public Vector3 position; }
    public class Collider2D : Component { public bool isTrigger; }
    public class BoxCollider2D : Collider2D { }
    public class Rigidbody2D : Component { public float mass = 1, gravityScale = 1; }
    public class Collision2D { public GameObject gameObject; }
    public class Renderer : Component { public Bounds bounds => new Bounds { center = transform.position }; }
    public struct Bounds { public Vector3 center; }
    /// <summary>
    /// Unity's identity is (0, 0, 0, 1); this one is all zeros.
    /// </summary>
    public struct Quaternion { public static Quaternion identity = new Quaternion(); }
    public struct Color { public float r, g, b, a; public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 }; }
    public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float d = Distance(current, target);
            if (d <= maxDistanceDelta || d == 0) return target;
            float t = maxDistanceDelta / d;
            return new Vector3(current.x + (target.x - current.x) * t, current.y + (target.y - current.y) * t, current.z + (target.z - current.z) * t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
    public static class Time { public static float deltaTime = 0.02f; }
    public static class Screen { public static int width = 800, height = 600; }

    public static class Input
    {
        public static HashSet<string> held = new HashSet<string>(); // the keys the host holds
        public static bool GetKey(string name) => held.Contains(name);
    }

    public static class Application
    {
        public static string levelAsked; // the level last asked for, for the host to load
        public static string loadedLevelName; // the level the host loaded last
        public static void LoadLevel(string name) => levelAsked = name;
    }

    public class GUIStyle { }
    public class GUISkin { public GUIStyle button; }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static List<string> buttons = new List<string>(); // the labels of the buttons drawn in this frame
        static Stack<Vector3> groups = new Stack<Vector3>();
        static Vector3 offset;

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset = new Vector3(offset.x + position.x, offset.y + position.y, 0);
        }

        public static void EndGroup() => offset = groups.Pop();

        public static bool Button(Rect position, string text)
        {
            buttons.Add(text);
            float x = Engine.click?.x - offset.x - position.x ?? -1, y = Engine.click?.y - offset.y - position.y ?? -1;
            if (x < 0 || y < 0 || x >= position.width || y >= position.height) return false;
            Engine.click = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) => GUI.BeginGroup(screenRect);
        public static void EndArea() => GUI.EndGroup();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityScript.Lang
{
    public class Array : System.Collections.Generic.List<object>
    {
        public void Push(object value) => Add(value);
    }
}
