// Stand-in for the Unity engine's player loop (the Unity engine can't be had here): the host API, lifecycle, Time, Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // The host side: example/ and tests/ drive the game through this class.
    public static class Engine
    {
        public static float Step = 0.05f;
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested;
        public static readonly List<Exception> Errors = new List<Exception>();

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<KeyValuePair<string, Object>> resources = new List<KeyValuePair<string, Object>>();
        static readonly List<Behaviour> pending = new List<Behaviour>();
        static int deferDepth;
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static int pendingLoad = -1;
        static bool quitSent;
        static float fixedRemainder;
        internal static int activeScene;
        internal static bool running;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        // ---- host API ----

        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        // Destroys what is not kept, builds the scene, then runs the pending Awake/OnEnable in creation order.
        public static void LoadScene(int index)
        {
            Action build;
            if (!scenes.TryGetValue(index, out build))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: no builder registered");
                return;
            }
            foreach (GameObject go in all.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = index;
            BeginDefer();
            try { build(); }
            catch (Exception e) { Report(e); }
            EndDefer();
        }

        public static void Frame()
        {
            running = true;
            Time.frameCount++;
            // Each frame advances by the fixed Step times timeScale rather than by the real
            // elapsed time that Unity measures, so with the default 0.05 and a timeScale of 1,
            // Time.time grows by exactly 0.05 per Frame call.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Step;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            foreach (Behaviour b in LiveBehaviours())
                if (!b.started && b.enableCalled && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Messages.Send(b, "Start");
                }

            fixedRemainder += Time.deltaTime;
            while (fixedRemainder >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedRemainder -= Time.fixedDeltaTime;
                // Time.deltaTime keeps the whole frame's value during FixedUpdate in this stub,
                // unlike Unity, where deltaTime reads fixedDeltaTime inside FixedUpdate.
                SendToRunning("FixedUpdate");
                Physics2DWorld.Simulate(Time.fixedDeltaTime);
            }
            Physics2DWorld.UpdateTriggers();

            SendToRunning("Update");
            Coroutines.Resume(false);
            RunInvokes();
            SendToRunning("LateUpdate");
            Coroutines.Resume(true);

            for (int i = timedDestroys.Count - 1; i >= 0; i--)
                if (timedDestroys[i].Value <= Time.time + 1e-4f)
                {
                    destroyQueue.Add(timedDestroys[i].Key);
                    timedDestroys.RemoveAt(i);
                }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (!Object.IsNull(o)) DestroyNow(o);
            }

            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadScene(index);
            }
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                if (Time.frameCount < op.readyFrame) continue;
                asyncLoads.Remove(op);
                LoadScene(op.sceneIndex);
                op.isDone = true;
            }
            keysDown = new HashSet<KeyCode>();
            running = false;
        }

        // Frames until that much unscaled time has passed.
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end) Frame();
        }

        public static bool RunUntil(Func<bool> cond, float maxSeconds)
        {
            float end = Time.unscaledTime + maxSeconds - 1e-4f;
            while (!cond())
            {
                if (Time.unscaledTime >= end) return false;
                Frame();
            }
            return true;
        }

        public static void Reset()
        {
            foreach (GameObject go in all.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            all.Clear();
            pending.Clear();
            deferDepth = 0;
            destroyQueue.Clear();
            timedDestroys.Clear();
            invokes.Clear();
            asyncLoads.Clear();
            pendingLoad = -1;
            Coroutines.Clear();
            Physics2DWorld.Clear();
            keysDown = new HashSet<KeyCode>();
            keysPressed = new HashSet<KeyCode>();
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            fixedRemainder = 0f;
            QuitRequested = false;
            quitSent = false;
            running = false;
            activeScene = 0;
            resources.Clear();
            Errors.Clear();
        }

        // GetKeyDown is true during the next frame.
        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        public static void RegisterResource(string path, Object asset) { resources.Add(new KeyValuePair<string, Object>(path, asset)); }

        public static List<GameObject> AllObjects()
        {
            List<GameObject> live = new List<GameObject>();
            foreach (GameObject go in all)
                if (!go.destroyed) live.Add(go);
            return live;
        }

        // The host calls this when it ends: OnApplicationQuit on every live behaviour.
        public static void Quit()
        {
            if (quitSent) return;
            quitSent = true;
            foreach (Behaviour b in LiveBehaviours()) Messages.Send(b, "OnApplicationQuit");
        }

        // ---- errors ----

        // Like Debug.LogException: printed with its stack trace, the frame goes on.
        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine(e.ToString());
            Errors.Add(e);
        }

        // ---- objects and lifecycle ----

        internal static void Register(GameObject go) { all.Add(go); }

        static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in all.ToArray())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components)
                    if (c is Behaviour && !c.destroyed) list.Add((Behaviour)c);
            }
            return list;
        }

        static void SendToRunning(string message)
        {
            foreach (Behaviour b in LiveBehaviours())
                if (!b.destroyed && b.started && b.enableCalled && b.isActiveAndEnabled) Messages.Send(b, message);
        }

        internal static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) CollectTree(child.gameObject, into);
        }

        internal static void BeginDefer() { deferDepth++; }

        internal static void EndDefer()
        {
            deferDepth--;
            if (deferDepth > 0) return;
            Behaviour[] list = pending.ToArray();
            pending.Clear();
            foreach (Behaviour b in list)
                if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void OnComponentAdded(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null) return;
            if (deferDepth > 0) pending.Add(b);
            else if (c.gameObject.activeInHierarchy) Wake(b);
        }

        // Awake once, then OnEnable if enabled and still active.
        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Send(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Messages.Send(b, "OnEnable");
            }
        }

        static void Disable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Messages.Send(b, "OnDisable");
        }

        // Runs the callbacks of every object in tree whose activeInHierarchy changed.
        internal static void ApplyActivation(List<GameObject> tree, List<bool> before)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject go = tree[i];
                bool now = go.activeInHierarchy;
                if (now == before[i] || go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b == null || b.destroyed) continue;
                    if (now)
                    {
                        if (deferDepth > 0) { if (!pending.Contains(b)) pending.Add(b); }
                        else if (go.activeInHierarchy) Wake(b);
                    }
                    else
                    {
                        Disable(b);
                        if (b is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)b);
                    }
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b.destroyed || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled)
            {
                if (deferDepth > 0) { if (!pending.Contains(b)) pending.Add(b); }
                else Wake(b);
            }
            else Disable(b);
        }

        internal static void QueueDestroy(Object o, float t)
        {
            if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
            else if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour) Disable((Behaviour)c);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour && ((Behaviour)c).awoken) Messages.Send(c, "OnDestroy");
                go.transform.DetachFromParent();
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                        Forget(c);
                    }
                    g.destroyed = true;
                    all.Remove(g);
                }
            }
            else if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                Behaviour b = comp as Behaviour;
                if (b != null)
                {
                    Disable(b);
                    if (b.awoken) Messages.Send(b, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                Forget(comp);
            }
            else
            {
                Messages.Send(o, "OnDisable");
                Messages.Send(o, "OnDestroy");
                o.destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null) pending.Remove(b);
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null)
            {
                Coroutines.StopAll(m);
                invokes.RemoveAll(e => e.owner == m);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (Object.IsNull(e.owner)) { invokes.Remove(e); continue; }
                if (e.due > Time.time + 1e-4f) continue;
                invokes.Remove(e);
                MethodInfo m = Messages.FindByName(e.owner.GetType(), e.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); continue; }
                try { m.Invoke(e.owner, null); }
                catch (Exception ex) { Report(ex); }
            }
        }

        // ---- scenes ----

        internal static void RequestLoad(int index)
        {
            if (running) pendingLoad = index;
            else LoadScene(index);
        }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            AsyncOperation op = new AsyncOperation();
            op.sceneIndex = index;
            op.readyFrame = Time.frameCount + 1;
            asyncLoads.Add(op);
            return op;
        }

        internal static void QuitFromGame()
        {
            QuitRequested = true;
            Quit();
        }
    }

    // Finds and calls the magic methods by name (private or public, also on base classes).
    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindByName(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        internal static void Send(Object target, string name) { Send(target, name, null); }

        internal static void Send(Object target, string name, object arg)
        {
            MethodInfo m = FindByName(target.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
                // Any message that returns an IEnumerator is started as a coroutine here, unlike
                // Unity, which runs only Start and a few event messages as coroutines and reports
                // a script error for Update or OnEnable written that way.
                if (result is System.Collections.IEnumerator && target is MonoBehaviour)
                    ((MonoBehaviour)target).StartCoroutine((System.Collections.IEnumerator)result);
            }
            catch (Exception e) { Engine.Report(e); }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only Escape is defined in this stub, while Unity's KeyCode has a member for every key.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }
}
