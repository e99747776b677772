// Stand-in for the Unity engine, not Unity itself: only the members that src/ and the player call,
// behaving as the engine does where the game leans on it (objects, messages, frames, PlayerPrefs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_Destroyed;

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Only GameObjects are destroyed by the game: OnDisable and OnDestroy run, and it leaves its parent.
        public static void Destroy(Object obj) { ((GameObject)obj).Kill(); }
        // Copies a whole object tree; references inside it point into the copy.
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)((GameObject)(Object)original).Clone(); }
        /// <summary>
        /// Does nothing in this stub; in Unity the object survives scene loads, whereas
        /// Engine.Reset kills every root here.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset; // a prefab: never awake itself
        public readonly Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every GameObject gets a RectTransform here; in Unity a plain new GameObject gets a
            // Transform.
            transform = new RectTransform { m_GameObject = this };
            Engine.s_Roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_IsAsset && !m_Destroyed && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Refresh();
        }

        internal void Refresh()
        {
            foreach (Component c in m_Components.ToArray()) (c as MonoBehaviour)?.Reconcile();
            foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.Refresh();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.m_GameObject = this;
            m_Components.Add(c);
            (c as MonoBehaviour)?.Reconcile();
            return c;
        }

        public T GetComponent<T>()
        {
            if (transform is T t) return t;
            foreach (Component c in m_Components) if (c is T found) return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components) if (c is T found) list.Add(found);
            return list.ToArray();
        }

        /// <summary>
        /// Unlike Unity's GameObject.Find, which returns only active objects, this matches inactive
        /// roots and children too.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject root in Engine.s_Roots)
            {
                if (root.name != parts[0]) continue;
                if (parts.Length == 1) return root;
                Transform t = root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Runs as soon as Destroy is called; Unity delays destruction to the end of the current
        /// frame, so here the object is gone and equals null on the caller's next line.
        /// </summary>
        internal void Kill()
        {
            if (m_Destroyed) return;
            if (transform.m_Parent != null) transform.m_Parent.m_Children.Remove(transform);
            else Engine.s_Roots.Remove(this);
            transform.m_Parent = null;
            KillTree();
        }

        void KillTree()
        {
            m_Destroyed = true;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Reconcile();
                    if (mb.m_Awake) mb.Call("OnDestroy");
                }
                c.m_Destroyed = true;
            }
            foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.KillTree();
        }

        internal GameObject Clone()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(this, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = name + "(Clone)";
            copy.Refresh();
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { m_ActiveSelf = src.m_ActiveSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null)
            {
                Engine.s_Roots.Remove(go);
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            foreach (Component c in src.m_Components)
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.m_GameObject = go;
                go.m_Components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_Children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Copies every instance field, private ones included, whereas Unity's Instantiate copies
        /// only serialized fields.
        /// </summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(src);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    f.SetValue(dst, v);
                }
            }
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Adds parent positions only; Unity also applies each parent's rotation and scale.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            // Keeps localPosition, so the world position moves with the new parent; Unity's parent
            // setter keeps the world position instead.
            set
            {
                if (m_Parent != null) m_Parent.m_Children.Remove(this);
                else Engine.s_Roots.Remove(gameObject);
                m_Parent = value;
                if (value != null) value.m_Children.Add(this);
                else Engine.s_Roots.Add(gameObject);
                gameObject.Refresh();
            }
        }

        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        // Finds inactive children too; a path such as "a/b" goes down level by level.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.m_Children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; (this as MonoBehaviour)?.Reconcile(); }
        }
    }

    public class Camera : Behaviour { }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awake, m_On, m_Started;
        private readonly List<Routine> m_Routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine { public string name; public IEnumerator it; public float wake; }

        // Awake on first activation; OnEnable and OnDisable whenever it turns on or off in the hierarchy.
        internal void Reconcile()
        {
            if (m_Destroyed) return;
            if (gameObject.activeInHierarchy && !m_Awake)
            {
                m_Awake = true;
                Call("Awake");
            }
            bool on = gameObject.activeInHierarchy && m_Enabled;
            if (on && !m_On)
            {
                m_On = true;
                Call("OnEnable");
            }
            else if (!on && m_On)
            {
                m_On = false;
                if (!gameObject.activeInHierarchy) m_Routines.Clear();
                Call("OnDisable");
            }
        }

        // A message is found by name on the class or, private ones too, on its base classes.
        static MethodInfo Method(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            return s_Methods[(type, name)] = m;
        }

        internal object Call(string name, params object[] args)
        {
            MethodInfo m = Method(GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return null;
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void StartCoroutine(string methodName, object value)
        {
            Routine r = new Routine { name = methodName, it = (IEnumerator)Call(methodName, value) };
            m_Routines.Add(r);
            Advance(r);
        }

        public void StopCoroutine(string methodName) { m_Routines.RemoveAll(r => r.name == methodName); }

        void Advance(Routine r)
        {
            if (!r.it.MoveNext()) m_Routines.Remove(r);
            else r.wake = r.it.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
        }

        internal void StepRoutines()
        {
            foreach (Routine r in m_Routines.ToArray())
                if (m_Routines.Contains(r) && Time.time >= r.wake - 0.0001f) Advance(r);
        }
    }

    public class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>The stand-in's player loop: one frame step, and the scene's root objects.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        public static IReadOnlyList<GameObject> Roots { get { return s_Roots; } }
        /// <summary>Runs after each frame's Updates, with the frame's deltaTime (DOTween's hook).</summary>
        public static event Action<float> Frame;

        public static void Step()
        {
            Time.s_Frames++;
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject root in s_Roots.ToArray()) Collect(root.transform, all);
            foreach (MonoBehaviour mb in all)
                if (mb.m_On && !mb.m_Started) { mb.m_Started = true; mb.Call("Start"); }
            foreach (MonoBehaviour mb in all) if (mb.m_On) mb.Call("Update");
            foreach (MonoBehaviour mb in all) if (mb.m_On) mb.StepRoutines();
            Frame?.Invoke(Time.deltaTime);
        }

        static void Collect(Transform t, List<MonoBehaviour> all)
        {
            foreach (Component c in t.gameObject.m_Components) if (c is MonoBehaviour mb && mb.m_On) all.Add(mb);
            foreach (Transform child in t.m_Children) Collect(child, all);
        }

        /// <summary>Unloads the scene (OnDisable and OnDestroy run) and clears the engine's state.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray()) root.Kill();
            Resources.s_Assets.Clear();
            Input.Simulate(false, 0f);
            EventSystems.EventSystem.current.m_PointerOverUI = false;
        }
    }

    public static class Time
    {
        internal static long s_Frames;
        /// <summary>
        /// Fixed at 0.02 s per Step; in Unity it is the measured length of each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return (float)(s_Frames * (double)deltaTime); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();
        // Both ends included.
        public static float Range(float min, float max) { return min + (float)(s_Random.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
        // The max is left out.
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public struct Touch { public int fingerId; }

    public static class Input
    {
        static bool s_Down;
        /// <summary>
        /// Always true here; Unity reports whether the device supports touch.
        /// </summary>
        public static bool touchSupported { get { return true; } }
        public static int touchCount { get { return s_Down ? 1 : 0; } }
        public static Vector3 mousePosition { get; private set; }
        public static Touch GetTouch(int index) { return new Touch { fingerId = index }; }
        /// <summary>
        /// The button index is ignored, so any button reports the simulated finger, whereas Unity
        /// tracks each mouse button separately.
        /// </summary>
        public static bool GetMouseButton(int button) { return s_Down; }
        /// <summary>The player's finger: down (or moved) at screen x, or lifted.</summary>
        public static void Simulate(bool down, float x)
        {
            s_Down = down;
            mousePosition = new Vector3(x, Screen.height * 0.5f, 0f);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> s_Data = new Dictionary<string, string>();
        /// <summary>The file that Save writes and Load reads; null keeps the prefs in memory only.</summary>
        public static string FilePath;

        public static int GetInt(string key, int defaultValue = 0) { return s_Data.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { s_Data[key] = value.ToString(); }
        public static string GetString(string key, string defaultValue = "") { return s_Data.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { s_Data[key] = value; }
        public static void DeleteAll() { s_Data.Clear(); }

        public static void Save()
        {
            if (FilePath == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in s_Data) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static void Load()
        {
            s_Data.Clear();
            if (FilePath == null || !File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] kv = line.Split('\t');
                if (kv.Length == 2) s_Data[kv[0]] = kv[1];
            }
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_Assets = new Dictionary<string, GameObject>();

        // A Sprite or AudioClip is a blank placeholder named by its path; a GameObject is a registered prefab.
        public static Object Load(string path, Type type)
        {
            // A path with no asset still yields a placeholder Sprite or AudioClip, where Unity's
            // Resources.Load returns null.
            if (type == typeof(Sprite)) return new Sprite { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return s_Assets.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>Registers a prefab under its path; it leaves the scene and never wakes.</summary>
        public static void Add(string path, GameObject prefab)
        {
            prefab.m_IsAsset = true;
            Engine.s_Roots.Remove(prefab);
            s_Assets[path] = prefab;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Nothing reads playOnAwake here, so a spawned source never starts by itself; in Unity an
        /// enabled source with playOnAwake plays when it becomes active.
        /// </summary>
        public bool playOnAwake = true;
        private float m_PlayedAt = -1f;
        public void Play() { m_PlayedAt = Time.time; }
        public bool isPlaying { get { return clip && m_PlayedAt >= 0f && Time.time - m_PlayedAt < clip.length; } }
    }
}
