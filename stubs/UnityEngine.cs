// A stand-in for the Unity engine (namespace UnityEngine): only the types and members that src/
// calls, and Engine, the frame loop that a host drives them with. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// worldPositionStays is ignored here; and unlike Unity, which runs Awake and OnEnable of
        /// an active copy inside Instantiate, this copy's scripts wake only in a later
        /// Engine.Frame, and only if it sits under a root.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            return original.Clone(parent);
        }

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Clone(null);
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> m_Components = new List<Component>();

        public string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a new GameObject has a
            // plain Transform.
            transform = AddComponent<RectTransform>();
        }

        public T GetComponent<T>() where T : Component
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            m_Components.Add(component);
            return component;
        }

        /// <summary>
        /// Sends OnEnable or OnDisable at once to the scripts whose active-in-hierarchy state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (activeInHierarchy != wasActive)
            {
                Notify(value);
            }
        }

        private void Notify(bool active)
        {
            foreach (var script in Scripts().ToList())
            {
                script.SetEnabled(active);
            }
            foreach (var child in transform.m_Children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Notify(active);
                }
            }
        }

        internal IEnumerable<MonoBehaviour> Scripts()
        {
            return m_Components.OfType<MonoBehaviour>();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.m_Children.SelectMany(child => child.gameObject.Tree()));
        }

        internal GameObject Clone(Transform parent)
        {
            // The copy keeps the original's name, unlike Unity, which appends (Clone) to it.
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            foreach (var component in m_Components.Where(component => component != transform))
            {
                copy.m_Components.Add(component.Clone(copy));
            }
            foreach (var child in transform.m_Children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        private Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount => m_Children.Count;

        /// <summary>
        /// Setting it moves the object under the new parent.
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = value;
                m_Parent?.m_Children.Add(this);
            }
        }

        /// <summary>
        /// Only direct children are matched by whole name here; Unity's Find also takes a path such
        /// as a/b.
        /// </summary>
        public Transform Find(string name)
        {
            return m_Children.FirstOrDefault(child => child.name == name);
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }

    public class MonoBehaviour : Component
    {
        private bool m_Awoken;
        private bool m_Enabled;
        internal bool m_Started;

        /// <summary>
        /// Calls the method after that many seconds of frames, even if the object is deactivated meanwhile.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Awake comes once, the first time the script is enabled.
        /// </summary>
        internal void SetEnabled(bool value)
        {
            if (value && !m_Awoken)
            {
                m_Awoken = true;
                Call("Awake");
            }
            if (value != m_Enabled)
            {
                m_Enabled = value;
                Call(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal override Component Clone(GameObject owner)
        {
            var copy = (MonoBehaviour)base.Clone(owner);
            copy.m_Awoken = copy.m_Enabled = copy.m_Started = false;
            return copy;
        }
    }

    /// <summary>
    /// Not part of Unity: the frame loop, clicks and key presses with which a host drives the scripts.
    /// </summary>
    public static class Engine
    {
        private static readonly List<(MonoBehaviour Script, string Method, double Time)> s_Invokes =
            new List<(MonoBehaviour Script, string Method, double Time)>();
        private static double s_Time;

        internal static void Schedule(MonoBehaviour script, string methodName, float delay)
        {
            s_Invokes.Add((script, methodName, s_Time + delay));
        }

        /// <summary>
        /// One frame over the scripts under the roots: Awake and OnEnable where due, Start, the due
        /// Invoke calls, Update, then OnGUI.
        /// </summary>
        public static void Frame(IEnumerable<GameObject> roots, float deltaTime)
        {
            Time.deltaTime = deltaTime;
            s_Time += deltaTime;
            Input.s_Down = Input.s_Pressed;
            Input.s_Pressed = new HashSet<KeyCode>();

            var scripts = roots.SelectMany(root => root.Tree()).SelectMany(go => go.Scripts()).ToList();
            var active = scripts.Where(script => script.gameObject.activeInHierarchy);
            foreach (var script in active)
            {
                script.SetEnabled(true);
            }
            foreach (var script in active)
            {
                Begin(script);
            }

            var due = s_Invokes.Where(i => i.Time <= s_Time && scripts.Contains(i.Script)).OrderBy(i => i.Time).ToList();
            s_Invokes.RemoveAll(due.Contains);
            foreach (var invoke in due)
            {
                invoke.Script.Call(invoke.Method);
            }

            foreach (var script in active)
            {
                Begin(script);
                script.Call("Update");
            }
            foreach (var script in active)
            {
                script.Call("OnGUI");
            }
        }

        private static void Begin(MonoBehaviour script)
        {
            if (!script.m_Started)
            {
                script.m_Started = true;
                script.Call("Start");
            }
        }

        /// <summary>
        /// A click on the object: its Button's onClick, and OnMouseDown to its scripts.
        /// </summary>
        public static void Click(GameObject target)
        {
            target.GetComponent<UI.Button>()?.onClick.Invoke();
            foreach (var script in target.Scripts().ToList())
            {
                script.Call("OnMouseDown");
            }
        }

        /// <summary>
        /// Input.GetKeyDown sees the key in the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Input.s_Pressed.Add(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, unlike Unity, which reports the actual screen or window
        /// size.
        /// </summary>
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    public enum KeyCode
    {
        Mouse1 = 324
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        /// <summary>
        /// Always the zero vector here, unlike Unity, which gives the pointer's position.
        /// </summary>
        public static Vector3 mousePosition { get; }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        /// <summary>
        /// From 0 to 1, both included.
        /// </summary>
        public static float value => s_Random.Next(0x1000001) / (float)0x1000000;

        public static int Range(int minInclusive, int maxExclusive)
        {
            return s_Random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + value * (maxInclusive - minInclusive);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);

        public static int Abs(int value) => Math.Abs(value);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero => new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Blank: there is no art here.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// Nothing is drawn: the canvases and GUI do nothing.
    /// </summary>
    public class Canvas : Component
    {
        public static void ForceUpdateCanvases()
        {
        }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    /// <summary>
    /// Keeps only that it plays.
    /// </summary>
    public class Animation : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true once set here, unlike Unity, where it turns false when the clip
            // ends.
            isPlaying = true;
        }
    }

    /// <summary>
    /// Keeps only the named bools.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return m_Bools.TryGetValue(name, out var value) && value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
