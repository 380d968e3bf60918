// Stand-in for the Unity engine: objects, components, game objects and message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && this == null;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal Object CloneObject() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0) => EngineLoop.Destroy(obj, t);
        public static T Instantiate<T>(T original) where T : Object => EngineLoop.Copy(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            EngineLoop.Copy(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            EngineLoop.Copy(original, position, rotation, parent);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineLoop.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag => owner.tag;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
        public bool CompareTag(string tag) => owner.tag == tag;

        // Clears what a copy must not share with its original.
        internal virtual void ResetCopy() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awoken && owner.activeInHierarchy && !owner.IsAsset)
                    m.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));

        internal override void ResetCopy() { awoken = started = false; }

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
            if (enabled) Call("OnEnable");
        }

        // Calls a message method of this script by name, as the engine does; an exception is
        // printed and play goes on.
        internal object Call(string method, params object[] args)
        {
            MethodInfo m = FindMethod(GetType(), method, args.Length);
            if (m == null) return null;
            try { return m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return methods[(type, name, argCount)] = found;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        internal GameObject() { }

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            // Other listed types are not added in this stub, while Unity's constructor adds every
            // listed component to the new object.
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            EngineLoop.Register(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);
        internal bool IsAsset => transform.Root.gameObject.asset;

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour m && activeInHierarchy && !IsAsset && !EngineLoop.building) m.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject { name = name, tag = tag, active = active };
            map[this] = copy;
            foreach (Component c in components)
            {
                var cc = (Component)c.CloneObject();
                cc.ResetCopy();
                copy.Attach(cc);
                map[c] = cc;
                if (ReferenceEquals(c, transform)) copy.transform = (Transform)cc;
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CopyTree(map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Tree().Select(g => g.activeInHierarchy).ToList();
            active = value;
            if (IsAsset || EngineLoop.building) return;
            var tree = Tree().ToList();
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy == before[i]) continue;
                foreach (MonoBehaviour m in tree[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (value && !m.awoken) m.Wake();
                    else if (m.awoken && m.enabled) m.Call(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        /// <summary>
        /// Only an exact name matches in this stub, while Unity also reads a name containing '/' as
        /// a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, while Unity throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineLoop.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // Calls the method on every script of this object; a value goes to a one-argument method.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            // Inactive objects and scripts not yet awoken also receive the message in this stub,
            // while Unity sends no messages to inactive objects.
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                if (MonoBehaviour.FindMethod(m.GetType(), methodName, value == null ? 0 : 1) == null) continue;
                received = true;
                if (value == null) m.Call(methodName);
                else m.Call(methodName, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
