// Stand-in for the game engine's scripting API (namespace UnityEngine): only the members that the
// game's scripts, the console host and the tests call. Nothing is drawn, simulated or heard; the
// frame loop that calls the scripts is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public enum Space { World, Self }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object reads as null and as false, as the scripts expect.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the whole hierarchy, with its components and their field values, into the scene.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Components are copied field by field, so a script field that points into the
            // original hierarchy still points there in the copy. Unity instead redirects such
            // references to the copied objects.
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// This stub only marks the given object, so a GameObject's components and children still
        /// read as alive. Unity destroys them along with it.
        /// </summary>
        public static void DestroyImmediate(Object obj) => obj.destroyed = true;
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Activation here runs only Awake, on first activation; OnEnable is never called,
            // unlike in Unity.
            if (value == active) return;
            // Hidden objects' behaviours are collected before the flag drops out the branch.
            List<MonoBehaviour> hidden = activeInHierarchy && !value ? Tree(true).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList() : null;
            active = value;
            if (hidden != null)
                foreach (MonoBehaviour b in hidden)
                {
                    b.coroutines.Clear();
                    if (b.enabled) Engine.Disabled(b);
                }
            else if (activeInHierarchy) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (component is MonoBehaviour b && activeInHierarchy) Engine.Awake(b);
            return component;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, with the value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                received |= Engine.Call(b, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only the whole name is compared, so a path such as "Parent/Child" finds nothing here,
        /// unlike Unity's Find.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>This object and its descendants; with activeOnly, inactive branches are left out.</summary>
        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                if (!activeOnly || child.gameObject.active)
                    foreach (GameObject g in child.gameObject.Tree(activeOnly)) yield return g;
        }

        internal void Destroy()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.Where(c => !(c is Transform))) copy.Attach(c.Clone());
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // Enabling calls no OnEnable in this stub, unlike in Unity.
                if (!value && this is MonoBehaviour b) Engine.Disabled(b);
            }
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<(double due, string method)> invokes = new List<(double, string)>();
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Calls the named method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => invokes.Add((Engine.clock + time, methodName));
        public void CancelInvoke() => invokes.Clear();

        /// <summary>Runs the coroutine at once up to its first yield; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Engine.Resume(this, coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        public void StopAllCoroutines() => coroutines.Clear();

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            copy.invokes = new List<(double, string)>();
            copy.coroutines = new List<Coroutine>();
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            // Positions are summed without the parents' rotation or scale, unlike in Unity.
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // The angles are simply added and relativeTo is ignored. Unity instead composes the
            // rotation in the given space.
            Vector3 turned = eulerAngles + eulers;
            eulerAngles = new Vector3(turned.x % 360, turned.y % 360, turned.z % 360);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public class Collider : Component { public bool enabled = true; }

    public class BoxCollider : Collider { }

    public class Camera : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        public override string ToString() => string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// isPlaying stays true until Stop because no clip ever ends here; in Unity it turns false
        /// when the clip finishes.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) => isPlaying = true;
    }

    public static class AudioListener { public static float volume = 1; }

    /// <summary>
    /// This is always false here whatever the device, unlike Unity, which reports the device's
    /// support.
    /// </summary>
    public class Shader : Object { public bool isSupported => false; }

    public class Material : Object { public Material(Shader shader) { } }

    public static class SystemInfo { public static bool supportsImageEffects => false; }

    public static class Time
    {
        public static float deltaTime, time;
        public static float timeScale = 1;
    }

    public static class Screen { public static int sleepTimeout; }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    /// <summary>Saved values, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static int GetInt(string key) => saved.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => saved.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static void DeleteAll() => saved.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application.Quit: the game closes");
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: the browser opens " + url);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
