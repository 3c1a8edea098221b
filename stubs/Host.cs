// Stand-in for the Unity engine (UnityEngine): the scene registry, messages (Awake, Start, FixedUpdate,
// Update), coroutines, Instantiate/Destroy, level loading, prefabs and assets, and the host-facing entry
// (class Host) through which a program registers scenes and prefabs, passes touches and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { Engine.prefabBuilders[path] = build; Engine.prefabs.Remove(path); }
        public static void SetScreen(int w, int h) { Screen.w = w; Screen.h = h; }
        public static string PrefsFile { get { return PlayerPrefs.File; } set { PlayerPrefs.File = value; } }
        public static float FrameTime { get; } = 0.02f;
        public static bool QuitRequested { get; internal set; }

        // Queued for the next Step; deltaPosition is measured from the finger's previous touch.
        public static void Touch(TouchPhase phase, Vector2 position) { Input.Queue(phase, position); }

        public static void Step() { Engine.Step(FrameTime); }

        // Loads the scene now, as a LoadLevel does at the end of a frame.
        public static void LoadScene(string name) { Engine.LoadLevel(name); }

        // Forgets everything but the settings (screen, PrefsFile).
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
            UnityEngine.Random.Reseed();
            Application.level = "";
            Application.pendingLevel = null;
            QuitRequested = false;
        }

        public static IEnumerable<string> AllPrefs()
        {
            foreach (var kv in PlayerPrefs.All()) yield return kv.Key + "=" + PlayerPrefs.Format(kv.Value);
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly string resourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int buildingPrefab, frame;
        static bool buildingScene;

        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame;
            public double until;
            public bool done;
        }

        internal static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); scenes.Clear(); prefabBuilders.Clear(); prefabs.Clear(); assets.Clear();
            destroyQueue.Clear(); routines.Clear();
            buildingPrefab = 0; buildingScene = false; frame = 0;
        }

        // ---- registry ----

        internal static void Register(GameObject g)
        {
            if (buildingPrefab > 0) return;   // prefab parts live outside the scene
            g.inScene = true;
            objects.Add(g);
        }

        static bool Live(GameObject g) { return g != null && g.inScene && !g.destroyed && g.isActive; }

        internal static GameObject FindObject(Func<GameObject, bool> match)
        {
            foreach (var g in objects) if (Live(g) && match(g)) return g;
            return null;
        }

        internal static GameObject[] FindObjects(Func<GameObject, bool> match)
        {
            var list = new List<GameObject>();
            foreach (var g in objects) if (Live(g) && match(g)) list.Add(g);
            return list.ToArray();
        }

        // The array's element type is the requested type; active objects only.
        internal static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var g in objects)
            {
                if (!Live(g)) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (var c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var array = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array[i] = found[i];
            return array;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in objects.ToArray())
                if (Live(g)) foreach (var c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                                null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        // Exceptions are logged and the frame goes on, as in Unity.
        static object Send(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e, mb, name); }
            return null;
        }

        static void LogException(Exception e, Object where, string what)
        {
            Console.Error.WriteLine("EXCEPTION in " + where + "." + what + ": " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e.StackTrace);
        }

        // Awake runs once, for scene objects that are active, and not while a scene or prefab is being built.
        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || buildingScene || !Live(mb.go)) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void AwakeObject(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) Awake(mb);
        }

        static bool Ready(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && Live(mb.go); }

        // Every pending Start runs before any Update; repeated while Starts add new components.
        static void RunStarts()
        {
            while (true)
            {
                var pending = Behaviours().FindAll(mb => mb.awoken && !mb.started && Ready(mb));
                if (pending.Count == 0) return;
                foreach (var mb in pending)
                {
                    if (mb.started || !Ready(mb)) continue;
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
            }
        }

        /// <summary>
        /// This stub sends only Awake, Start, FixedUpdate and Update, whereas Unity also sends
        /// OnEnable, OnDisable, OnDestroy, LateUpdate, OnGUI and other messages, none of which
        /// reach a script here.
        /// </summary>
        static void RunMessage(string name)
        {
            foreach (var mb in Behaviours()) if (mb.started && Ready(mb)) Send(mb, name);
        }

        // ---- coroutines ----

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            Advance(r);   // runs up to the first yield at once
        }

        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                try
                {
                    if (!top.MoveNext()) { r.stack.Pop(); continue; }
                }
                catch (Exception e) { LogException(e, r.owner, "coroutine"); break; }
                r.frame = frame;
                r.until = top.Current is WaitForSeconds w ? Time.now + w.seconds : -1;
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                return;
            }
            r.done = true;
        }

        // Anything else yielded (0, null ...) waits one frame; WaitForSeconds waits scaled time.
        static void RunCoroutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner.destroyed || !Live(r.owner.go)) { r.done = true; continue; }
                if (r.frame == frame || (r.until >= 0 && !Time.Reached(r.until))) continue;
                Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add((obj, t > 0 ? Time.now + t : -1));
        }

        static void RunDestroys()
        {
            var due = destroyQueue.FindAll(d => Time.Reached(d.at));
            destroyQueue.RemoveAll(d => Time.Reached(d.at));
            foreach (var d in due) Kill(d.obj);
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g) KillObject(g);
            else if (obj is Transform t) Debug.LogError("Destroying the Transform of " + t.name + " is not allowed");
            else if (obj is Component c) { c.destroyed = true; c.go.components.Remove(c); }
            else obj.destroyed = true;
        }

        // The object and all its children.
        static void KillObject(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform) KillObject(child.gameObject);
            g.transform.parent?.RemoveChild(g.transform);
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        internal static void DontDestroy(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (g != null) g.transform.root.gameObject.dontDestroy = true;
        }

        // ---- frame and levels ----

        internal static void Step(float frameTime)
        {
            frame++;
            Time.Advance(frameTime);
            Input.BeginFrame();
            RunStarts();
            // FixedUpdate runs exactly once per stepped frame, whereas Unity runs it zero or more
            // times a frame on its own fixed timestep.
            if (Time.deltaTime > 0) RunMessage("FixedUpdate");
            RunMessage("Update");
            RunCoroutines();
            RunDestroys();
            string level = Application.pendingLevel;
            Application.pendingLevel = null;
            if (level != null) LoadLevel(level);
        }

        // Everything but DontDestroyOnLoad objects goes; the builder runs, then Awake for what it built.
        internal static void LoadLevel(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Level '" + name + "' is not registered; staying in '" + Application.loadedLevelName + "'");
                return;
            }
            foreach (var g in objects.ToArray())
                if (!g.destroyed && !g.transform.root.gameObject.dontDestroy) KillObject(g);
            Application.level = name;
            Time.levelStart = Time.now;
            int first = objects.Count;
            buildingScene = true;
            try { build(); }
            finally { buildingScene = false; }
            foreach (var g in objects.GetRange(first, objects.Count - first)) AwakeObject(g);
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.go;
            if (source == null)
            {
                // The copy shares every array and object its fields hold with the original, so a
                // cloned Mesh shares its vertex array, whereas Unity duplicates an instantiated
                // asset's data.
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            CopyTree(source, map, made);
            foreach (var kv in map) if (kv.Value is Component c) Remap(c, map);
            var root = made[0];
            root.name = source.name + "(Clone)";
            root.transform.Detach();
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            foreach (var g in made) AwakeObject(g);
            return map[original];
        }

        static void CopyTree(GameObject g, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var n = new GameObject(g.name, false) { tag = g.tag, layer = g.layer };
            n.isActive = g.isActive;
            map[g] = n;
            made.Add(n);
            foreach (var c in g.components)
            {
                if (c.destroyed) continue;
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields and leaves the rest at
                // their initial values.
                var cc = (Component)c.ShallowCopy();
                cc.destroyed = false;
                n.Attach(cc);
                cc.OnCloned();
                map[c] = cc;
            }
            foreach (Transform child in g.transform) CopyTree(child.gameObject, map, made);
        }

        // Every field (through the base classes) that points into the original hierarchy is pointed at the
        // copy; arrays and List<T>s are copied rather than shared.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType) continue;
                    object v = f.GetValue(c), nv = RemapValue(v, map);
                    if (!ReferenceEquals(v, nv)) f.SetValue(c, nv);
                }
        }

        static object RemapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a && a.Rank == 1)
            {
                var copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType(), list);
                for (int i = 0; i < copy.Count; i++) if (copy[i] is Object) copy[i] = RemapValue(copy[i], map);
                return copy;
            }
            return v;
        }

        // ---- prefabs and assets ----

        // Built once, on first load, outside the scene: no registration, no messages.
        internal static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out var p)) return p;
            if (!prefabBuilders.TryGetValue(path, out var build)) return null;
            buildingPrefab++;
            try { p = build(); }
            finally { buildingPrefab--; }
            return prefabs[path] = p;
        }

        // A placeholder file under the resources root, any of the known extensions; the same file gives the
        // same instance. With a type, the first file whose asset is of that type.
        internal static Object LoadAsset(string path, Type type)
        {
            string dir = Path.Combine(resourcesRoot, Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir, file + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var f in files)
            {
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                var asset = Asset(f);
                if (asset != null && (type == null || type.IsInstanceOfType(asset))) return asset;
            }
            return null;
        }

        static Object Asset(string file)
        {
            if (assets.TryGetValue(file, out var a)) return a;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": a = new Texture(); break;
                case ".mat": a = new Material(); break;
                case ".wav": a = new AudioClip(); break;
                case ".ttf": a = new Font(); break;
                // Only these four extensions give an asset, so other files, such as models or
                // other sound formats, load as null here, where Unity imports them.
                default: return null;
            }
            a.name = Path.GetFileNameWithoutExtension(file);
            return assets[file] = a;
        }
    }
}
