// Stand-in for Unity's player loop: the host API (EngineHost), Time, Application, scene loading and script messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // Stand-in-only: the calls the console player and the tests make in place of the Unity runtime.
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        static readonly List<(string name, AsyncOperation op, int frame)> loads = new List<(string, AsyncOperation, int)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int suspend;
        internal static bool assetMode;
        static float fixedAccumulator;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        public static List<string> Errors { get; } = new List<string>();
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static bool QuitRequested { get; set; }
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PersistentDataPath
        {
            get => Application.persistentDataPath;
            set { Application.persistentDataPath = value; ReloadPlayerPrefs(); }
        }
        public static void ReloadPlayerPrefs() => PlayerPrefs.Load();
        public static IEnumerable<GameObject> RootObjects => objects.FindAll(g => !g.destroyed && g.transform.parent is null);
        public static int RegisterLayer(string name, int index = -1) => LayerMask.Register(name, index);
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to every active script.</summary>
        public static void Pause(bool paused) { foreach (Component c in comps.ToArray()) if (c is MonoBehaviour mb && mb.isOn && !mb.destroyed) Messages.Call(mb, "OnApplicationPause", paused, true); }

        public static void Reset()
        {
            foreach (GameObject g in RootObjects) DestroyNow(g);
            objects.Clear(); comps.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); loads.Clear();
            suspend = 0; assetMode = false; fixedAccumulator = 0;
            Time.Reset();
            Input.Clear();
            GUI.pressed.Clear();
            Resources.cache.Clear();
            Physics.Reset();
            Errors.Clear(); OpenedUrls.Clear(); QuitRequested = false;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.targetFrameRate = -1;
            Screen.SetResolution(1280, 720, true);
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("No scene named " + name + " is registered.");
                return;
            }
            foreach (GameObject g in RootObjects) if (!g.keep) DestroyNow(g);
            Time.timeSinceLevelLoad = 0;
            suspend++;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { suspend--; }
            if (suspend == 0) foreach (GameObject g in RootObjects) Activate(g);
        }

        internal static AsyncOperation RequestLoad(string name, bool async)
        {
            var op = async ? new AsyncOperation() : null;
            loads.Add((name, op, Time.frameCount));
            return op;
        }

        public static void Run(float seconds, float step = 1f / 30f)
        {
            for (float left = seconds; left > 1e-6f; left -= step) Frame(Math.Min(step, left));
        }

        public static void Frame(float deltaTime)
        {
            Time.Advance(Math.Max(0, deltaTime));
            if (loads.Count > 0)
            {
                var (name, op, frame) = loads[0];
                if (op == null || (op.allowSceneActivation && frame < Time.frameCount))
                {
                    loads.RemoveAt(0);
                    LoadScene(name);
                    if (op != null) { op.progress = 1; op.isDone = true; }
                }
                else op.progress = 0.9f;
            }
            RunStarts();
            float dt = Time.deltaTime;
            fixedAccumulator += dt;
            // The catch-up has no ceiling, so one long frame runs as many FixedUpdates as fit into
            // it, whereas Unity limits the time it catches up by Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Phase("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }
            RunStarts();
            Phase("Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (Time.time < i.at || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (!Messages.Call(i.owner, i.method)) Debug.LogError("Invoke: no method " + i.owner.GetType().Name + "." + i.method + ".");
            }
            RunCoroutines();
            // Only Animator components are advanced each frame; the legacy Animation components
            // here never play their clips.
            Animator.UpdateAll(Time.deltaTime);
            Phase("LateUpdate");
            // OnGUI runs once per frame with no GUI events, whereas Unity calls it several times
            // per frame, once for each event such as layout, repaint and input.
            Phase("OnGUI");
            GUI.pressed.Clear();
            for (int guard = 0; guard < 10; guard++)
            {
                var due = pendingDestroys.FindAll(p => p.at <= Time.time);
                if (due.Count == 0) break;
                pendingDestroys.RemoveAll(p => p.at <= Time.time);
                foreach (var p in due) DestroyNow(p.obj);
            }
            Input.EndFrame();
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                bool any = false;
                foreach (Component c in comps.ToArray())
                    if (c is MonoBehaviour mb && mb.isOn && !mb.started && !mb.destroyed) { any = true; mb.started = true; Messages.Call(mb, "Start"); }
                if (!any) break;
            }
        }

        static void Phase(string message)
        {
            foreach (Component c in comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb.isOn || mb.destroyed) continue;
                if (!mb.started)
                {
                    if (message != "Update" && message != "FixedUpdate") continue;
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
                if (mb.isOn && !mb.destroyed) Messages.Call(mb, message);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.owner != null && co.owner.go.activeInHierarchy && co.Ready()) co.Step();
            coroutines.RemoveAll(co => co.done || co.owner == null || !co.owner.go.activeInHierarchy);
        }

        // A GameObject became active in the hierarchy: Awake and OnEnable its scripts and its active children's.
        internal static void Activate(GameObject go)
        {
            if (!go.inScene || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Enable(mb);
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake"); }
            if (mb.enabled && !mb.isOn && !mb.destroyed && mb.go.activeInHierarchy) { mb.isOn = true; Messages.Call(mb, "OnEnable"); }
        }

        // A GameObject left the active hierarchy: OnDisable its scripts and stop their coroutines.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Disable(mb, true);
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        internal static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.Stop();
            if (!mb.isOn) return;
            mb.isOn = false;
            Messages.Call(mb, "OnDisable");
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (!go.inScene) { Debug.LogError("A loaded asset can't be destroyed: " + go.name); return; }
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
                comps.RemoveAll(c => c.destroyed);
            }
            else if (o is Transform) Debug.LogError("A Transform can't be destroyed on its own; destroy its GameObject.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) { Disable(mb, true); if (mb.awoken) Messages.Call(mb, "OnDestroy"); }
                c.destroyed = true;
                c.go.components.Remove(c);
                comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy");
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }
    }

    // Script messages by name: the method is looked up on the object's own type, then its base types, public or private.
    static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (cache.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && none == null && one == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) none ??= m; else if (n == 1) one ??= m;
                }
            return cache[(type, name, withArg)] = withArg ? one ?? none : none ?? one;
        }

        // Calls the message on one script; an exception is logged and the frame goes on. IEnumerator results run as coroutines.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false, Func<Type, object> pick = null)
        {
            MethodInfo m = Find(mb.GetType(), name, hasArg);
            if (m == null) return false;
            try
            {
                object[] args = null;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    object a = pick != null ? pick(pt) : arg;
                    args = new[] { a ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
                }
                object r = m.Invoke(mb, args);
                if (r is IEnumerator e && mb.go.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        internal static bool Send(GameObject go, string name, object value, Func<Type, object> pick = null)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Call(mb, name, value, value != null || pick != null, pick);
            return any;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float dt)
        {
            // The caller's step is used unclamped, whereas Unity caps deltaTime at
            // Time.maximumDeltaTime.
            unscaledDeltaTime = dt; deltaTime = dt * timeScale;
            unscaledTime += dt;
            time += deltaTime; timeSinceLevelLoad += deltaTime;
            frameCount++;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = 0;
            frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static readonly string Temp = Path.Combine(Path.GetTempPath(), "UnityStandIn");
        /// <summary>
        /// The folder is a fixed path under the system temp folder, the same for every run and
        /// every app on the machine, rather than a per-app folder.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = Path.Combine(Temp, "persistent");
        public static string dataPath { get; set; } = Path.Combine(Temp, "data");
        /// <summary>
        /// This is always Android, whatever the host.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => EngineHost.Reachability;
        public static bool isPlaying => true;
        /// <summary>
        /// This is settable here but read-only in Unity.
        /// </summary>
        public static string version { get; set; } = "1.0";
        public static int targetFrameRate { get; set; } = -1;

        public static void LoadLevel(string name) => EngineHost.RequestLoad(name, false);
        public static AsyncOperation LoadLevelAsync(string levelName) => EngineHost.RequestLoad(levelName, true);
        /// <summary>
        /// The URL is printed and recorded instead of being opened.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); EngineHost.OpenedUrls.Add(url); }
        /// <summary>
        /// This only raises QuitRequested and the process keeps running, whereas Unity closes the
        /// player.
        /// </summary>
        public static void Quit() { Console.WriteLine("Application.Quit"); EngineHost.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        /// <summary>This machine's id: a SHA-1 of its machine-id file (or its name), the same on every run.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string machine = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(machine));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
