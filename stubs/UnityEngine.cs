// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call,
// doing what Unity does with them. The frame loop, printing and input live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name = string.Empty;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            return ReferenceEquals(this, other);
        }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Cloner.copy_tree(source, null, map);
            copy.name = source.name + "(Clone)";
            Cloner.fill_fields(map);
            Engine.wake(copy);
            return (T)map[original];
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored in this stub, while Unity gives the copy that
            // rotation as well.
            T copy = Instantiate(original);
            GameObject go = copy as GameObject ?? ((Component)(object)copy).gameObject;
            go.transform.position = position;
            return copy;
        }
        public static void Destroy(Object obj) { if (obj) Engine.destroy_later(obj); }
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object here gets a RectTransform and, by default, the name GameObject, where
            // Unity gives a plain Transform and names an unnamed object New Game Object.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.add_root(this);
        }
        internal GameObject(string name, bool noRoot)
        {
            this.name = name;
        }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool in_scene
        {
            get { Transform t = transform; while (t.parent != null) t = t.parent; return !t.gameObject.asset && !destroyed; }
        }
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!value) Engine.stop_coroutines(this);
            else Engine.wake(this);
        }
        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }
        /// <summary>
        /// includeInactive is ignored, so inactive children are always searched; Unity skips them
        /// by default and whenever it is false.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = true) where T : class
        {
            var found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Cloner.serialized_defaults(c);
            components.Add(c);
            if (!Engine.loading && in_scene && activeInHierarchy) Engine.awake(c);
            return c;
        }
        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Engine.find_method(c.GetType(), methodName, value == null ? 0 : 1);
                if (m == null) continue;
                found = true;
                try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value }); }
                catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            }
            if (!found) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal float resume_at;
        internal object waiting;
    }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public partial class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.start_coroutine(this, routine); }
    }

    public class Transform : Component
    {
        internal Transform parent_t;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// A stored field here, not derived from rotation as in Unity, so setting rotation leaves
        /// it unchanged.
        /// </summary>
        public Vector3 forward = new Vector3(0, 0, 1);

        public Transform parent { get { return parent_t; } }
        public Vector3 position
        {
            // Adds up the parents' local positions only, ignoring their rotation and scale, which
            // Unity applies.
            get { return parent_t == null ? localPosition : parent_t.position + localPosition; }
            set { localPosition = parent_t == null ? value : value - parent_t.position; }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parent_t != null) parent_t.children.Remove(this);
            else Engine.remove_root(gameObject);
            parent_t = p;
            if (p != null) p.children.Add(this);
            else Engine.add_root(gameObject);
            position = world;
            if (p != null && gameObject.in_scene) Engine.wake(gameObject);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetSiblingIndex(int index)
        {
            if (parent_t == null) return;
            parent_t.children.Remove(this);
            parent_t.children.Insert(Math.Min(Math.Max(index, 0), parent_t.children.Count), this);
        }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 offsetMin, offsetMax;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public Vector3 normalized
        {
            get { float m = (float)Math.Sqrt(x * x + y * y + z * z); return m == 0 ? this : this / m; }
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class Mathf
    {
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Time
    {
        /// <summary>
        /// A plain field starting at 0.02 in this stub; Unity measures it from each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 960;
    }

    public static class Debug
    {
        public static System.IO.TextWriter output = Console.Error;
        public static void Log(object message) { output.WriteLine(message); }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public static Camera main
        {
            // Returns the first camera found among the scene objects, with no regard to tag or
            // enabled; Unity returns the first enabled camera tagged MainCamera.
            get { foreach (GameObject go in Engine.scene_objects()) { var c = go.GetComponent<Camera>(); if (c != null) return c; } return null; }
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }
    public static class Input
    {
        public static float scroll;
        public static List<Touch> touches = new List<Touch>();
        /// <summary>
        /// Only the mouse scroll wheel axis has a value here and every other name gives 0, where
        /// Unity reports the input of the axes defined for the project.
        /// </summary>
        public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public class Sprite : Object { }

    public static class Resources
    {
        // the game's art is not here: every path gives a blank placeholder sprite named by its path
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Sprite)) return new Sprite { name = path };
            return null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run; Unity's PlayerPrefs keep them on disk between
        /// sessions.
        /// </summary>
        static Dictionary<string, float> floats = new Dictionary<string, float>();
        public static void SetFloat(string key, float value) { floats[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return floats.TryGetValue(key, out float v) ? v : defaultValue; }
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        /// <summary>
        /// Nothing is played, so isPlaying stays true until Stop; in Unity it turns false once the
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }
    public class Renderer : Component
    {
        /// <summary>
        /// Hands back the stored array itself; Unity's getter returns a new array of materials
        /// instanced for this renderer.
        /// </summary>
        public Material[] materials = new Material[0];
    }
}
