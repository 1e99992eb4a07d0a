// Stand-in for Unity's objects (UnityEngine.dll): GameObject, its components and the transform tree,
// kept plain. The engine loop that drives them is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object {
        public string name { get; set; }
        internal bool destroyed;
        internal readonly int id = ++count;
        static int count;

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o) => Engine.Destroy(o);
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate((GameObject)original, position, rotation);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, woken;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            Engine.roots.Add(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            List<GameObject> before = Tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (Engine.building || !Engine.Objects().Contains(this)) return;
            List<GameObject> after = Tree().Where(g => g.activeInHierarchy).ToList();
            foreach (GameObject g in before.Except(after)) g.SendAll("OnDisable");
            foreach (GameObject g in after.Except(before)) g.Wake();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) =>
            Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        internal void Wake() {
            woken = true;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                if (!b.awake) {
                    b.awake = true;
                    b.Send("Awake");
                }
                if (b.enabled) b.Send("OnEnable");
            }
        }

        internal void SendAll(string message, params object[] args) {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Send(message, args);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awake, started;

        public static void print(object message) => Debug.Log(message);

        internal void Send(string message, params object[] args) {
            System.Reflection.MethodInfo m = Engine.Method(GetType(), message);
            if (m != null && m.GetParameters().Length == args.Length) Engine.Call(this, m, args);
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Euler(0f, 0f, 0f);
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 position {
            get => parent is null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent is null ? value : Vector3.Unscale(parent.rotation.Undo(value - parent.position), parent.lossyScale);
        }
        // Rotations add up their Euler angles: enough for the turns about the vertical that the game makes.
        public Quaternion rotation {
            get => parent is null ? localRotation : Quaternion.Euler(parent.rotation.eulerAngles + localRotation.eulerAngles);
            set => localRotation = parent is null ? value : Quaternion.Euler(value.eulerAngles - parent.rotation.eulerAngles);
        }
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform p, bool worldPositionStays = true) {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parent is null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = p;
            if (p is null) Engine.roots.Add(gameObject); else p.children.Add(this);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
            }
        }

        public void Rotate(float x, float y, float z) => localRotation = Quaternion.Euler(localRotation.eulerAngles + new Vector3(x, y, z));

        public void LookAt(Vector3 target) {
            Vector3 d = target - position;
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler(-(float)Math.Atan2(d.y, flat) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
        }
    }

    public class RectTransform : Transform {
        public Vector2 anchoredPosition;
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity;
    }

    // A box of the given size about its object's position, turned with it.
    public class Collider : Component {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal Rigidbody Body() {
            for (Transform t = transform; t is not null; t = t.parent) {
                if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
            }
            return null;
        }

        internal bool Overlaps(Collider other) {
            Vector3 d = transform.position - other.transform.position;
            Vector3 e = Extents() + other.Extents();
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        Vector3 Extents() {
            Vector3 h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            Quaternion q = transform.rotation;
            return (q * new Vector3(h.x, 0f, 0f)).Abs() + (q * new Vector3(0f, h.y, 0f)).Abs() + (q * new Vector3(0f, 0f, h.z)).Abs();
        }
    }

    public struct ContactPoint {
        public Collider otherCollider;
    }

    public class Collision {
        public ContactPoint[] contacts;
        internal Collision(Collider other) => contacts = new[] { new ContactPoint { otherCollider = other } };
    }

    public class MeshRenderer : Component {
        public bool enabled { get; set; } = true;
    }

    public class AudioSource : Behaviour {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour {
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
    }

    public class Sprite : Object { }
}
