// Stand-in for the Unity engine: the player loop, as the stand-in's own small driver for the host
// and the tests. It keeps the scene's objects, wakes them, runs each frame and loads scenes
// through the builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, float delay)> destroys = new List<(Object, float)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static bool building;
        static int? pendingScene;

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && !g.IsAsset);
        internal static void Register(GameObject g) => objects.Add(g);

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

        // A scene that is not registered is not loaded: an error is logged and play stays where it is.
        internal static void LoadScene(int index, object asked)
        {
            if (scenes.ContainsKey(index)) pendingScene = index;
            else Debug.LogError("Scene " + asked + " couldn't be loaded because it has not been added to the build settings");
        }

        internal static int SceneIndex(string name) => scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();

        // A prefab is an asset: it is not part of the scene until a copy is instantiated.
        public static GameObject MakePrefab(GameObject g)
        {
            g.asset = true;
            return g;
        }

        /// <summary>
        /// Unlike Unity's player loop, this frame never calls FixedUpdate or LateUpdate, and
        /// physics steps once per frame with the frame's own time rather than with a fixed step.
        /// </summary>
        public static void Frame(float frameTime = 0.05f)
        {
            Time.unscaledDeltaTime = frameTime;
            Time.frameCount++;
            foreach (MonoBehaviour m in ActiveScripts().Where(m => !m.started))
            {
                if (m.destroyed || !m.enabled || !m.gameObject.activeInHierarchy) continue;
                m.started = true;
                m.Call("Start");
            }
            Physics();
            foreach (MonoBehaviour m in ActiveScripts().Where(m => m.started))
                if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) m.Call("Update");
            foreach (Animator a in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()).ToList())
                if (a.enabled) a.Tick();
            RunRoutines();
            foreach (var d in destroys.ToList())
            {
                destroys.Remove(d);
                if (d.delay - Time.deltaTime > 0) destroys.Add((d.target, d.delay - Time.deltaTime));
                else DestroyNow(d.target);
            }
            if (pendingScene is int index)
            {
                pendingScene = null;
                Reset();
                building = true;
                try { scenes[index].build(); }
                finally { building = false; }
                WakeAll(objects.ToList());
            }
        }

        // Awake and OnEnable for the scripts of the active objects among these.
        static void WakeAll(List<GameObject> woken)
        {
            foreach (GameObject g in woken.Where(g => !g.destroyed && !g.IsAsset && g.activeInHierarchy))
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) m.Wake();
        }

        static List<MonoBehaviour> ActiveScripts() => Live().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awoken).ToList();

        // Unloads the scene.
        public static void Reset()
        {
            TearDown(objects.Where(g => !g.destroyed).ToList());
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            touching.Clear();
        }

        // The objects' scripts get OnDisable and OnDestroy, then every object is gone.
        static void TearDown(List<GameObject> gone)
        {
            List<MonoBehaviour> scripts = gone.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList();
            foreach (MonoBehaviour m in scripts.Where(m => m.enabled && m.gameObject.activeInHierarchy)) m.Call("OnDisable");
            foreach (MonoBehaviour m in scripts) m.Call("OnDestroy");
            foreach (GameObject g in gone)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target != null) destroys.Add((target, delay));
        }

        static void DestroyNow(Object target)
        {
            if (target == null) return;
            if (target is GameObject g)
            {
                TearDown(g.Tree().ToList());
                g.transform.parentTransform?.children.Remove(g.transform);
            }
            else if (target is Component c)
            {
                // Only OnDestroy is called when a single script is destroyed here, while Unity
                // first calls OnDisable if the script was enabled on an active object.
                if (c is MonoBehaviour m && m.awoken) m.Call("OnDestroy");
                c.owner.components.Remove(c);
                c.destroyed = true;
            }
            else target.destroyed = true;
        }

        // Copies the whole object with its children and components; fields that referred into the
        // original are pointed at the copies. The copy wakes at once.
        internal static T Copy<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = source.CopyTree(map);
            foreach (Component c in map.Values.OfType<Component>()) Repoint(c, map);
            root.name = source.name + "(Clone)";
            root.transform.parentTransform = null;
            if (parent != null) root.transform.parent = parent;
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            List<GameObject> tree = root.Tree().ToList();
            objects.AddRange(tree);
            if (!building) WakeAll(tree);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            // A List field is not remapped, so the original and the copy hold the same list
            // object, while Unity's Instantiate gives each copy its own serialized list.
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
                    else if (value is Array array)
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied.GetValue(i) is Object e && map.TryGetValue(e, out Object ce)) copied.SetValue(ce, i);
                        f.SetValue(c, copied);
                    }
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body, frame = Time.frameCount };
            if (body != null && Step(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            // Any yielded value other than WaitForSeconds, such as a nested coroutine or an
            // end-of-frame wait, resumes on the next frame here, while Unity waits for the nested
            // coroutine to finish or for the frame's end.
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame != Time.frameCount && (r.wait -= Time.deltaTime) <= 0 && !Step(r)) routines.Remove(r);
            }
        }

        // Moves rigid bodies, then calls OnTriggerEnter or OnCollisionEnter on both sides of each
        // overlap that began this frame.
        static void Physics()
        {
            foreach (Rigidbody b in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                b.Move(Time.deltaTime);
            List<Collider> colliders = UnityEngine.Physics.Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // This stub sends only Enter messages, and it fires triggers even when neither
                    // side has a Rigidbody, while Unity needs a Rigidbody on one side for trigger
                    // messages and also sends Stay and Exit messages.
                    if (Vector3.Distance(a.center, b.center) >= a.radius + b.radius || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else if (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            touching = now;
        }

        static void Send(GameObject g, string method, object argument)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (m.awoken) m.Call(method, argument);
        }
    }
}
