// Stand-in for the Unity engine (UnityEngine): Object, Component, Behaviour, MonoBehaviour, GameObject,
// Transform, Instantiate/Destroy and the attributes the scripts use. The scene registry, messages and
// frame loop live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Object
    {
        internal bool destroyed;
        string objName = "";

        internal virtual string NameGet() { return objName; }
        internal virtual void NameSet(string value) { objName = value ?? ""; }
        public string name { get { return NameGet(); } set { NameSet(value); } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // A destroyed object compares equal to null and is false as a bool.
        static bool Dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        // Takes effect at the end of the frame (or t seconds of game time later).
        public static void Destroy(Object obj, float t = 0f) { Engine.QueueDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { Engine.DontDestroy(target); }
        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjectsOfType(type); }
    }

    public class Component : Object
    {
        internal GameObject go;

        internal override string NameGet() { return go != null ? go.name : base.NameGet(); }
        internal override void NameSet(string value) { if (go != null) go.name = value; else base.NameSet(value); }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() where T : Component { return go?.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go?.GetComponent(type); }

        // Called on the copy made by Instantiate, after the field copy and before references are remapped.
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag, whereas Unity also sends OnEnable or
        /// OnDisable to a script when the flag changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }
        /// <summary>
        /// Returns nothing in this stub, whereas Unity returns a Coroutine that another coroutine
        /// can yield on.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

        internal override void OnCloned() { awoken = false; started = false; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, dontDestroy;
        internal bool isActive = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform) Attach(new Transform());
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        // Unity 3.x: only this object, not its children; Awake runs when first activated in the scene.
        public bool active
        {
            get { return isActive; }
            set
            {
                isActive = value;
                if (value) Engine.AwakeObject(this);
            }
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            foreach (RequireComponent req in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) Attach((Component)Activator.CreateInstance(req.type));
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            // Only Awake is sent here, whereas Unity also sends OnEnable to a script added to an
            // active object.
            if (c is MonoBehaviour mb) Engine.Awake(mb);
            return c;
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        /// <summary>
        /// Compares the whole name only, so a name containing '/' finds only an object literally
        /// named that way, whereas Unity treats '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.FindObject(g => g.name == name); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.FindObject(g => g.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.FindObjects(g => g.tag == tag); }
    }

    public enum Space { World = 0, Self = 1 }

    public sealed class Transform : Component, IEnumerable
    {
        Vector3 localPos, localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;
        Transform parentT;
        List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        internal Quaternion localRotation { get { return localRot; } set { localRot = Quaternion.Normalized(value); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(localPos) : localPos; }
            set { localPos = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * localRot : localRot; }
            set { localRotation = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }

        internal Vector3 lossyScale { get { return parentT != null ? Vector3.Scale(parentT.lossyScale, localScl) : localScl; } }

        // Setting the parent keeps the world position, rotation and (roughly) scale.
        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (value == parentT) return;
                for (var p = value; p != null; p = p.parentT) if (p == this) return; // no cycles
                Vector3 pos = position, scl = lossyScale;
                Quaternion rot = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = pos; rotation = rot;
                localScl = parentT != null ? Vector3.Unscale(scl, parentT.lossyScale) : scl;
            }
        }

        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public Vector3 forward { get { return Quaternion.Rotate(rotation, Vector3.forward); } }
        public Vector3 right { get { return Quaternion.Rotate(rotation, Vector3.right); } }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Rotate(localRot, Vector3.Scale(localScl, p)) + localPos;
            return parentT != null ? parentT.TransformPoint(v) : v;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT != null ? parentT.InverseTransformPoint(p) : p;
            return Vector3.Unscale(Quaternion.Rotate(Quaternion.Inverse(localRot), v - localPos), localScl);
        }

        // "a/b/c" walks child names one level at a time; null when a step is missing.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (!c.destroyed && c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 1e-6f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void Translate(float x, float y, float z)
        {
            position += Quaternion.Rotate(rotation, new Vector3(x, y, z));
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) localRotation = localRot * q;
            else rotation = q * rotation;
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        internal void Detach() { parentT = null; }
        internal void RemoveChild(Transform child) { children.Remove(child); }
    }
}
