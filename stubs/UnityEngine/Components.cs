// Stand-in for Unity's built-in components: physics (Rigidbody, Collider, Physics, RaycastHit),
// Camera, Animator, AudioSource, Renderer, CanvasRenderer, UI.Text and the GUI types. Nothing is
// drawn or heard; colliders are axis-aligned boxes sized by their object's localScale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * Host.FrameTime / mass;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
        internal Vector3 Min => transform.position - Half;
        internal Vector3 Max => transform.position + Half;
        /// <summary>
        /// Extents come from localScale alone, ignoring rotation and parent scale, while Unity
        /// colliders take their own size under the object's world scale.
        /// </summary>
        Vector3 Half => new Vector3(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y), Mathf.Abs(transform.localScale.z)) / 2;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        public static void IgnoreCollision(Collider a, Collider b) { Host.ignored.Add((a, b)); Host.ignored.Add((b, a)); }
        /// <summary>Host setting: the project's layer collision matrix; colliders on these two layers never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }

        /// <summary>
        /// The ray's direction is ignored: the ray runs along +z from its origin, and hits are
        /// sorted by nearest front face, while Unity casts along the direction and gives
        /// RaycastAll's hits in no set order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray) => Host.components.OfType<Collider>()
            .Where(c => c.Live && ray.origin.x >= c.Min.x && ray.origin.x <= c.Max.x && ray.origin.y >= c.Min.y && ray.origin.y <= c.Max.y && c.Max.z >= ray.origin.z)
            .OrderBy(c => c.Min.z).Select(c => new RaycastHit { collider = c }).ToArray();

        internal static void Simulate()
        {
            foreach (Rigidbody body in Host.components.OfType<Rigidbody>().Where(b => !b.destroyed && b.gameObject.activeInHierarchy).ToList())
                body.transform.position += body.velocity * Time.deltaTime;
            Collider[] live = Host.components.OfType<Collider>().Where(c => c.Live).ToArray();
            Vector3[] min = live.Select(c => c.Min).ToArray(), max = live.Select(c => c.Max).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> begun = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y || min[i].z > max[j].z || min[j].z > max[i].z) continue;
                    if (live[i].gameObject == live[j].gameObject || Host.ignored.Contains((live[i], live[j])) || ignoredLayers.Contains((live[i].gameObject.layer, live[j].gameObject.layer))) continue;
                    now.Add((live[i], live[j]));
                    if (!touching.Contains((live[i], live[j]))) begun.Add((live[i], live[j]));
                }
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider a, Collider b) in begun)
            {
                // Every new overlap sends OnTriggerEnter both ways, whatever the colliders are.
                // Unity needs a trigger and a rigidbody in the pair, and it also sends stay, exit
                // and collision messages, which this stub never does.
                Trigger(a, b);
                Trigger(b, a);
            }
        }

        static void Trigger(Collider self, Collider other)
        {
            if (!self.Live) return;
            foreach (Component c in self.gameObject.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) Host.Call(mb, "OnTriggerEnter", other);
        }

        internal static void Reset() { touching.Clear(); ignoredLayers.Clear(); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first camera found, where Unity takes the one tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));
        const float Width = 800, Height = 1280;

        /// <summary>
        /// Uses a fixed 800 by 1280 screen with one pixel per world unit and no projection, unlike
        /// Unity's cameras.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x - transform.position.x + Width / 2, p.y - transform.position.y + Height / 2, p.z - transform.position.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => new Vector3(s.x - Width / 2 + transform.position.x, s.y - Height / 2 + transform.position.y, s.z + transform.position.z);
        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward);
    }

    public class Animator : Behaviour
    {
        class Event { public string state; public float time; public string function; }
        readonly List<Event> events = new List<Event>();
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] string state;
        [NonSerialized] float stateTime;
        [NonSerialized] HashSet<Event> fired = new HashSet<Event>();
        public float speed = 1;
        public bool logWarnings = true;
        /// <summary>Host setting: when above 0, a played state's events repeat with this period.</summary>
        public float loop;

        /// <summary>Host setting: sends function by SendMessage at time seconds after Play(state), or after the object starts when state is null.</summary>
        public void AddEvent(string state, float time, string function) => events.Add(new Event { state = state, time = time, function = function });

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void Play(string stateName) { state = stateName; stateTime = 0; fired.Clear(); }
        public void StopPlayback() { }

        internal void Advance()
        {
            if (destroyed || !enabled || !gameObject.activeInHierarchy) return;
            stateTime += Time.deltaTime * speed;
            if (loop > 0 && state != null && stateTime >= loop) { stateTime -= loop; fired.Clear(); }
            foreach (Event e in events.Where(e => e.state == state && e.time <= stateTime && !fired.Contains(e)).ToList())
            {
                fired.Add(e);
                if (!destroyed) gameObject.SendMessage(e.function);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void Play() { }
        public void Stop() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;
        /// <summary>Prints each change as "[NAME] alpha A", the stand-in's screen.</summary>
        public void SetAlpha(float value)
        {
            if (value != alpha) Debug.Log("[" + name + "] alpha " + value);
            alpha = value;
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public class GUIStyleState { public Texture2D background; }
    public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }
    public class GUIContent { public static GUIContent none = new GUIContent(); }
    public static class GUI
    {
        public static Color backgroundColor;
        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = "";
        /// <summary>Each change prints "[NAME] TEXT", the stand-in's screen.</summary>
        public string text
        {
            get => value;
            set
            {
                if (value != this.value) Debug.Log("[" + name + "] " + value);
                this.value = value;
            }
        }
    }
}
