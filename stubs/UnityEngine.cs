// Stand-in for the Unity engine (UnityEngine): objects, components, lifecycle, frame step,
// coroutines, Invoke, time, input and PlayerPrefs; only what the game's scripts call.
// Engine is the host's side of it: the scenes by build index, the frame step and a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quit;
        internal static double now;
        internal static int nextScene = -1;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();

        public static void Reset()
        {
            roots.Clear(); doomed.Clear(); routines.Clear(); invokes.Clear(); scenes.Clear(); Physics.touching.Clear();
            PlayerPrefs.prefs.Clear(); Input.keysUp.Clear(); AndroidJavaObject.calls.Clear(); StartApp.StartAppWrapper.adsLoaded = 0;
            Input.acceleration = Input.mousePosition = Vector3.zero;
            now = Time.time = Time.deltaTime = 0; nextScene = -1; quit = false;
        }

        /// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go) { roots.Remove(go); return go; }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (double end = now + seconds - 1e-4; now < end;) Step(dt);
        }

        /// <summary>One frame: Awake/OnEnable, Start, Update, coroutines and invokes, triggers, LateUpdate, destruction.</summary>
        public static void Step(float dt = 0.02f)
        {
            now += dt; Time.time = (float)now; Time.deltaTime = dt;
            // Awake and OnEnable of a new component wait for the next frame here, while Unity
            // calls them as soon as the component is added or instantiated on an active object.
            foreach (Component c in Components()) if (!c.awoken && c.gameObject.activeInHierarchy) Enable(c);
            foreach (Component c in Components()) if (!c.started && c.Live) { c.started = true; c.Send("Start"); }
            foreach (Component c in Components()) if (c.started && c.Live) c.Send("Update");
            foreach (Routine r in routines.ToArray())
                if (r.stopped || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.at <= now + 1e-4) Advance(r);
            foreach (var call in invokes.ToArray())
                if (call.at <= now + 1e-4) { invokes.Remove(call); if (!call.owner.destroyed) call.owner.Send(call.method); }
            Physics.Triggers();
            foreach (Component c in Components()) if (c.started && c.Live) c.Send("LateUpdate");
            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear(); Input.keysUp.Clear();
            if (nextScene < 0) return;
            foreach (GameObject g in roots.ToArray()) Kill(g);
            routines.Clear(); invokes.Clear(); Physics.touching.Clear();
            int index = nextScene; nextScene = -1;
            scenes[index]();
        }

        internal static List<Component> Components() =>
            roots.ToArray().SelectMany(g => g.Tree()).SelectMany(g => g.components.ToArray()).ToList();

        internal static void Enable(Component c)
        {
            if (!c.awoken) { c.awoken = true; c.Send("Awake"); }
            if (c.Live) c.Send("OnEnable");
        }

        internal static void Advance(Routine r)
        {
            if (!r.e.MoveNext() || r.stopped) routines.Remove(r);
            else r.at = now + (r.e.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent, whereas Unity calls them on the scripts it destroys.
        /// </summary>
        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c) { c.gameObject.components.Remove(c); return; }
            GameObject g = (GameObject)o;
            foreach (Component part in g.components) part.destroyed = true;
            foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
            roots.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
        }
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator e;
        public double at;
        public bool stopped;
    }

    public class Object
    {
        public string name = "";
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) { if (obj != null) Engine.doomed.Add(obj); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone();
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this; c.awoken = c.started = false;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>This object and its active descendants.</summary>
        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.Where(t => t.gameObject.active).SelectMany(t => t.gameObject.Tree()));

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                foreach (Component c in Tree().SelectMany(g => g.components).ToArray()) Engine.Enable(c);
        }

        public static GameObject Find(string name) =>
            Engine.roots.ToArray().SelectMany(g => g.Tree()).FirstOrDefault(g => g.active && g.name == name);

        /// <summary>
        /// options is ignored: a message with no receiver is never reported, while Unity logs an
        /// error for RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            foreach (Component c in Tree().SelectMany(g => g.components).ToArray())
                if (c is MonoBehaviour) c.Send(methodName);
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name) { layer = layer, active = active };
            // Copy is a memberwise clone, so every field is copied and reference-type fields are
            // shared with the original. Unity copies only serialized fields and gives serialized
            // lists and arrays their own copies.
            foreach (Component c in components.Skip(1)) clone.Attach(c.Copy());
            foreach (Transform child in transform.children)
            {
                GameObject part = child.gameObject.Clone();
                part.transform.parent = clone.transform;
                part.transform.localPosition = child.localPosition;
                part.transform.localRotation = child.localRotation;
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        internal bool Live => !destroyed && gameObject.activeInHierarchy && (!(this is Behaviour b) || b.enabled);
        internal Component Copy() => (Component)MemberwiseClone();

        /// <summary>Calls the script's method of that name, public or not, as Unity's messages do.</summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once; the frame step resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { owner = this, e = routine };
            Engine.routines.Add(r);
            Engine.Advance(r);
        }

        /// <summary>The routine ends at its next yield, so one that stops itself runs on to it.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Routine r in Engine.routines) if (r.e == routine) r.stopped = true;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform == null) Engine.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) Engine.roots.Add(gameObject); else value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // No scale enters the world position here; Unity also applies the parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers, Space relativeTo) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public enum Space { World, Self }
    public enum KeyCode { Escape }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Set by the host: the tilt, the cursor and the keys released this frame.</summary>
    public static class Input
    {
        public static Vector3 acceleration, mousePosition;
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag the host reads; the frame step keeps running, unlike a built Unity
        /// player, which closes.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }
}
