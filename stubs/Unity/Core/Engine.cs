// Stand-in for the Unity engine's player loop (no Unity engine here): the host-facing UnityEngine.Engine class.
// It holds the scene list, prefabs, game time, input and the frame loop that calls the scripts' lifecycle messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Frame advances game time by exactly this amount. Unity's frame time instead
        /// follows real elapsed time and varies from frame to frame.
        /// </summary>
        public static float FrameTime = 1f / 30f;
        public static int RequestsInFlight;
        internal static int RequestsFinished;
        public static Action<string> Log = Console.WriteLine;
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JinRong");
        public static string AbsoluteURL = "";
        public static Vector3 MousePosition;
        public static bool MouseDown;
        public static bool QuitRequested { get; internal set; }
        public static bool Busy { get { return pendingLoads.Count > 0 || RequestsInFlight > 0; } }
        public static IEnumerable<GameObject> RootObjects { get { return sceneRoots.Concat(ddolRoots).Where(g => !g.destroyed).ToList(); } }

        internal static double time;
        internal static int frameCount;
        internal static bool building, makingAsset;
        internal static long nextOrder;
        internal static List<GameObject> sceneRoots = new List<GameObject>(), ddolRoots = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static Dictionary<string, GameObject> prefabAssets = new Dictionary<string, GameObject>();
        internal static List<SceneLoad> pendingLoads = new List<SceneLoad>();
        internal static int activeScene = -1;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly HashSet<long> triggerPairs = new HashSet<long>();

        internal class Invocation { public MonoBehaviour owner; public string method; public double at; }
        internal class SceneLoad : AsyncOperation { public int index; }

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void RegisterPrefab(string path, Func<GameObject> make) { prefabs[path] = make; prefabAssets.Remove(path); }

        public static void Reset()
        {
            // OnDestroy handlers may create objects (singletons): destroy until nothing is left.
            for (int i = 0; i < 5 && sceneRoots.Concat(ddolRoots).Any(); i++)
                foreach (GameObject g in sceneRoots.Concat(ddolRoots).ToList()) DestroyNow(g);
            sceneRoots.Clear(); ddolRoots.Clear(); Changed(); toDestroy.Clear();
            coroutines.Clear(); invokes.Clear(); scenes.Clear(); prefabs.Clear(); prefabAssets.Clear(); pendingLoads.Clear();
            triggerPairs.Clear();
            MEC.Timing.KillAll();
            DG.Tweening.DOTween.KillAll();
            time = 0; frameCount = 0; activeScene = -1;
            building = makingAsset = false;
            MousePosition = Vector3.zero; MouseDown = false;
            QuitRequested = false; AbsoluteURL = "";
            PlayerPrefs.loaded = null;
            Screen.SetResolution(1920, 946, false);
            LightmapSettings.lightmaps = new LightmapData[0];
            RenderTexture.active = null;
        }

        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end) Frame();
        }

        public static void RunUntilIdle(int maxFrames = 100000)
        {
            // Requests run on real time: while only they keep the engine busy, wait for them
            // without running frames, so no game time passes; a frame that starts more work loops.
            for (int i = 0; i < maxFrames; i++)
            {
                var wait = System.Diagnostics.Stopwatch.StartNew();
                while (pendingLoads.Count == 0 && RequestsInFlight > 0 && wait.Elapsed.TotalSeconds < 60) System.Threading.Thread.Sleep(1);
                int finished = RequestsFinished;
                Frame();
                // A request that ended during the frame resumes its coroutine only in the next one.
                if (!Busy && finished == RequestsFinished) return;
            }
        }

        public static void Frame()
        {
            frameCount++;
            time += FrameTime;

            if (pendingLoads.Count > 0) LoadPending();
            foreach (MonoBehaviour mb in Behaviours()) if (mb.awoken && !mb.started && Live(mb)) CallStart(mb);

            // FixedUpdate runs exactly once per frame here, with the same step as Update. In Unity
            // it runs on its own fixed timestep, which can fire zero or several times in a frame.
            foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && mb.started) Call(mb, "FixedUpdate");
            Physics.CheckTriggers(triggerPairs);

            foreach (MonoBehaviour mb in Behaviours())
                if (Live(mb)) { if (!mb.started) CallStart(mb); if (Live(mb)) Call(mb, "Update"); }

            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) c.finished = true;
                else if (c.stepFrame != frameCount) c.Step();
            }
            coroutines.RemoveAll(c => c.finished);
            foreach (Invocation inv in invokes.ToList())
            {
                if (inv.at > time + 1e-6 || !invokes.Contains(inv)) continue;
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                invokes.Remove(inv);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, Type.EmptyTypes);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Invoke(inv.owner, m, null);
            }
            MEC.Timing.UpdateAll();
            DG.Tweening.DOTween.UpdateAll();

            foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && mb.started) Call(mb, "LateUpdate");
            // OnGUI is called once per frame for each started behaviour. Unity calls it once for
            // every GUI event, which is often several times a frame.
            foreach (MonoBehaviour mb in Behaviours()) if (Live(mb) && mb.started) Call(mb, "OnGUI");

            // Destruction is deferred to the end of the frame and handled in queue order. Anything
            // that OnDestroy handlers queue during this loop is destroyed in the same frame.
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.isActiveAndEnabled; }

        static void LoadPending()
        {
            SceneLoad op = pendingLoads[0];
            if (!op.allowSceneActivation) { op.prog = 0.9f; return; }
            pendingLoads.RemoveAt(0);
            foreach (GameObject g in sceneRoots.ToList()) DestroyNow(g);
            activeScene = op.index;
            building = true;
            try { scenes[op.index].Value(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = false; }
            // Awake and OnEnable are held back while building is set. They run here after the
            // scene builder returns, in creation order.
            foreach (MonoBehaviour mb in Behaviours().OrderBy(b => b.order)) Awaken(mb);
            op.Complete();
        }

        internal static AsyncOperation QueueLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new SceneLoad { index = index };
            pendingLoads.Add(op);
            return op;
        }

        internal static GameObject LoadPrefab(string path)
        {
            if (prefabAssets.TryGetValue(path, out GameObject g) && g != null) return g;
            if (!prefabs.TryGetValue(path, out Func<GameObject> make)) return null;
            bool was = makingAsset;
            makingAsset = true;
            try { g = make(); }
            finally { makingAsset = was; }
            return prefabAssets[path] = g;
        }

        // All live GameObjects in hierarchy order (loaded scene first, then DontDestroyOnLoad).
        // Cached until the hierarchy changes (never mutated, so callers may keep iterating an old one).
        static List<GameObject> allCache;
        internal static void Changed() { allCache = null; }
        internal static List<GameObject> AllObjects()
        {
            if (allCache != null) return allCache;
            var list = new List<GameObject>();
            foreach (GameObject r in sceneRoots.Concat(ddolRoots)) r.transform.Collect(list);
            return allCache = list;
        }
        internal static IEnumerable<Object> AllActive(Type type)
        {
            foreach (GameObject g in AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                for (int i = 0; i < g.comps.Count; i++) if (!g.comps[i].destroyed && type.IsInstanceOfType(g.comps[i])) yield return g.comps[i];
            }
        }
        static List<MonoBehaviour> Behaviours(List<GameObject> objects = null)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects ?? AllObjects())
                foreach (Component c in g.comps) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }
        static List<MonoBehaviour> Behaviours(GameObject root)
        {
            var list = new List<GameObject>();
            root.transform.Collect(list);
            return Behaviours(list);
        }

        // ---- lifecycle ----
        internal static void Awaken(MonoBehaviour mb)
        {
            if (mb.destroyed || building || mb.gameObject.asset || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.onEnabledCalled = true; Call(mb, "OnEnable"); }
        }
        internal static void ComponentAdded(Component c) { if (c is MonoBehaviour mb) Awaken(mb); }
        internal static void ObjectAdded(GameObject g) { foreach (MonoBehaviour mb in Behaviours(g)) Awaken(mb); }
        internal static void Activated(GameObject g) { ObjectAdded(g); }
        internal static void Deactivated(GameObject g)
        {
            List<MonoBehaviour> list = Behaviours(g);
            foreach (MonoBehaviour mb in list) Disable(mb);
            foreach (Coroutine c in coroutines) if (list.Contains(c.owner)) c.finished = true;
        }
        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabledCalled) return;
            mb.onEnabledCalled = false;
            Call(mb, "OnDisable");
        }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.enabled) { if (mb.awoken) Awaken(mb); }
            else Disable(mb);
        }
        static void CallStart(MonoBehaviour mb)
        {
            mb.started = true;
            if (Call(mb, "Start") is System.Collections.IEnumerator e && Live(mb)) mb.StartCoroutine(e);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                List<MonoBehaviour> list = Behaviours(g);
                foreach (MonoBehaviour mb in list) Disable(mb);
                foreach (MonoBehaviour mb in list) if (mb.awoken) Call(mb, "OnDestroy");
                Transform tr = g.transform;
                if (tr.parentField != null) tr.parentField.children.Remove(tr);
                sceneRoots.Remove(g); ddolRoots.Remove(g);
                Changed();
                var all = new List<GameObject>();
                tr.Collect(all);
                foreach (GameObject x in all)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps) c.destroyed = true;
                }
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) { Disable(mb); if (mb.awoken) Call(mb, "OnDestroy"); }
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
            else o.destroyed = true;
            coroutines.RemoveAll(c => c.owner == null);
            invokes.RemoveAll(i => i.owner == null);
        }

        // ---- reflection ----
        internal static MethodInfo FindMethod(Type type, string name, Type[] args)
        {
            var key = (type, name, args.Length);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            return methods[key] = m;
        }
        internal static object Call(MonoBehaviour mb, string name)
        {
            if (mb.destroyed) return null;
            MethodInfo m = FindMethod(mb.GetType(), name, Type.EmptyTypes);
            return m == null ? null : Invoke(mb, m, null);
        }
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
    }
}
