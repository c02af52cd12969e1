// Stand-in for the Unity player (Unity can't be had here): the frame loop and lifecycle as Unity runs them
// (Awake, OnEnable, Start, FixedUpdate on 0.02 s of scaled time, Update, Invoke, coroutines, tweens, animation
// events, audio, LateUpdate, Destroy at the end of the frame), scenes, Resources, Time, Input, Application.
// Engine is the host's side: it registers scenes and assets and runs frames, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int assetDepth, deferDepth, loadRequest = -1;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>(), deferred = new List<Behaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static AsyncOperation loadOperation;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The scene loaded last; whether Application.Quit has been called; exceptions thrown by scripts.</summary>
        public static string Scene { get; private set; }
        public static bool HasQuit { get; internal set; }
        public static int Exceptions { get; internal set; }

        /// <summary>Host: forgets every object, scene, asset and clock, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear(); behaviours.Clear(); deferred.Clear(); destroyQueue.Clear(); coroutines.Clear();
            invokes.Clear(); scenes.Clear(); assets.Clear(); Physics.Reset(); DG.Tweening.DOTween.tweens.Clear();
            loadRequest = -1; Scene = null; HasQuit = false; Exceptions = 0;
            Time.Reset(); Input.held.Clear(); Input.previous.Clear();
        }

        /// <summary>Host: adds a scene to the build, at the next build index.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Host: an asset Resources.Load finds under path.</summary>
        public static void AddAsset(string path, Object asset) => assets[path] = asset;

        /// <summary>Host: builds a prefab (an object outside every scene) and registers it under path.</summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            assetDepth++;
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            try { build(go); } finally { assetDepth--; }
            AddAsset(path, go);
            return go;
        }

        /// <summary>Host: presses or releases a key (or KeyCode.Mouse0) from the next frame on.</summary>
        public static void Hold(KeyCode key, bool down) { if (down) Input.held.Add(key); else Input.held.Remove(key); }

        /// <summary>Host: sends a message (OnApplicationPause, ...) to every script, as the player does.</summary>
        public static void Broadcast(string message, object argument = null)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.awoken && !b.destroyed && b.go.activeInHierarchy) Send(b, message, argument);
        }

        /// <summary>Host: loads scene 0 at once, as the player does at start.</summary>
        public static void Boot() => Load(0);

        /// <summary>Host: runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.Begin();
            foreach (Behaviour b in behaviours.ToArray())
                if (b is MonoBehaviour && !b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine, null);
                }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixed = true;
                Call("FixedUpdate");
                Physics.Step();
                Time.inFixed = false;
            }
            Call("Update");
            DG.Tweening.DOTween.Update();
            foreach (var call in invokes.Where(i => i.at <= Time.time + 1e-5f).ToList())
            {
                invokes.Remove(call);
                if (!call.b.destroyed) Send(call.b, call.method);
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame < Time.frameCount && c.Ready()) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Behaviour b in behaviours.ToArray())
                if (b.isActiveAndEnabled && !b.destroyed) b.Tick();
            Call("LateUpdate");
            if (loadRequest >= 0) Load(loadRequest);
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
            Input.previous = new HashSet<KeyCode>(Input.held);
        }

        static void Call(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, message);
        }

        internal static void Load(int index)
        {
            loadRequest = -1;
            foreach (GameObject g in objects.ToArray())
                if (!g.kept && g.t.parent == null && !g.destroyed) DestroyNow(g);
            Scene = scenes[index].name;
            deferDepth++;
            try { scenes[index].build(); } finally { deferDepth--; }
            Flush();
            // The operation is marked done when its scene has been built, at the end of the frame
            // it was requested in. Unity's asynchronous loads take time and expose progress and
            // allowSceneActivation, neither of which is modelled here.
            if (loadOperation != null) loadOperation.isDone = true;
        }

        internal static void RequestLoad(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded");
            else RequestLoad(index);
        }
        /// <summary>
        /// The index is not range-checked here. An index outside the scene list throws from Load at
        /// the end of the frame, through Frame into the host, where Unity only logs an error for a
        /// scene that is not in the build.
        /// </summary>
        internal static void RequestLoad(int index) { loadRequest = index; loadOperation = new AsyncOperation(); }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        /// <summary>Calls a message by name on a script, private or not, with its argument when it takes one.</summary>
        internal static object Send(Behaviour b, string message, object argument = null)
        {
            MethodInfo m = argument == null ? null : Method(b.GetType(), message, 1);
            object[] args = m == null ? null : new[] { argument };
            m = m ?? Method(b.GetType(), message, 0);
            if (m == null) return null;
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.t.children.ToList())
                foreach (GameObject d in Subtree(c.gameObject)) yield return d;
        }

        internal static IEnumerable<Component> Find(Type type) =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList();

        internal static void Created(Behaviour b)
        {
            if (deferDepth > 0) deferred.Add(b);
            else if (b.go.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) { Send(b, "OnEnable"); b.EngineEnable(); }
        }

        static void Flush()
        {
            List<Behaviour> list = deferred.ToList();
            deferred.Clear();
            foreach (Behaviour b in list)
                if (!b.destroyed && !b.awoken && b.go.activeInHierarchy) Wake(b);
        }

        internal static void ChangeActivation(GameObject root, Action change)
        {
            var before = Subtree(root).Where(g => g.activeInHierarchy).ToHashSet();
            change();
            if (root.asset || deferDepth > 0) return;
            foreach (GameObject g in Subtree(root).ToList())
            {
                if (g.activeInHierarchy == before.Contains(g)) continue;
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    // Coroutines stop here only for a behaviour that is enabled when its object
                    // goes inactive. Unity stops the coroutines of every script on a deactivated
                    // object, so a disabled script's coroutines keep running here where Unity
                    // would end them.
                    if (g.activeInHierarchy) Wake(b);
                    else if (b.awoken && b.enabled) { Send(b, "OnDisable"); StopCoroutines(b, c => true); }
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (GameObject d in Subtree(g).Reverse().ToList()) foreach (Component c in d.components.ToList()) DestroyNow(c);
                foreach (GameObject d in Subtree(g).ToList()) d.destroyed = true;
                g.t.parentT?.children.Remove(g.t);
                return;
            }
            var component = (Component)o;
            if (component is Behaviour b && b.awoken)
            {
                if (b.enabled && b.go.activeInHierarchy) Send(b, "OnDisable");
                Send(b, "OnDestroy");
                StopCoroutines(b, c => true);
            }
            component.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            object wait = c.routine.Current;
            if (wait is IEnumerator nested) wait = StartCoroutine(c.owner, nested, null);
            if (wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            c.wait = wait;
        }

        internal static void StopCoroutines(Behaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && which(c)) c.done = true;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            deferDepth++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, c.GetType());
                clone.name = source.name + "(Clone)";
                clone.t.position = position ?? source.t.position;
                clone.t.rotation = rotation ?? source.t.rotation;
            }
            finally { deferDepth--; }
            Flush();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, self = source.self };
            if (source.t is RectTransform r)
            {
                var rect = (RectTransform)g.AddComponent(typeof(RectTransform));
                rect.anchoredPosition = r.anchoredPosition;
                rect.sizeDelta = r.sizeDelta;
            }
            g.t.localPosition = source.t.localPosition;
            g.t.localRotation = source.t.localRotation;
            g.t.localScale = source.t.localScale;
            g.t.parentT = parent;
            parent?.children.Add(g.t);
            map[source] = g;
            map[source.t] = g.t;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = g.AddRaw(c.GetType());
                    map[c] = copy;
                    if (copy is Behaviour b) Created(b);
                }
            foreach (Transform child in source.t.children) CloneTree(child.gameObject, g.t, map);
            return g;
        }

        /// <summary>Copies what Unity serializes: the engine's own state, and the scripts' public or [SerializeField]
        /// fields of serializable types; references inside the copied hierarchy point at the copies.</summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map, Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly &&
                        (engine || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)))
                        f.SetValue(target, Copy(f.GetValue(source), map));
            }
        }

        /// <summary>
        /// Arrays or lists of arrays or lists pass this test and are copied. Unity does not
        /// serialize nested collections, so such a field is left uncopied in a Unity clone.
        /// </summary>
        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            t.Assembly == typeof(Engine).Assembly && t.IsValueType ||
            t.IsArray && Serializable(t.GetElementType()) ||
            t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]) ||
            t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // A null field of a [Serializable] game class stays null in the copy. Unity's
            // serializer has no null for such fields and gives the clone a new default instance.
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Type t = value.GetType();
            if (value is IList list && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                IList copy = t.IsArray ? Array.CreateInstance(t.GetElementType(), list.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < list.Count; i++)
                    if (t.IsArray) copy[i] = Copy(list[i], map); else copy.Add(Copy(list[i], map));
                return copy;
            }
            if (t.Assembly == typeof(Engine).Assembly || t.Assembly == typeof(object).Assembly || !t.IsDefined(typeof(SerializableAttribute), false)) return value;
            object made = Activator.CreateInstance(t, true);
            CopyFields(value, made, map, t);
            return made;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
        internal bool Ready() => wait switch
        {
            WaitForSeconds _ => Time.time + 1e-4f >= resumeAt,
            Coroutine inner => inner.done,
            WWW www => www.isDone,
            AsyncOperation op => op.isDone,
            _ => true
        };
    }
    public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

    /// <summary>Reads a file; the Android streaming-assets form jar:file://DATA!/assets/NAME reads streamingAssetsPath/NAME.</summary>
    public class WWW
    {
        readonly int frame = Time.frameCount;
        public string text { get; }
        public string error { get; }
        public bool isDone => Time.frameCount > frame;
        public WWW(string url)
        {
            int jar = url.IndexOf("!/assets/", StringComparison.Ordinal);
            string path = jar >= 0 ? Path.Combine(Application.streamingAssetsPath, url.Substring(jar + 9))
                : url.StartsWith("file://") ? url.Substring(7) : url;
            // The whole file is read in the constructor, and only IOException turns into error.
            // Other failures, such as denied access, throw from new WWW, whereas Unity's WWW loads
            // in the background and reports failures in error.
            try { text = File.ReadAllText(path); }
            catch (IOException e) { text = ""; error = e.Message; }
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum KeyCode { Space = 32, A = 97, B = 98, F = 102, J = 106, Q = 113, S = 115, X = 120, RightArrow = 275, LeftArrow = 276, Home = 278, Escape = 27, Mouse0 = 323 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string dataPath { get; set; } = "";
        public static string streamingAssetsPath { get; set; } = "";
        public static string persistentDataPath { get; set; } = "";
        public static int targetFrameRate { get; set; }
        public static void Quit()
        {
            // This quits on every platform, WindowsEditor included, whereas Unity ignores
            // Application.Quit in the editor.
            if (Engine.HasQuit) return;
            Engine.HasQuit = true;
            Engine.Broadcast("OnApplicationQuit");
        }
        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLoad(name); return Engine.loadOperation; }
    }

    public static class Time
    {
        const float frame = 1f / 60;
        internal static bool inFixed;
        internal static float fixedTime, scaledDelta;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => inFixed ? fixedDeltaTime : scaledDelta;
        /// <summary>
        /// This is fixed at 0.02 s with no setter, whereas Unity lets scripts set
        /// Time.fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This is the sum of the frames' 1/60 s steps, not the wall clock as in Unity, so the same
        /// input script gives the same times in every run.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        internal static void Begin()
        {
            frameCount++;
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            scaledDelta = frame * timeScale;
            time += scaledDelta;
        }
        internal static void Reset()
        {
            timeScale = 1; fixedTime = scaledDelta = time = unscaledTime = unscaledDeltaTime = 0; frameCount = 0; inFixed = false;
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e)
        {
            Engine.Exceptions++;
            Console.WriteLine("Exception: " + e);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// max is never returned here, because NextDouble stays below 1, whereas Unity's float
        /// Range can return it. System.Random also gives different numbers for a given seed than
        /// Unity's generator.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Screen
    {
        /// <summary>
        /// This is fixed at 1920x1080 whatever the display, whereas Unity reports the actual screen
        /// or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            Engine.assets.TryGetValue(path, out Object asset) ? asset as T : null;
    }
}
