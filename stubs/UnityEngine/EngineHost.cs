// Stands in for Unity's engine: the host's side of it. This is not Unity API: the start (player)
// and the tests drive the stand-in engine through this class, as Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine stand-in (not Unity API): scenes and their builders, the
    /// frame loop on a simulated clock, held keys, the log sink, and what the game asked of the
    /// device (URLs opened, quit).
    /// </summary>
    public static class EngineHost
    {
        /// <summary>Where Debug.Log and the engine's own messages go (default: standard output).</summary>
        public static Action<string> Log = line => Console.Out.WriteLine(line);


        /// <summary>Unscaled seconds each Frame advances the clock by.</summary>
        public const float FrameSeconds = 0.02f;

        /// <summary>Raised by Application.Quit; the host ends the run.</summary>
        public static bool QuitRequested { get; internal set; }

        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly List<(string name, bool additive, AsyncOperation operation)> _pendingLoads = new List<(string, bool, AsyncOperation)>();
        static readonly List<Object> _pendingDestroys = new List<Object>();
        internal static readonly List<GameObject> _roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> _invokes = new List<InvokeCall>();
        internal static readonly List<ClipPlayback> _playing = new List<ClipPlayback>();
        internal static long _frameCount;
        static int _building;

        /// <summary>Registers the builder of a scene name: it creates the scene's objects, which come alive (Awake, OnEnable) once it returns.</summary>
        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>
        /// A fresh start: the clock at 0, an empty world (objects of an earlier run count as
        /// destroyed), Random seeded, no keys held, PlayerPrefs read from persistentDataPath.
        /// Registered scenes and Log stay.
        /// </summary>
        public static void Reset(string persistentDataPath, int seed)
        {
            foreach (GameObject go in AllGameObjects)
            {
                go._destroyed = true;
                foreach (Component c in go._components)
                {
                    c._destroyed = true;
                }
            }
            _roots.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _playing.Clear();
            _pendingDestroys.Clear();
            _pendingLoads.Clear();
            _frameCount = 0;
            _building = 0;
            Time._Reset();
            Random._Seed(seed);
            Input._held.Clear();
            AudioListener.volume = 1f;
            QuitRequested = false;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs._Load();
        }

        /// <summary>
        /// One frame: the clock advances; Start for behaviours that have not started; Update;
        /// Invokes and coroutines that are due; animation clips and their events; LateUpdate; then
        /// the end of the frame: Destroy calls, then scene loads.
        /// </summary>
        public static void Frame()
        {
            _frameCount++;
            Time._Advance(FrameSeconds);
            MonoBehaviour[] behaviours = _behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b._live && !b._started)
                {
                    b._started = true;
                    MethodInfo start = BehaviourMethods.For(b.GetType()).Start;
                    if (start != null && Call(b, start, null) is IEnumerator routine)
                    {
                        _StartCoroutine(b, routine);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                _Message(b, BehaviourMethods.For(b.GetType()).Update);
            }
            _RunInvokes();
            _RunCoroutines();
            foreach (ClipPlayback clip in _playing.ToArray())
            {
                clip._Advance(clip._Unscaled ? FrameSeconds : Time.deltaTime);
            }
            _playing.RemoveAll(clip => !clip._IsPlaying);
            foreach (MonoBehaviour b in behaviours)
            {
                _Message(b, BehaviourMethods.For(b.GetType()).LateUpdate);
            }
            _EndOfFrame();
        }

        /// <summary>Runs frames until that many unscaled seconds have passed.</summary>
        public static void Run(float seconds)
        {
            double end = Time._unscaledTime + seconds - FrameSeconds / 2;
            while (Time._unscaledTime < end)
            {
                Frame();
            }
        }

        /// <summary>The scene's objects, active or not, roots first with their children below them (prefabs are not in a scene).</summary>
        public static IEnumerable<GameObject> AllGameObjects
        {
            get
            {
                var all = new List<GameObject>();
                foreach (GameObject root in _roots)
                {
                    _AddTree(root._transform, all);
                }
                return all;
            }
        }

        /// <summary>Holds (down) or lets go of a key for Input.GetKey.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                Input._held.Add(key);
            }
            else
            {
                Input._held.Remove(key);
            }
        }

        /// <summary>Tells every behaviour of an active object the application was paused or resumed (OnApplicationPause).</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                MethodInfo m = BehaviourMethods.For(b.GetType()).OnApplicationPause;
                if (m != null && b._awoken && !b._destroyed && b._gameObject.activeInHierarchy)
                {
                    Call(b, m, new object[] { paused });
                }
            }
        }

        /// <summary>Calls a game method as the engine does: an exception it throws is logged (not thrown) and the frame goes on, as in Unity.</summary>
        public static object Call(object target, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception e)
            {
                _LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Turns a built hierarchy into a prefab: a template out of every scene, never unloaded,
        /// with no lifecycle calls and no Update. Instantiate of it gives a live scene object.
        /// Meant for builders (nothing in a scene under construction has come alive yet).
        /// </summary>
        public static GameObject MakePrefab(GameObject go)
        {
            if (go._transform._parent != null)
            {
                go._transform._parent._children.Remove(go._transform);
                go._transform._parent = null;
            }
            _roots.Remove(go);
            var tree = new List<GameObject>();
            _AddTree(go._transform, tree);
            foreach (GameObject part in tree)
            {
                foreach (Component c in part._components)
                {
                    c._live = false;
                }
            }
            _coroutines.RemoveAll(co => tree.Contains(co._owner._gameObject));
            return go;
        }

        // ---- what the engine's own types call ----

        internal static AsyncOperation _RequestLoad(string name, bool additive)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var operation = new AsyncOperation();
            _pendingLoads.Add((name, additive, operation));
            return operation;
        }

        // Lifecycle happens only for objects in the scene (not prefabs, not copies being made), and not while a scene's builder runs.
        static bool _CanLive(GameObject go)
        {
            Transform t = go._transform;
            while (t._parent != null)
            {
                t = t._parent;
            }
            return _building == 0 && _roots.Contains(t._gameObject);
        }

        internal static void _ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b)
            {
                _behaviours.Add(b);
            }
            if (c._gameObject.activeInHierarchy && _CanLive(c._gameObject))
            {
                _Awaken(c);
            }
        }

        /// <summary>A copy made by Instantiate, whole: it joins the scene and comes alive.</summary>
        internal static void _Placed(GameObject root)
        {
            _roots.Add(root);
            var tree = new List<GameObject>();
            _AddTree(root._transform, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go._components)
                {
                    if (c is MonoBehaviour b)
                    {
                        _behaviours.Add(b);
                    }
                }
            }
            if (root.activeInHierarchy)
            {
                _Activated(root);
            }
        }

        /// <summary>go's hierarchy came alive: its active objects' components get Awake (the first time) and OnEnable.</summary>
        internal static void _Activated(GameObject go)
        {
            if (!_CanLive(go))
            {
                return;
            }
            var components = new List<Component>();
            _AddActiveComponents(go, components);
            foreach (Component c in components)
            {
                if (!c._destroyed && c._gameObject.activeInHierarchy)
                {
                    _Awaken(c);
                }
            }
        }

        /// <summary>go's hierarchy went inactive: OnDisable for what was enabled; coroutines there stop.</summary>
        internal static void _Deactivated(GameObject go)
        {
            var components = new List<Component>();
            _AddActiveComponents(go, components);
            foreach (Component c in components)
            {
                _Disable(c);
            }
            _coroutines.RemoveAll(co => components.Contains(co._owner));
        }

        internal static void _EnabledChanged(Behaviour b)
        {
            if (!b._awoken || b._destroyed)
            {
                return;
            }
            if (b.enabled && b._gameObject.activeInHierarchy)
            {
                _Enable(b);
            }
            else if (!b.enabled)
            {
                _Disable(b);
            }
        }

        static void _Awaken(Component c)
        {
            if (!c._awoken)
            {
                c._awoken = true;
                if (c is MonoBehaviour b)
                {
                    _Message(b, BehaviourMethods.For(b.GetType()).Awake, false);
                }
            }
            if (c is Behaviour behaviour && behaviour.enabled && !c._destroyed && c._gameObject.activeInHierarchy)
            {
                _Enable(behaviour);
            }
        }

        static void _Enable(Behaviour b)
        {
            if (b._live)
            {
                return;
            }
            b._live = true;
            if (b is MonoBehaviour mb)
            {
                _Message(mb, BehaviourMethods.For(mb.GetType()).OnEnable, false);
            }
            else if (b is AudioSource source && source.playOnAwake)
            {
                source.Play();
            }
        }

        static void _Disable(Component c)
        {
            if (!c._live)
            {
                return;
            }
            c._live = false;
            if (c is MonoBehaviour b)
            {
                _Message(b, BehaviourMethods.For(b.GetType()).OnDisable, false);
            }
            else if (c is AudioSource source)
            {
                source.Stop();
            }
        }

        // Calls a message of a behaviour; with mustBeLive, only of a started, active and enabled one.
        static void _Message(MonoBehaviour b, MethodInfo message, bool mustBeLive = true)
        {
            if (message != null && (!mustBeLive || (b._live && b._started)))
            {
                Call(b, message, null);
            }
        }

        internal static Coroutine _StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            coroutine._Step();
            return coroutine;
        }

        static void _RunInvokes()
        {
            foreach (InvokeCall call in _invokes.ToArray())
            {
                if (Time._time < call._due - 1E-05)
                {
                    continue;
                }
                // One cancelled by an earlier call of this frame does not run.
                if (!_invokes.Remove(call) || call._target._destroyed)
                {
                    continue;
                }
                MethodInfo method = BehaviourMethods.Find(call._target.GetType(), call._method, 0);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + call._target.GetType().Name + "." + call._method + " couldn't be called.");
                    continue;
                }
                Call(call._target, method, null);
            }
        }

        static void _RunCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!co._done && !co._owner._destroyed && co._IsReady && _coroutines.Contains(co))
                {
                    co._Step();
                }
            }
            _coroutines.RemoveAll(co => co._done || co._owner._destroyed);
        }

        static void _EndOfFrame()
        {
            while (_pendingDestroys.Count > 0)
            {
                Object[] batch = _pendingDestroys.ToArray();
                _pendingDestroys.Clear();
                foreach (Object o in batch)
                {
                    _DestroyNow(o);
                }
            }
            var loads = _pendingLoads.ToArray();
            _pendingLoads.Clear();
            foreach ((string name, bool additive, AsyncOperation operation) in loads)
            {
                _Load(name, additive);
                operation._isDone = true;
            }
            _behaviours.RemoveAll(b => b._destroyed);
        }

        // A load without additive first destroys every scene object but DontDestroyOnLoad roots.
        static void _Load(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject root in _roots.ToArray())
                {
                    if (!root._dontDestroyOnLoad)
                    {
                        _DestroyNow(root);
                    }
                }
            }
            _building++;
            try
            {
                _scenes[name]();
            }
            catch (Exception e)
            {
                _LogException(e);
            }
            finally
            {
                _building--;
            }
            // Each object, as built: one that an earlier Awake moved under another root comes
            // alive too (a store section moves its view into the store's content).
            foreach (GameObject go in new List<GameObject>(AllGameObjects))
            {
                if (go.activeInHierarchy)
                {
                    _Activated(go);
                }
            }
        }

        internal static void _DestroyLater(Object o)
        {
            if (!ReferenceEquals(o, null) && !o._destroyed)
            {
                _pendingDestroys.Add(o);
            }
        }

        /// <summary>
        /// Destroys now: for a GameObject, OnDisable for what was enabled and OnDestroy for what
        /// came alive, in all of its hierarchy, which leaves the scene; for a component, the same
        /// for it alone.
        /// </summary>
        internal static void _DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o._destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                var tree = new List<GameObject>();
                _AddTree(go._transform, tree);
                var components = new List<Component>();
                foreach (GameObject part in tree)
                {
                    components.AddRange(part._components);
                }
                foreach (Component c in components)
                {
                    _Disable(c);
                }
                foreach (Component c in components)
                {
                    _Destroyed(c);
                }
                if (go._transform._parent != null)
                {
                    go._transform._parent._children.Remove(go._transform);
                }
                _roots.Remove(go);
                foreach (GameObject part in tree)
                {
                    part._destroyed = true;
                }
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (o is Component c)
            {
                _Disable(c);
                _Destroyed(c);
                c._gameObject._components.Remove(c);
            }
            else
            {
                o._destroyed = true;
            }
        }

        static void _Destroyed(Component c)
        {
            if (c is MonoBehaviour b && b._awoken)
            {
                _Message(b, BehaviourMethods.For(b.GetType()).OnDestroy, false);
            }
            c._destroyed = true;
            _coroutines.RemoveAll(co => co._owner == (object)c);
        }

        internal static T _Guard<T>(Func<T> run, T onException)
        {
            try
            {
                return run();
            }
            catch (Exception e)
            {
                _LogException(e);
                return onException;
            }
        }

        static void _LogException(Exception e)
        {
            string text = "Exception: " + e.GetType().FullName + ": " + e.Message;
            // The game's frames, up to where the engine called in (at most three).
            string[] stack = (e.StackTrace ?? "").Split('\n');
            for (int i = 0; i < stack.Length && i < 3 && !stack[i].Contains(" System.Reflection.") && !stack[i].Contains(" InvokeStub_"); i++)
            {
                text += "\n  " + stack[i].Trim();
            }
            Log(text);
        }

        static void _AddTree(Transform t, List<GameObject> into)
        {
            into.Add(t._gameObject);
            foreach (Transform child in t._children)
            {
                _AddTree(child, into);
            }
        }

        // The components of go and of every object below it that is active itself.
        static void _AddActiveComponents(GameObject go, List<Component> into)
        {
            into.AddRange(go._components);
            foreach (Transform child in go._transform._children)
            {
                if (child._gameObject._activeSelf)
                {
                    _AddActiveComponents(child._gameObject, into);
                }
            }
        }
    }
}
