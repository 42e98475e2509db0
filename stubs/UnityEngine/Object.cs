// A stand-in for the Unity engine: objects, components, scripts and their life cycle. Written from
// what the scripts in src/ call; the engine's own code is not here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in memory: each new GameObject registers with Engine,
    /// Instantiate rebuilds components by reflection, and Awaken runs Awake when an object is made,
    /// added or activated, unless Engine.building is set or the object is a prefab.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Equals compares references only, so a destroyed object is not Equals(null) here, unlike
        /// Unity, whose Equals follows the same null rule as ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones the object, its children and a copy of each component's fields into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = original.Copy(map, original.name + "(Clone)");
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            if (!Engine.building)
            {
                clone.Awaken();
            }
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabled = b.enabled;
            }
            for (System.Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Every instance field is copied here, private ones too, where Unity copies only
                // serialized fields; arrays get a shallow copy and lists stay shared, while Unity
                // gives the clone its own copies of serialized lists.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        value = mapped;
                    }
                    else if (value is System.Array array)
                    {
                        value = array.Clone();
                    }
                    f.SetValue(to, value);
                }
            }
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object obj) => Engine.Root(obj as GameObject ?? ((Component)obj).gameObject).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && !Engine.building)
            {
                Awaken();
            }
            if (was && !activeInHierarchy)
            {
                foreach (GameObject g in Tree())
                {
                    g.StopRoutines();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (!Engine.building && !prefab && activeInHierarchy)
            {
                component.Awaken();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag never defined anywhere gives null here, unlike Unity, which throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

        /// <summary>This object and all below it.</summary>
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        internal void Awaken()
        {
            if (prefab)
            {
                return;
            }
            foreach (GameObject g in Tree().ToArray())
            {
                for (int i = 0; i < g.components.Count && g.activeInHierarchy; i++)
                {
                    g.components[i].Awaken();
                }
            }
        }

        internal void StopRoutines()
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>())
            {
                mb.routines.ForEach(r => r.done = true);
                mb.routines.Clear();
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> map, string cloneName)
        {
            var clone = new GameObject(cloneName) { tag = tag, layer = layer, active = active };
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                var copy = (Component)System.Activator.CreateInstance(c.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(map, child.name).transform.parent = clone.transform;
            }
            return clone;
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>This object first, then up the parents.</summary>
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, where Unity's GetComponentInParent skips them by
            // default.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }

        internal virtual void Awaken() => awoken = true;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal bool started;
        internal readonly List<Routine> routines = new List<Routine>();

        internal override void Awaken()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
        }

        internal MethodInfo Method(string name)
        {
            var key = (GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        /// <summary>Calls the script's method of that name, if it has one.</summary>
        internal object Call(string name, params object[] args) => Method(name)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);

        public void StartCoroutine(string methodName) => Begin(methodName, (IEnumerator)Call(methodName));

        public void StartCoroutine(IEnumerator routine) => Begin(null, routine);

        void Begin(string name, IEnumerator body)
        {
            var routine = new Routine { name = name, body = body };
            routines.Add(routine);
            routine.Step();
            if (routine.done)
            {
                routines.Remove(routine);
            }
        }

        /// <summary>Stops every coroutine started under that name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Routine r in routines.Where(r => r.name == methodName).ToArray())
            {
                r.done = true;
                routines.Remove(r);
            }
        }

        /// <summary>Calls the method after that much scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Invocation { target = this, method = methodName, due = Time.now + time });
    }

    internal sealed class Routine
    {
        internal string name;
        internal IEnumerator body;
        internal int frame;
        internal double due;
        internal bool done;

        internal bool Ready => !done && Time.frameCount >= frame && Time.now >= due;

        internal void Step()
        {
            if (!body.MoveNext())
            {
                done = true;
                return;
            }
            frame = Time.frameCount + 1;
            // Any yielded value other than WaitForSeconds, other Unity yield instructions
            // included, waits just one frame here.
            due = body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour target;
        internal string method;
        internal double due;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the local pose.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                // Unity keeps the world pose instead, so a reparented child here jumps into its
                // new parent's frame.
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 1e-6f)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
    }
}
