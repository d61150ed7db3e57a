// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Unlike Unity, which also clones a component's object, this casts the original to
        /// GameObject, so a Component throws; the clone is always a root.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneHost.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity; only a change to active in the
        /// hierarchy calls OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Enable();
        }

        // OnEnable reaches the enabled behaviours of this object and its active children.
        void Enable()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) b.Call("OnEnable");
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf).ToList()) child.gameObject.Enable();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                b.Call("Awake");
                if (activeInHierarchy) b.Call("OnEnable");
            }
        }

        /// <summary>
        /// Matches whole names only; Unity reads a name containing / as a path.
        /// </summary>
        public static GameObject Find(string name) =>
            SceneHost.objects.FirstOrDefault(o => o.name == name && !o.destroyed && o.activeInHierarchy);

        // Calls the method on every behaviour of the object, without the value where it takes none,
        // and with the values of an object[] where it takes several.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = SceneHost.FindMethod(b.GetType(), methodName);
                int count = m == null ? -1 : m.GetParameters().Length;
                if (count >= 0) b.Call(methodName, count == 0 ? new object[0] : count == 1 ? new[] { value } : (object[])value);
            }
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            foreach (Component c in components.Where(c => c != transform)) copy.Attach(c.Clone());
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: switching it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }

        internal object Call(string method, params object[] args)
        {
            MethodInfo m = SceneHost.FindMethod(GetType(), method);
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Runs the named method, private ones too, at once up to its first yield.
        public Coroutine StartCoroutine(string methodName)
        {
            var routine = new Coroutine { name = methodName, body = (IEnumerator)Call(methodName) };
            routines.Add(routine);
            routine.Step();
            return routine;
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            // Keeps the local position, so the world position moves; Unity's parent setter keeps
            // the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Adds up local positions only, ignoring parent rotation and scale, which Unity
            // applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }
}
