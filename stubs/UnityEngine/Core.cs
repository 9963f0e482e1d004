// Stand-in for the Unity engine, not the real thing: plain objects, components and transforms, so
// that the game's scripts build and run in the frame loop of Host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }
        public HideFlags hideFlags { get; set; }

        // A destroyed object counts as null, as in the engine.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Removes the object at the end of the frame, or once t seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Host.now + t));

        /// <summary>
        /// The cast makes a component argument throw here, whereas Unity keeps the component's
        /// whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        /// <summary>
        /// Components are copied member by member, so the copy's references still point at the
        /// original's objects; Unity remaps references inside the copied hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => original.Copy(null, original.name + "(Clone)");
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Adding a RectTransform replaces the plain Transform, so add it before parenting.</summary>
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform t)
            {
                if (!(transform is null)) { t.position = transform.position; components.Remove(transform); }
                transform = t;
            }
            components.Add(component);
            if (activeInHierarchy) Host.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>
        /// Only the flag changes here: no OnEnable or OnDisable is sent, and no late Awake, all of
        /// which Unity sends.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// An undefined tag just gives null here, while Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        internal GameObject Copy(Transform parent, string copyName)
        {
            var copy = new GameObject(copyName) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.parent = parent;
            foreach (var component in components.Where(c => !(c is Transform)))
                copy.Attach(component.Clone());
            foreach (var child in transform.children.ToList())
                child.gameObject.Copy(copy.transform, child.name);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>Looks at this object, then at its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : Component =>
            gameObject.GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeInHierarchy)
                .Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(found => !(found is null));

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
    }

    /// <summary>Positions are world positions: a child does not move with its parent.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => position;
            set => position = new Vector3(value.x, value.y, position.z);
        }
    }
}
