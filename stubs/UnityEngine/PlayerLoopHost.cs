// Stand-in for the Unity engine (UnityEngine): the player loop. The host program and the tests drive it:
// RegisterScene / LoadFirstScene / RunFrame / RunFrames / RunUntilQuit, plus input and settings. Each frame:
// scene change, FixedUpdate, Start (before a script's first Update), Update, Invoke, coroutines, LateUpdate,
// WaitForEndOfFrame coroutines, Destroy queue. An exception in a message or coroutine is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// All state lives in static lists. Register adds objects, and behaviours join s_Behaviours at
    /// their Awake. Each pass iterates a snapshot, so scripts can create or destroy objects
    /// mid-pass. Destroyed entries are flagged at once but swept from the lists only at the end of
    /// RunFrame. Invokes, coroutines and the destroy queue are all measured against Time.s_Time,
    /// which RunFrame advances first.
    /// </summary>
    public static class PlayerLoopHost
    {
        // ---- host / test API ----
        public static void RegisterScene(string sceneName, Type rootScript) => SceneManager.s_Table[sceneName] = rootScript;
        // Called while a scene loads, with its (still inactive) root: the host builds the scene's other objects here.
        public static Action<string, GameObject> SceneContent { get; set; }
        public static void LoadFirstScene(string sceneName) => LoadSceneNow(sceneName, null);
        public static void RunFrames(int count, float deltaTime = 1f / 60f) { for (int i = 0; i < count && !Application.s_QuitRequested; i++) RunFrame(deltaTime); }
        public static int RunUntilQuit(float deltaTime = 1f / 60f, int maxFrames = int.MaxValue, bool realTime = false)
        {
            var clock = Stopwatch.StartNew();
            double last = 0;
            int n = 0;
            while (!Application.s_QuitRequested && n < maxFrames)
            {
                float dt = deltaTime;
                if (realTime)
                {
                    double now = clock.Elapsed.TotalSeconds;
                    if (now - last < deltaTime) System.Threading.Thread.Sleep((int)((deltaTime - (now - last)) * 1000));
                    now = clock.Elapsed.TotalSeconds;
                    dt = Math.Min((float)(now - last), Time.maximumDeltaTime);
                    last = now;
                }
                RunFrame(dt);
                n++;
            }
            return n;
        }
        public static bool QuitRequested => Application.s_QuitRequested;
        public static GameObject[] SceneRoots() => SceneObjects().FindAll(go => go.transform.m_Parent == null).ToArray();
        public static RuntimePlatform Platform { get => Application.platform; set => Application.platform = value; }
        public static SystemLanguage Language { get => Application.systemLanguage; set => Application.systemLanguage = value; }
        public static NetworkReachability Reachability { get => Application.internetReachability; set => Application.internetReachability = value; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static Func<string, string> UrlFilter { get; set; }
        public static string ResourcesRoot { get => Resources.s_Root; set => Resources.s_Root = value; }
        public static void KeyDown(KeyCode key) { if (Input.s_Held.Add(key)) Input.s_Down.Add(key); }
        public static void KeyUp(KeyCode key) { if (Input.s_Held.Remove(key)) Input.s_Up.Add(key); }
        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;
        public static void SetTouches(params Touch[] touches) { Input.s_Touches.Clear(); Input.s_Touches.AddRange(touches); }
        public static void ApplicationPause(bool paused) { foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled) Call(mb, "OnApplicationPause", paused); }
        public static void Reset()
        {
            foreach (var go in s_Objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_DestroyQueue.Clear();
            Time.s_Time = Time.s_Delta = Time.s_UnscaledTime = Time.s_FixedTime = 0f;
            Time.s_FrameCount = 0; Time.timeScale = 1f;
            Application.s_QuitRequested = false; s_QuitSent = false;
            s_PendingScene = null; s_PendingOp = null; SceneManager.s_Active = new Scene("");
            Input.s_Held.Clear(); Input.EndFrame(); Input.s_Touches.Clear();
            PlayerPrefs.Reset(); Resources.s_Cache.Clear();
        }

        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.s_FrameCount++;
            Time.s_UnscaledTime += deltaTime;
            // deltaTime is used as given, so a large step runs every fixed step it covers, whereas
            // Unity clamps Time.deltaTime to Time.maximumDeltaTime. Only RunUntilQuit in real-time
            // mode clamps it here.
            Time.s_Delta = deltaTime * Time.timeScale; Time.s_Time += Time.s_Delta;
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene; var op = s_PendingOp;
                s_PendingScene = null; s_PendingOp = null;
                LoadSceneNow(scene, op);
            }
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                // FixedUpdate runs only for scripts that have already started, and the fixed steps
                // come before Start. A newly activated script therefore gets its first FixedUpdate
                // one frame later than in Unity, where Start precedes it.
                foreach (var mb in Behaviours()) if (mb.m_Started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            }
            foreach (var mb in Behaviours())
                if (!mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
                }
            foreach (var mb in Behaviours()) if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (var mb in Behaviours()) if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in s_DestroyQueue.ToArray())
                if (d.Value <= Time.s_Time) { s_DestroyQueue.Remove(d); DestroyNow(d.Key); }
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Objects.RemoveAll(go => go.m_Destroyed);
            Input.EndFrame();
            if (Application.s_QuitRequested && !s_QuitSent)
            {
                s_QuitSent = true;
                foreach (var mb in Behaviours()) Call(mb, "OnApplicationQuit");
                PlayerPrefs.Save();
            }
        }

        // ---- objects ----
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static bool s_QuitSent;
        internal static void Register(GameObject go) => s_Objects.Add(go);
        internal static List<GameObject> SceneObjects() => s_Objects.FindAll(go => !go.m_IsAsset && !go.m_Destroyed);
        static MonoBehaviour[] Behaviours() => s_Behaviours.ToArray();

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) ActivateBehaviour(mb);
            foreach (var t in go.transform.m_Children.ToArray()) Activate(t.gameObject);
        }
        internal static void ActivateBehaviour(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) DisableBehaviour(mb);
            foreach (var t in go.transform.m_Children.ToArray()) if (t.gameObject.m_ActiveSelf) Deactivate(t.gameObject);
        }
        static void DisableBehaviour(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void QueueDestroy(Object obj, float at) => s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                var p = go.transform.m_Parent;
                if (p != null) { p.m_Children.Remove(go.transform); go.transform.m_Parent = null; }
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    DisableBehaviour(mb);
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                    s_Invokes.RemoveAll(i => i.Target == mb);
                }
                c.m_Destroyed = true;
                c.gameObject?.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken) { StopCoroutines(mb, x => true); Call(mb, "OnDestroy"); s_Invokes.RemoveAll(i => i.Target == mb); }
            foreach (var t in go.transform.m_Children.ToArray()) DestroyTree(t.gameObject);
            go.m_Destroyed = true;
            foreach (var c in go.m_Components) c.m_Destroyed = true;
        }

        // ---- scenes ----
        internal static string s_PendingScene;
        internal static AsyncOperation s_PendingOp;
        internal static void LoadSceneNow(string name, AsyncOperation op)
        {
            if (!SceneManager.s_Table.TryGetValue(name, out Type script))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in SceneObjects())
                if (go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
            SceneManager.s_Active = new Scene(name);
            var root = new GameObject(name);
            // As in Unity, the scene's other objects and the root script's fields are in place before its Awake.
            root.SetActive(false);
            if (script != null) root.AddComponent(script);
            SceneContent?.Invoke(name, root);
            root.SetActive(true);
            SceneManager.RaiseLoaded(SceneManager.s_Active);
            op?.Complete();
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; if (mi.GetParameters().Length == 0) break; }
            return s_Methods[(type, name)] = m;
        }
        internal static object InvokeMethod(object target, MethodInfo m, object arg, out bool failed)
        {
            failed = false;
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1) args = new[] { arg == null && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : arg };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e) { failed = true; Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { failed = true; Debug.LogException(e); }
            return null;
        }
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name);
            return m == null ? null : InvokeMethod(mb, m, arg, out _);
        }
        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            bool any = false;
            if (go.m_Destroyed) return false;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    var m = FindMethod(mb.GetType(), name);
                    if (m == null) continue;
                    any = true;
                    InvokeMethod(mb, m, value, out _);
                }
            return any;
        }

        // ---- Invoke ----
        sealed class InvokeEntry { public MonoBehaviour Target; public string Name; public float At, Repeat; }
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            if (repeat == 0f) repeat = 0.0001f;
            s_Invokes.Add(new InvokeEntry { Target = mb, Name = name, At = Time.s_Time + time, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name) => s_Invokes.RemoveAll(i => i.Target == (object)mb && (name == null || i.Name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => s_Invokes.Exists(i => i.Target == (object)mb && (name == null || i.Name == name));
        static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToArray())
            {
                if (i.At > Time.s_Time || !s_Invokes.Contains(i)) continue;
                if (i.Target.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (i.Repeat < 0f) s_Invokes.Remove(i); else i.At += i.Repeat;
                var m = FindMethod(i.Target.GetType(), i.Name);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.Target.GetType().Name + "." + i.Name + " couldn't be called.");
                else InvokeMethod(i.Target, m, null, out _);
            }
        }

        // ---- coroutines ----
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = mb, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (var c in s_Coroutines) if (c.m_Owner == (object)mb && !c.m_Done && match(c)) c.m_Done = true;
        }
        static readonly object s_NextFrame = new object();
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.m_Done) return;
            if (!more) { c.m_Done = true; return; }
            object cur = c.m_Routine.Current;
            c.m_Frame = Time.s_FrameCount;
            if (cur is WaitForSeconds w) { c.m_Wait = w; c.m_ResumeAt = Time.s_Time + w.m_Seconds; }
            else if (cur is Coroutine || cur is AsyncOperation || cur is WaitForEndOfFrame) c.m_Wait = cur;
            else if (cur is IEnumerator e) c.m_Wait = (object)StartCoroutine(c.m_Owner, e, null) ?? s_NextFrame;
            else c.m_Wait = s_NextFrame;
        }
        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c.m_Wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case Coroutine child: return child.m_Done;
                case AsyncOperation op: return op.isDone;
                case WaitForSeconds _: return !endOfFrame && c.m_Frame < Time.s_FrameCount && Time.s_Time >= c.m_ResumeAt;
                default: return !endOfFrame && c.m_Frame < Time.s_FrameCount;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
                if (Ready(c, endOfFrame)) Step(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
    }
}
