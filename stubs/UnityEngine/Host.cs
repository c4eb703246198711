// Stand-in for the Unity player loop. Host is the entry point that the console player and the
// tests use in place of Unity: it runs frames of 0.02 s game time, feeds the pointer, registers
// resources and clears the scene. A frame: Start, Update, due Invokes and coroutines, rigidbody
// motion and trigger contacts, animator events, then deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;
        /// <summary>Where Debug.Log, print and the screen's text changes go.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>Exceptions thrown by the game's messages; like Unity, the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal class Invocation { public MonoBehaviour target; public string method; public float due; public long order; public bool cancelled; }
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public float wakeAt; public bool stopped; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static long sequence;
        static bool pressed, pressedNow, releasedNow;
        static Vector3 pointer;
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        /// <summary>Clears the scene and the engine's and services' state, as a fresh launch finds them.</summary>
        public static void Clear()
        {
            objects.Clear(); components.Clear(); invokes.Clear(); routines.Clear(); pendingDestroy.Clear();
            resources.Clear(); Physics.Reset(); ignored.Clear(); Errors.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            pressed = pressedNow = releasedNow = false;
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.Reset();
            Soomla.Store.StoreInventory.Reset();
            Advertisements.Advertisement.Result = Advertisements.ShowResult.Finished;
        }

        public static void AddResource(string name, Object asset) => resources[name] = asset;

        public static void Press(Vector3 screenPoint) { pointer = screenPoint; pressed = pressedNow = true; }
        public static void Move(Vector3 screenPoint) => pointer = screenPoint;
        public static void Release() { pressed = false; releasedNow = true; }
        internal static Vector3 PointerPosition => pointer;
        internal static bool PointerHeld => pressed;
        internal static bool PointerDown => pressedNow;
        internal static bool PointerUp => releasedNow;

        /// <summary>Runs frames for the given seconds of game time (unscaled frames at 0 time scale count too).</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Frame()
        {
            // Every frame lasts exactly FrameTime times the time scale, unlike Unity's varying
            // frame times. At time scale 0, game time stops but frames still run.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            StartNew();
            int count = components.Count;
            // Frames send Update only, so Unity's LateUpdate and FixedUpdate get no call in this
            // loop.
            for (int i = 0; i < count; i++)
                if (components[i] is MonoBehaviour mb && mb.started && Runs(mb)) Call(mb, "Update");
            foreach (Invocation inv in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.order).ToList())
            {
                invokes.Remove(inv);
                if (!inv.cancelled && !Object.IsNull(inv.target)) Call(inv.target, inv.method);
            }
            foreach (Routine r in routines.ToList())
                if (r.wakeAt <= Time.time) Step(r);
            StartNew();
            // Physics runs once per frame, after Update, Invokes and coroutines, while Unity's
            // fixed physics step and its trigger messages come before Update.
            Physics.Simulate();
            foreach (Animator a in components.OfType<Animator>().ToList()) a.Advance();
            Flush();
            pressedNow = releasedNow = false;
        }

        // Start for behaviours not yet started, before their first Update or trigger contact.
        static void StartNew()
        {
            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour mb && !mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        internal static void Step(Routine r)
        {
            if (r.stopped || Object.IsNull(r.owner)) { routines.Remove(r); return; }
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || r.stopped) { routines.Remove(r); return; }
            // Any yield other than WaitForSeconds, a nested coroutine included, waits one frame,
            // whereas Unity waits for a nested coroutine to finish.
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + FrameTime * Time.timeScale;
        }

        static void Flush()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (Object o in batch) Remove(o);
            }
            components.RemoveAll(c => c.destroyed);
            objects.RemoveAll(g => g.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
                g.transform.parentTransform?.children.Remove(g.transform);
                // Destroyed components get no OnDisable or OnDestroy, which Unity would send.
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            else if (o is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Method(Type type, string name, int arguments)
        {
            if (methods.TryGetValue((type, name, arguments), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            return methods[(type, name, arguments)] = found;
        }

        /// <summary>Calls a message by name at any access level; false when the behaviour has none.</summary>
        internal static bool Call(Component target, string name, params object[] arguments)
        {
            MethodInfo m = Method(target.GetType(), name, arguments.Length);
            if (m == null) return false;
            try { m.Invoke(target, arguments); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Out.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        internal static Type TypeByName(string name) => AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
            .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            Wake(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true) { activeFlag = source.activeFlag, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
                map[c] = copy.Attach(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every field not marked NonSerialized is copied, private ones included, and lists and
            // other reference values are shared rather than copied. Unity's Instantiate copies
            // only serialized fields and duplicates serialized lists.
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.PointerPosition;
        /// <summary>
        /// The button number is ignored, so every button reads the single pointer, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => Host.PointerHeld;
        public static bool GetMouseButtonDown(int button) => Host.PointerDown;
        public static bool GetMouseButtonUp(int button) => Host.PointerUp;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Out.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>
        /// Loads only assets that a host registered with AddResource, not Unity's Resources
        /// folders.
        /// </summary>
        public static Object Load(string path) => Host.resources.TryGetValue(path, out Object o) ? o : null;
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        static string path;
        public static string persistentDataPath
        {
            get
            {
                if (path == null)
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "tanks");
                    Directory.CreateDirectory(path);
                }
                return path;
            }
            set => path = value;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
