// Stand-in for the Unity engine's core (UnityEngine): objects, components, the frame loop with its
// lifecycle calls, coroutines and Invoke, time, scenes, saved prefs, input and the application.
// It holds no game rule and no scene content: the host in example/ gives it the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The copy is always set active here, even when the original is inactive, while Unity's
        /// Instantiate gives the clone the original's active state.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.destroyQueue.Add((obj, Time.timeD + t));

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only Awake is sent when an object is activated here; OnEnable and OnDisable, which Unity
        /// sends when an object or behaviour is turned on or off, are never sent by this stub.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Engine.Tree(this).SelectMany(g => g.components).OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(this);
            return c;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, with the value if it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no behaviour on the object has is passed over in silence here,
            // while Unity's SendMessage by default logs an error when there is no receiver.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, Engine.Flags);
                if (m != null) Engine.Call(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation; null detaches.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // The parent's localScale plays no part in the world position here, unlike Unity,
            // where a scaled parent also scales its children's offsets.
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.timeD + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Coroutine { }

    /// <summary>Resumes a coroutine after this many seconds of scaled time.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes a coroutine after this many seconds of unscaled time.</summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class AsyncOperation
    {
        internal int scene;
        bool allow;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress reads 0.9 from the moment the operation is made, whereas in Unity it rises
        /// towards 0.9 while the scene loads.
        /// </summary>
        public float progress => isDone ? 1f : 0.9f;

        /// <summary>
        /// Because allow starts false, a scene from LoadSceneAsync is loaded only after this is set
        /// to true; in Unity allowSceneActivation starts true, so the load goes ahead by itself.
        /// </summary>
        public bool allowSceneActivation
        {
            get => allow;
            set
            {
                allow = value;
                if (value) Engine.pendingLoad = this;
            }
        }
    }

    /// <summary>
    /// The engine's loop, driven by the host: it holds the scenes in build order, builds and wakes
    /// them, and runs a frame at a time.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        public const float FrameTime = 1f / 60f;
        /// <summary>The scenes in build order: a name and the code that builds its objects.</summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int activeScene;
        internal static AsyncOperation pendingLoad;
        internal static KeyCode? pressed;
        static bool building;
        static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
            public bool realtime;
            public int frame;
        }

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Ends every object and pending call, and sets time and the SDK stand-ins back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            pendingLoad = null;
            pressed = null;
            quit = false;
            Time.timeScale = 1f;
            Time.timeD = Time.unscaledTimeD = 0;
            AudioListener.pause = false;
            Advertisements.Advertisement.initialized = false;
            GoogleMobileAds.Api.BannerView.shown.Clear();
        }

        public static void Press(KeyCode key) => pressed = key;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene and wakes its objects in the order built.</summary>
        public static void Load(int index)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyNow(g);
            if (pendingLoad != null) pendingLoad.isDone = true;
            pendingLoad = null;
            activeScene = index;
            int first = objects.Count;
            building = true;
            scenes[index].build();
            building = false;
            foreach (GameObject g in objects.Skip(first).ToList())
            {
                if (g.activeInHierarchy) Wake(g);
            }
        }

        /// <summary>
        /// Each frame advances time by a fixed FrameTime and sends Start, Update and LateUpdate;
        /// FixedUpdate and OnDestroy, which Unity also sends, are never called by this stub.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.timeD += Time.deltaTime;
            Time.unscaledTimeD += FrameTime;
            List<MonoBehaviour> live = Live().ToList();
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !IsLive(b)) continue;
                b.started = true;
                Message(b, "Start");
            }
            foreach (MonoBehaviour b in live) if (IsLive(b)) Message(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                // Only a destroyed owner ends a routine here, so a coroutine keeps running while
                // its object is inactive; Unity stops an object's coroutines when the object is
                // deactivated.
                if (!r.owner) routines.Remove(r);
                else if (r.frame != frameCount && (r.realtime ? Time.unscaledTimeD : Time.timeD) >= r.at && !Step(r)) routines.Remove(r);
            }
            foreach (var i in invokes.ToList())
            {
                if (Time.timeD >= i.at && invokes.Remove(i) && i.owner) Message(i.owner, i.method);
            }
            foreach (MonoBehaviour b in live) if (IsLive(b)) Message(b, "LateUpdate");
            foreach (var d in destroyQueue.ToList())
            {
                if (Time.timeD >= d.at && destroyQueue.Remove(d)) DestroyNow(d.obj);
            }
            pressed = null;
            if (pendingLoad != null) Load(pendingLoad.scene);
        }

        static IEnumerable<MonoBehaviour> Live() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(IsLive);

        static bool IsLive(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject)));

        /// <summary>Calls Awake once on each MonoBehaviour of the active objects under root.</summary>
        internal static void Wake(GameObject root)
        {
            if (building) return;
            foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
                {
                    b.awoken = true;
                    Message(b, "Awake");
                }
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void Message(MonoBehaviour b, string name)
        {
            if (!messages.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                messages[(b.GetType(), name)] = m = b.GetType().GetMethod(name, Flags, Type.EmptyTypes);
            }
            // The return value is thrown away, so a Start or other message written as an
            // IEnumerator never runs its body here; Unity runs such a Start as a coroutine.
            if (m != null) Call(b, m, null);
        }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            r.frame = frameCount;
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
            r.realtime = !(r.body.Current is WaitForSeconds);
            // Any other yielded value, a Coroutine included, resumes the routine on the next
            // frame; Unity waits for a yielded Coroutine to finish before resuming.
            r.at = r.body.Current switch
            {
                WaitForSeconds w => Time.timeD + w.seconds,
                WaitForSecondsRealtime w => Time.unscaledTimeD + w.seconds,
                _ => 0,
            };
            return true;
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + (parent is null ? "(Clone)" : "")) { tag = original.tag, layer = original.layer, active = parent is null ? false : original.active };
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // The clone is a shallow copy, so a field that points at another object inside the
                // original still points into the original; Unity's Instantiate redirects such
                // references to the matching part of the copy.
                Component clone = c.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform.children.ToList()) Copy(child.gameObject, copy.transform);
            return copy;
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject g && !g.destroyed)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                g.transform.parentTransform?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }

    public static class Time
    {
        internal static double timeD, unscaledTimeD;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)timeD;
    }

    /// <summary>Saved integers, held in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>A key the host presses is down for one frame.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed == key;
    }

    public static class Application
    {
        /// <summary>The device opens the address; here it is printed on standard output.</summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>The log goes to standard error, off the screen.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load switches scenes at the end of the frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName).allowSceneActivation = true;

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            new AsyncOperation { scene = Engine.scenes.FindIndex(s => s.name == sceneName) };
    }
}
