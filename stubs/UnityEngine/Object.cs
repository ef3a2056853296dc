// Stand-in for the Unity engine (not rebuilt): objects, GameObjects, components and the Transform
// hierarchy, with only the members that the game's scripts and the host call. Positions and rotations
// are kept as world values: a child does not move with its parent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive;
            bool bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && o.Alive;

        public override bool Equals(object other) => other is Object o ? this == o : other is null && !Alive;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Gives the bare name, unlike Unity, which adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Host.Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Host.Clone(original, Tuple.Create(position, rotation));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool prefab;
        bool active = true;

        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// The default name is "GameObject", unlike Unity, where a new GameObject is named "New
        /// Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene => !destroyed && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Host.Refresh(this);
            }
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (type.Namespace == "UnityEngine.UI" && !(transform is RectTransform))
            {
                // UI objects carry a RectTransform, as in Unity.
                components[0] = transform.CopyAs(new RectTransform());
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Host.Refresh(behaviour);
            }
            return component;
        }

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently, unlike Unity, whose default
            // SendMessage logs an error when nothing receives it.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Host.Call(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// A tag that no object carries gives null here as any unmatched tag does, unlike Unity,
        /// which throws when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(go => go.InScene && go.activeInHierarchy && go.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool Alive => !destroyed && gameObject.Alive;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    if (this is MonoBehaviour behaviour)
                    {
                        Host.Refresh(behaviour);
                    }
                }
            }
        }
    }

    /// <summary>The scripts' base. The host calls their messages by name (Awake, OnEnable, Start, Update, ...).</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending(this, methodName, Host.now + time));

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Transform root => parentValue is null ? this : parentValue.root;

        public int childCount => children.Count;

        public Transform parent
        {
            get => parentValue;
            set
            {
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
                Host.Refresh(gameObject);
            }
        }

        public Transform GetChild(int index) => children[index];

        internal Transform CopyAs(Transform copy)
        {
            copy.gameObject = gameObject;
            copy.position = position;
            copy.rotation = rotation;
            copy.parentValue = parentValue;
            parentValue?.children.Insert(parentValue.children.IndexOf(this), copy);
            parentValue?.children.Remove(this);
            copy.children.AddRange(children);
            children.ForEach(child => child.parentValue = copy);
            return copy;
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
    }

    public class RectTransform : Transform
    {
    }
}
