// Stand-in for the Unity engine (not Unity's code): objects, components, the hierarchy, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position);
        /// <summary>
        /// Only a GameObject can be destroyed here, whereas Unity's Destroy also takes a component.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0) => Engine.destroys.Add((obj, Engine.time + t));
        public static T FindObjectOfType<T>() where T : Component => Engine.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call { target = this, method = methodName, time = Engine.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Call { target = this, method = methodName, time = Engine.time + time, repeat = repeatRate });
        public static void print(object message) => Debug.Log(message);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool awake;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.WakeTree(this);
        }
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    // Holds the world position; children move with their parent.
    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Scale here moves no child, unlike Unity. There, a parent's scale, such as -1 on x, also
        /// scales and mirrors its children's positions.
        /// </summary>
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                var delta = value - worldPosition;
                worldPosition = value;
                foreach (var child in children) child.position += delta;
            }
        }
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
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 right => new Vector3(Mathf.Cos(localEulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(localEulerAngles.z * Mathf.Deg2Rad), 0);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute { }
}
