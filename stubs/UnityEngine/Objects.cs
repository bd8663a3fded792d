// A plain stand-in for the Unity engine, not Unity's code: written from the calls of the scripts in src/.
// Objects, components and behaviours; messages are found by name, as Unity does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // a destroyed object equals null, as in Unity
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // the first T on an active object, disabled behaviours included
        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Takes effect at once, while Unity destroys at the end of the frame; here the object
        /// equals null straight after the call, and OnDestroy is never sent.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                GameObject.all.Remove(g);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also takes a path such as a parent's name, a
        /// slash and a child's name.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Sends no OnEnable or OnDisable, which Unity sends when an object's active state changes;
        /// only a first Awake can follow.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        // Awake runs once a behaviour's object is active
        void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                b.awoken = true;
                b.Send("Awake");
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Wake();
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                if (b.live) b.Send(message, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ??
            transform.children.Where(c => c.gameObject.activeInHierarchy).Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool live => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // a child follows its parent, its offset mirrored by the parent's scale
        public Vector3 position
        {
            // There is no rotation: Unity also turns the child's offset by the parent's rotation.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.localScale);
            set => localPosition = parent == null ? value : Vector3.Scale(value - parent.position, new Vector3(1 / parent.localScale.x, 1 / parent.localScale.y, 1 / parent.localScale.z));
        }

        public void SetParent(Transform newParent)
        {
            Vector3 stays = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = stays;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
