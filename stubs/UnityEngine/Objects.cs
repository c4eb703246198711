// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the Unity 4 members the game's scripts call. The frame loop that drives them is
// in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Instantiate(original, position, rotation);
        public static void Destroy(Object obj) { if (!IsNull(obj)) Host.pendingDestroy.Add(obj); }
        public static void DestroyObject(Object obj) => Destroy(obj);

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = typeof(GameObject).IsAssignableFrom(type)
                ? Host.objects.Where(g => !g.destroyed && g.activeInHierarchy).Cast<Object>().ToList()
                : Host.components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).Cast<Object>().ToList();
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeFlag = true;
        [NonSerialized] internal Transform transformComponent;
        /// <summary>Host setting: the physics layer, as the project's settings give it.</summary>
        public int layer;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            objectName = name;
            transformComponent = (Transform)Attach(typeof(Transform));
            if (register) Host.objects.Add(this);
        }

        public Transform transform => transformComponent;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            activeFlag = value;
            if (value) Host.Wake(this);
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();

        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Host.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            Host.Wake(this);
            return c;
        }
        public Component AddComponent(string className) => AddComponent(Host.TypeByName(className));

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = new List<Component>();
            Collect(type, found);
            Component[] result = (Component[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
        public T[] GetComponentsInChildren<T>() where T : Component => (T[])GetComponentsInChildren(typeof(T));
        void Collect(Type type, List<Component> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            foreach (Transform child in transform.children.ToList()) child.gameObject.Collect(type, found);
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour && !c.destroyed) Host.Call(c, methodName);
        }

        /// <summary>
        /// Only the whole name is compared here, so a name containing '/' never matches as a
        /// hierarchy path; Unity's GameObject.Find treats '/' as a path separator and searches by
        /// path.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public bool active { get => go.active; set => go.active = value; }
        public Rigidbody rigidbody => go.rigidbody;
        public Collider collider => go.collider;

        public T GetComponent<T>() where T : class => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This stub makes enabled a plain field, so setting it runs no OnEnable or OnDisable; in
        /// Unity enabled is a property, and changing it calls those methods on a MonoBehaviour.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, order = Host.sequence++ });
        public void CancelInvoke(string methodName)
        {
            foreach (Host.Invocation i in Host.invokes.Where(i => i.target == (object)this && i.method == methodName)) i.cancelled = true;
            Host.invokes.RemoveAll(i => i.cancelled);
        }

        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null);
            Host.Routine r = new Host.Routine { owner = this, name = methodName, body = routine };
            Host.routines.Add(r);
            Host.Step(r);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Host.Routine r in Host.routines.Where(r => r.owner == (object)this && r.name == methodName)) r.stopped = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// World position here ignores each parent's localScale, in the getter and the setter;
        /// Unity scales localPosition by the parent's lossy scale before rotating it, so under a
        /// scaled parent the two differ.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
            Host.Wake(gameObject);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }
}
