// Stand-in for the Unity engine (namespace UnityEngine): not Unity. Only the types and members that the
// scripts call, with plain working bodies: objects, components, the lifecycle by reflection, one frame of
// 0.02 s on simulated time, coroutines, Invoke, Instantiate, Destroy, box colliders, input, PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static GameObject Instantiate(GameObject original)
        {
            // The copy goes under the original's parent here, unlike Unity, whose one-argument
            // Instantiate puts the clone at the scene root.
            return Engine.Copy(original, original.transform.parent, original.transform.localPosition);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Copy(original, parent, original.transform.localPosition);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored in this stub, while Unity applies it to the clone.
            return Engine.Copy(original, null, position);
        }

        // takes effect at the frame's end; the object gets no more messages from now on
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            // A Component passed here does nothing in this stub, unlike Unity, which removes that
            // component from its GameObject.
            if (go == null) return;
            foreach (GameObject g in Engine.Tree(go)) g.destroyed = true;
            Engine.destroyQueue.Add(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            // A Component passed here is ignored in this stub, while Unity keeps that component's
            // GameObject. Here a child marks its whole root, whereas Unity only honours root
            // objects.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && Engine.InScene(this)) Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        public bool CompareTag(string t) { return tag == t; }

        public static GameObject Find(string name)
        {
            // The whole name is compared here, so a path such as "a/b" finds nothing, unlike
            // Unity, which follows the path down the hierarchy.
            return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string t)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == t);
        }

        public static GameObject[] FindGameObjectsWithTag(string t)
        {
            return Engine.Live().Where(g => g.activeInHierarchy && g.tag == t).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public bool CompareTag(string t) { return gameObject.tag == t; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched here too, unlike Unity, whose default call skips
            // components on inactive GameObjects.
            foreach (GameObject go in Engine.Tree(gameObject))
            {
                T c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included here, while Unity's default call leaves them out.
            return Engine.Tree(gameObject).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        // only the turn about y is kept: Translate applies it
        public Vector3 localEulerAngles;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            // Only positions are added, so a parent's rotation and scale never affect the child
            // here, unlike Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Only direct children are matched by exact name in this stub, while Unity also accepts a
        /// path such as "a/b".
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }

        // moves along the object's own axes, as Unity does
        public void Translate(Vector3 v)
        {
            double a = localEulerAngles.y * Math.PI / 180;
            localPosition += new Vector3((float)(v.x * Math.Cos(a) + v.z * Math.Sin(a)), v.y, (float)(v.z * Math.Cos(a) - v.x * Math.Sin(a)));
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled sends no OnEnable or OnDisable here, unlike Unity, which calls both.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.Advance(c);
            if (!c.done) Engine.coroutines.Add(c);
            return c;
        }

        // stops the coroutine started with that enumerator, with its nested enumerators and its wait
        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.stack.Last() == routine);
        }

        // calls the method by name after delay seconds of game time
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, realtime;
        internal float until;
        internal Coroutine waitFor;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
    }

    // The frame loop and the scene: driven by the host, which builds the scenes and calls Step once a frame.
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Action> later = new List<Action>();
        // the host's button clicks, handled in the frame's Update as Unity's event system does
        public static readonly List<Action> clicks = new List<Action>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;

        // a fresh engine: no objects, time at 0, empty PlayerPrefs, input and services back to their start
        public static void Reset()
        {
            roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); later.Clear(); clicks.Clear(); touching.Clear();
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Clear();
            UnityEngine.SceneManagement.SceneManager.Reset();
            UnityEngine.Advertisements.Advertisement.Reset();
            UnityEngine.Purchasing.StandInStore.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
            Random.InitState(0);
        }

        // takes the object and its children out of the scene: a prefab, copied in by Instantiate
        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null, false);
            roots.Remove(go);
            return go;
        }

        // builds a scene: Awake runs once the builder has set every field
        public static void Build(Action builder)
        {
            loading = true;
            try { builder(); }
            finally { loading = false; }
            foreach (GameObject root in roots.ToList()) Awaken(root);
        }

        public static void Step()
        {
            Time.Advance();
            foreach (Behaviour b in Scripts(false)) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (Behaviour b in Scripts(true)) Send(b, "FixedUpdate");
                Physics();
            }
            foreach (Action a in clicks.ToList()) { clicks.Remove(a); Guard(a); }
            foreach (Behaviour b in Scripts(true)) Send(b, "Update");
            foreach (Pending p in invokes.Where(p => p.at <= Time.time).ToList())
            {
                invokes.Remove(p);
                Send(p.owner, p.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                // A coroutine keeps running here after its GameObject is deactivated, unlike
                // Unity, which stops coroutines on deactivation.
                if (c.owner.gameObject.destroyed) coroutines.Remove(c);
                else { Advance(c); if (c.done) coroutines.Remove(c); }
            }
            foreach (Action a in later.ToList()) { later.Remove(a); Guard(a); }
            foreach (GameObject go in destroyQueue)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            destroyQueue.Clear();
            Input.Clear();
            UnityEngine.SceneManagement.SceneManager.LoadPending();
        }

        internal static void Unload()
        {
            foreach (GameObject root in roots.Where(r => !r.keep).ToList())
            {
                foreach (GameObject g in Tree(root)) g.destroyed = true;
                roots.Remove(root);
            }
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            invokes.RemoveAll(p => p.owner.gameObject.destroyed);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static IEnumerable<GameObject> Live()
        {
            return roots.ToList().SelectMany(Tree).Where(g => !g.destroyed);
        }

        internal static bool InScene(GameObject go) { return roots.Contains(go.transform.root.gameObject); }

        static List<Behaviour> Scripts(bool started)
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>())
                .Where(b => b.enabled && b.started == started).ToList();
        }

        internal static void Awaken(GameObject go)
        {
            if (loading || !InScene(go)) return;
            foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
        }

        // sends a message to every script on the object, as Unity's SendMessage does
        internal static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (!go.destroyed) Send(b, message, arg);
        }

        // a message to every active object's scripts, as the phone's pause and resume send OnApplicationPause
        public static void Broadcast(string message, object arg)
        {
            foreach (GameObject go in Live().Where(g => g.activeInHierarchy).ToList()) SendAll(go, message, arg);
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m == null || c.gameObject.destroyed) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            Guard(() => m.Invoke(c, args));
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message);
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.waitFor != null && !c.waitFor.done) return;
                c.waitFor = null;
                if ((c.realtime ? Time.realtimeSinceStartup : Time.time) < c.until) return;
                c.until = 0;
                IEnumerator top = c.stack.Peek();
                bool more = false;
                Guard(() => more = top.MoveNext());
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case Coroutine other: c.waitFor = other; continue;
                    case WaitForSeconds w: c.realtime = false; c.until = Time.time + w.seconds; return;
                    case WaitForSecondsRealtime w: c.realtime = true; c.until = Time.realtimeSinceStartup + w.seconds; return;
                    // An AsyncOperation falls to this case and resumes on the next frame here,
                    // unlike Unity, which waits until the operation is done.
                    default: return;
                }
            }
        }

        // copies an object with its children and components; fields that point into the original point into the copy
        internal static GameObject Copy(GameObject original, Transform parent, Vector3 localPosition)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = localPosition;
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component clone = c.Copy();
                clone.gameObject = copy;
                if (clone is Behaviour b) { b.awoken = false; b.started = false; }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && list.OfType<Object>().Any(map.ContainsKey))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return value;
        }

        // two enabled colliders that begin to overlap: OnTriggerEnter (either is a trigger) or OnCollisionEnter
        static void Physics()
        {
            List<GameObject> live = Live().Where(g => g.activeInHierarchy).ToList();
            // Velocity is applied with no gravity or drag in this stub, while Unity applies
            // gravity by default.
            foreach (Rigidbody rb in live.SelectMany(g => g.components.OfType<Rigidbody>()))
                rb.transform.position += rb.velocity * Time.deltaTime;
            List<BoxCollider> colliders = live.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter", b);
                        SendAll(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision(b));
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision(a));
                    }
                }
            // Only enter messages are sent in this stub: pairs that stay in contact or separate
            // get no Stay or Exit calls, unlike Unity.
            touching.Clear();
            touching.UnionWith(now);
        }
    }

    public static class Time
    {
        public const float frame = 0.02f;
        public static float time, deltaTime, realtimeSinceStartup;
        public static float timeScale = 1f;

        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; }

        internal static void Advance()
        {
            realtimeSinceStartup += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { X, L, LeftArrow, RightArrow, UpArrow, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // what the host sets for this frame; cleared at the frame's end
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool mouseButton;
        public static float mouseX;

        internal static void Clear() { keysUp.Clear(); keysDown.Clear(); touches.Clear(); mouseButton = false; mouseX = 0; }

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : 0; }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static void Clear() { values.Clear(); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        /// <summary>
        /// Values live only in memory until Reset, unlike Unity, which saves them to disk. Reading
        /// an int from a key set with SetFloat throws a cast error here, while Unity returns the
        /// default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        // PERSISTENT_DATA_PATH where set, else a folder under the user's local application data
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "WackyWinter");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only logs the URL here, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class SystemInfo
    {
        public static float batteryLevel = -1;
        public static string deviceModel = "unknown";
        public static string operatingSystem = Environment.OSVersion.ToString();
    }

    public class WWW
    {
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Random
    {
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) { random = new System.Random(seed); }
        public static float value { get { return (float)random.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// All four components are zero here, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub, so AddComponent never adds the required component,
        /// unlike Unity.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class AnimationCurve { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute, isPlaying;
        public float volume = 1, pitch = 1;
        /// <summary>
        /// isPlaying stays true until Stop in this stub, unlike Unity, where it turns false when
        /// the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule { }
        public MainModule main { get { return new MainModule(); } }
        /// <summary>
        /// Play and Stop do nothing in this stub.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    // a clip plays for 1 s of game time; no clips, no events
    public class Animation : Behaviour
    {
        public const float length = 1f;
        string clip;
        float startTime;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool Play(string animation) { clip = animation; startTime = Time.time; return true; }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public bool IsPlaying(string name) { return clip == name && Time.time - startTime < length; }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    // a state stays current until the next Play, or, where the controller has a transition from it,
    // moves on to the next state when its clip (1 s, as Animation's) ends
    public class Animator : Behaviour
    {
        // the controller's transitions, as the scene declares them: a state and the state that follows its clip
        public Dictionary<string, string> transitions = new Dictionary<string, string>();
        string state;
        float startTime;
        readonly HashSet<string> triggers = new HashSet<string>();

        public void Play(string stateName) { Play(stateName, 0, 0); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; startTime = Time.time - normalizedTime * Animation.length; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            while (state != null && transitions.TryGetValue(state, out string next) && Time.time - startTime >= Animation.length)
            {
                state = next;
                startTime += Animation.length;
            }
            return new AnimatorStateInfo { state = state };
        }

        public void SetTrigger(string name) { triggers.Add(name); }
        /// <summary>
        /// This returns whether SetTrigger was ever called with that name, and triggers are never
        /// cleared here. In Unity, GetBool reads a separate bool parameter and a trigger resets
        /// once a transition uses it.
        /// </summary>
        public bool GetBool(string name) { return triggers.Contains(name); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider o)
        {
            Vector3 a = transform.position + center, b = o.transform.position + o.center;
            // Only the sizes and centres are compared, so scale and rotation are ignored here,
            // unlike Unity's box colliders.
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
        }
    }

    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider other) { collider = other; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
