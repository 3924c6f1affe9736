// Stand-in for the Unity engine: objects, components, behaviours and transforms, kept plain so that
// the game's scripts build and run here. It draws nothing; Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool x = a, y = b;
            return x || y ? x && y && ReferenceEquals(a, b) : true;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;
        public override string ToString() => name;

        internal Object CloneRaw()
        {
            var c = (Object)MemberwiseClone();
            c.id = ++nextId;
            return c;
        }

        public static GameObject Instantiate(GameObject original) => Host.Copy(original, null, original.transform.localPosition, original.transform.rotation);
        public static GameObject Instantiate(GameObject original, Transform parent) => Host.Copy(original, parent, original.transform.localPosition, original.transform.rotation);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Copy(original, null, position, rotation);
        public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
            foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !Host.building && Host.Live(this)) Host.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Host.ActiveChanged(this);
        }

        public static GameObject Find(string name) => Array.Find(Host.Found(), g => g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Array.Find(Host.Found(), g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Array.FindAll(Host.Found(), g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void AfterClone() { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && !Host.building && Host.Live(gameObject))
                {
                    if (value) Host.Wake(mb); else Host.Sleep(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, enabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Host.coroutines.Add(c);
            Host.Advance(c);
            return c;
        }

        public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal object wait;
        internal double until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Adds only the parent's position and ignores its rotation and scale, unlike Unity, which
        /// applies the parent's whole transform, so localScale here never scales children.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                bool was = gameObject.activeInHierarchy;
                Vector3 p = position;
                SetParent(value);
                position = p;
                if (was != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject);
            }
        }

        internal void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.parent = null;
        }

        /// <summary>
        /// Sums Euler angles instead of composing rotations in local space as Unity does, so turns
        /// about more than one axis can come out differently.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(x, y, z));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Writes to the console just like Log, unlike Unity, which marks the message as a warning.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(message);
    }
}
