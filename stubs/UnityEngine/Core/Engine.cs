// Stand-in for Unity's player loop (engine not available here): frame stepping, life cycle, coroutines, Invoke, Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        // All live GameObjects (scene objects and prefabs) in creation order.
        internal static List<GameObject> objects = new List<GameObject>();
        private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        private static List<Action> posts = new List<Action>();
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pendingScene;
        private static int deferring;
        private static int phase;
        private static double fixedAccumulator;

        private const int PhaseNone = 0, PhaseFixed = 1, PhaseUpdate = 2, PhaseEndOfFrame = 3;
        private const int WaitFrame = 0, WaitSeconds = 1, WaitEndOfFrame = 2, WaitFixed = 3, WaitRoutine = 4;
        private const double Epsilon = 1e-5;

        public static string PlayerPrefsPath
        {
            get { return PlayerPrefs.path; }
            set { PlayerPrefs.Flush(); PlayerPrefs.path = value; PlayerPrefs.Unload(); }
        }

        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        // Raised each frame after coroutines and Invokes, before LateUpdate, with (scaled dt, unscaled dt).
        public static event Action<float, float> TweenUpdate;

        static partial void PhysicsStep(float fixedDt);
        static partial void SystemsStep(float dt);
        static partial void SystemsReset();

        // Runs a callback at the start of the next frame.
        public static void Post(Action a)
        {
            posts.Add(a);
        }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        // Marks a root GameObject as a prefab asset: it stays out of the scene (never active in the hierarchy,
        // no messages, not found, kept across scene loads); its Instantiate copies are ordinary scene objects.
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            Refresh(go);
            return go;
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            int steps = (int)Math.Round(seconds / dt);
            for (int i = 0; i < steps; i++)
                Step(dt);
        }

        public static void Step(float dt)
        {
            try
            {
                Time.Advance(dt);
                List<Action> now = posts;
                posts = new List<Action>();
                foreach (Action a in now)
                    Guard(a);

                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.live && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        // Message drops whatever the method returns, so an IEnumerator Start never
                        // runs its body here, unlike Unity, which runs such a Start as a
                        // coroutine.
                        Message(b, "Start");
                    }
                }

                phase = PhaseFixed;
                fixedAccumulator += Time.deltaTime;
                while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - Epsilon)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    float frameDelta = Time.deltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    CallAll("FixedUpdate");
                    PhysicsStep(Time.fixedDeltaTime);
                    RunCoroutines(WaitFixed);
                    Time.deltaTime = frameDelta;
                }

                phase = PhaseUpdate;
                SystemsStep(Time.deltaTime);
                CallAll("Update");
                RunCoroutines(WaitFrame);
                RunInvokes();
                Action<float, float> tween = TweenUpdate;
                if (tween != null)
                    Guard(() => tween(Time.deltaTime, Time.unscaledDeltaTime));
                CallAll("LateUpdate");
                phase = PhaseEndOfFrame;
                RunCoroutines(WaitEndOfFrame);
                coroutines.RemoveAll(c => c.done);

                List<Object> due = new List<Object>();
                pendingDestroys.RemoveAll(d => Time.timeAsDouble >= d.Value - Epsilon && Add(due, d.Key));
                foreach (Object o in due)
                {
                    if (o)
                        DestroyNow(o);
                }
                // Application.LoadLevel/SceneManager.LoadScene take effect here, at the end of the frame (as in
                // Unity), so the calling script carries on with a sane scene.
                if (pendingScene != null)
                {
                    string scene = pendingScene;
                    pendingScene = null;
                    LoadSceneNow(scene);
                }
                // Prefs are flushed at the end of every frame here, whereas Unity writes them out
                // only on PlayerPrefs.Save or when the application quits.
                PlayerPrefs.Flush();
            }
            finally
            {
                phase = PhaseNone;
            }
        }

        private static bool Add(List<Object> list, Object o)
        {
            list.Add(o);
            return true;
        }

        public static void Reset()
        {
            PlayerPrefs.Flush();
            PlayerPrefs.Unload();
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            posts.Clear();
            scenes.Clear();
            pendingScene = null;
            Errors.Clear();
            deferring = 0;
            fixedAccumulator = 0;
            Time.Reset();
            // Each run draws the same random numbers, so a run can be repeated.
            Random.Generator = new System.Random(1);
            Application.Reset();
            SystemsReset();
        }

        // ---- scenes ----

        // As in Unity, the load happens at the end of the frame (outside a frame: at the end of the next one).
        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        private static void LoadSceneNow(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad && !go.isPrefab)
                    DestroyNow(go);
            }
            Application.loadedLevelName = name;
            Build(scenes[name]);
            // Then every active script hears that a level was loaded, before the new scene's Start.
            foreach (GameObject go in objects.ToArray())
            {
                // Each receiver gets 0 as the level argument here, whereas Unity passes the index
                // of the level that was just loaded.
                if (go.transform.parent == null && !go.isPrefab)
                    go.BroadcastMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Awake/OnEnable of objects made by a scene builder wait until the builder is done, as Unity
        // wakes a scene's objects only after all of them are loaded with their values.
        private static void Build(Action builder)
        {
            deferring++;
            try
            {
                builder();
            }
            finally
            {
                deferring--;
            }
            if (deferring == 0)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null)
                        Refresh(go);
                }
            }
        }

        // ---- components and activation ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(go.transform))
                    return go.transform;
                Transform old = go.transform;
                Transform t = (Transform)Activator.CreateInstance(type, true);
                t.gameObject = go;
                t._localPosition = old._localPosition;
                t._localRotation = old._localRotation;
                t._localScale = old._localScale;
                t._parent = old._parent;
                t.children = old.children;
                if (old._parent != null)
                    old._parent.children[old._parent.children.IndexOf(old)] = t;
                foreach (Transform child in t.children)
                    child._parent = t;
                old.destroyed = true;
                go.components[0] = t;
                return t;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                behaviours.Add(b);
                RefreshOne(b);
            }
            return c;
        }

        // Brings the MonoBehaviours of go and everything below it in line with their active/enabled state:
        // Awake once when first active, OnEnable/OnDisable on change; deactivation stops coroutines.
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                    RefreshOne(b);
            }
            if (!go.activeInHierarchy)
                StopCoroutines(go);
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void RefreshOne(MonoBehaviour b)
        {
            if (b.destroyed || deferring > 0)
                return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Message(b, "Awake");
                if (b.destroyed || !b.gameObject.activeInHierarchy)
                    return;
            }
            bool shouldLive = active && b.enabled && b.awoken;
            if (shouldLive && !b.live)
            {
                b.live = true;
                Message(b, "OnEnable");
            }
            else if (!shouldLive && b.live)
            {
                b.live = false;
                Message(b, "OnDisable");
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go._activeSelf = false;
                Refresh(go);
                DestroyTree(go);
                Transform t = go.transform;
                if (t._parent != null)
                    t._parent.children.Remove(t);
                t._parent = null;
                return;
            }
            Component c = obj as Component;
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (c != null)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.live)
                {
                    b.live = false;
                    Message(b, "OnDisable");
                }
                if (b != null && b.awoken)
                    Message(b, "OnDestroy");
                DropComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awoken && !b.destroyed)
                    Message(b, "OnDestroy");
            }
            foreach (Component c in go.components)
                DropComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DropComponent(Component c)
        {
            c.destroyed = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                behaviours.Remove(b);
                StopCoroutines(b, x => true);
                CancelInvokes(b, null);
            }
        }

        // ---- messages ----

        private static Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // Instance methods of that name at any visibility, most derived type first.
        private static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methodCache.TryGetValue(type, out byName))
                methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                            list.Add(m);
                    }
                }
                byName[name] = found = list.ToArray();
            }
            return found;
        }

        // With no value a method without parameters is preferred, with a value one taking a parameter it fits.
        private static MethodInfo Pick(Type type, string name, object value, out bool withArg)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    if (none == null)
                        none = m;
                }
                else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    one = m;
            }
            withArg = one != null && (value != null || none == null);
            return withArg ? one : none;
        }

        private static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        private static void Message(MonoBehaviour b, string name)
        {
            bool withArg;
            MethodInfo m = Pick(b.GetType(), name, null, out withArg);
            if (m != null && !withArg)
                Invoke(b, m, null);
        }

        private static void CallAll(string name)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.live && b.started && !b.destroyed)
                    Message(b, name);
            }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (go.destroyed || !go.activeInHierarchy)
                return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed)
                    continue;
                bool withArg;
                MethodInfo m = Pick(c.GetType(), name, value, out withArg);
                if (m == null)
                    continue;
                any = true;
                Invoke(c, m, withArg ? new object[] { value } : null);
            }
            return any;
        }

        private static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        // A script exception is logged and the frame goes on, as in Unity.
        /// <summary>Exceptions that game code threw since the last Reset (stand-in only, for tests).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        // ---- coroutines ----

        internal static IEnumerator CallForRoutine(MonoBehaviour b, string name, object value)
        {
            bool withArg;
            MethodInfo m = Pick(b.GetType(), name, value, out withArg);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return (IEnumerator)Invoke(b, m, withArg ? new object[] { value } : null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
        {
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = b;
            c.methodName = name;
            c.top = routine;
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour b, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)b && match(c))
                    c.done = true;
            }
        }

        private static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner.gameObject == (object)go)
                    c.done = true;
            }
        }

        private static void RunCoroutines(int kind)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.wait != kind && !(kind == WaitFrame && (c.wait == WaitSeconds || c.wait == WaitRoutine)))
                    continue;
                if (c.owner.destroyed)
                {
                    c.done = true;
                    continue;
                }
                bool ready;
                if (c.wait == WaitRoutine)
                    ready = c.waitFor.done;
                else
                    ready = Time.frameCount >= c.frame && (c.wait != WaitSeconds || Time.timeAsDouble >= c.until - Epsilon);
                if (ready)
                    Advance(c);
            }
        }

        // Steps the routine until it yields something to wait for. null or an unknown value waits one frame,
        // WaitForSeconds scaled time, a nested IEnumerator runs inside, a Coroutine until it is done.
        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator e = c.stack.Peek();
                bool moved;
                try
                {
                    moved = e.MoveNext();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    c.done = true;
                    return;
                }
                if (c.done)
                    return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                        c.done = true;
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator)
                {
                    c.stack.Push((IEnumerator)y);
                    continue;
                }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.done)
                        continue;
                    c.wait = WaitRoutine;
                    c.waitFor = other;
                    return;
                }
                c.frame = Time.frameCount + 1;
                c.wait = WaitFrame;
                if (y is WaitForSeconds)
                {
                    c.wait = WaitSeconds;
                    c.until = Time.timeAsDouble + ((WaitForSeconds)y).seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.wait = WaitEndOfFrame;
                    if (phase != PhaseEndOfFrame)
                        c.frame = Time.frameCount;
                }
                else if (y is WaitForFixedUpdate)
                {
                    c.wait = WaitFixed;
                    if (phase != PhaseFixed)
                        c.frame = Time.frameCount;
                }
                return;
            }
        }

        // ---- Invoke ----

        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float rate;
            public bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour b, string name, float time, float rate)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = b;
            e.name = name;
            e.due = Time.timeAsDouble + time;
            e.rate = rate;
            invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour b, string name)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (e.owner == (object)b && (name == null || e.name == name))
                    e.cancelled = true;
            }
        }

        internal static bool IsInvoking(MonoBehaviour b, string name)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (!e.cancelled && e.owner == (object)b && (name == null || e.name == name))
                    return true;
            }
            return false;
        }

        // Invokes fire on scaled time, also while their object is inactive, until cancelled or destroyed.
        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || Time.timeAsDouble < e.due - Epsilon)
                    continue;
                if (e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.rate > 0)
                    e.due += e.rate;
                else
                    e.cancelled = true;
                bool withArg;
                MethodInfo m = Pick(e.owner.GetType(), e.name, null, out withArg);
                if (m != null && !withArg)
                    Invoke(e.owner, m, null);
                else
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
            }
            invokes.RemoveAll(e => e.cancelled);
        }
    }
}
