// Stand-in for the Unity engine's player loop: Awake when an object first becomes active,
// OnEnable/OnDisable, Start before the first Update, Update and coroutines once a frame, the back
// key, and the destruction of the scene. The host program (example/, the tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _routines = new List<Coroutine>();
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static float _lastFrame;

        internal static float Now => (float)_clock.Elapsed.TotalSeconds;

        internal static void Add(GameObject gameObject)
        {
            _objects.Add(gameObject);
        }

        internal static GameObject Find(string name)
        {
            return _objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal static void Activate(GameObject gameObject, bool active)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active)
                    Wake(behaviour);
                else if (behaviour._awake)
                {
                    _routines.RemoveAll(r => r._owner == behaviour);
                    if (behaviour.enabled)
                        Call(behaviour, "OnDisable");
                }
            }
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                var child = gameObject.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                    Activate(child, active);
            }
        }

        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
                return;
            if (!behaviour._awake)
            {
                behaviour._awake = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled)
                Call(behaviour, "OnEnable");
        }

        /// <summary>
        /// Calls a script's method by name as the engine does, private ones included; an exception
        /// is logged and play goes on.
        /// </summary>
        internal static bool Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            var method = FindMethod(behaviour.GetType(), methodName);
            if (null == method)
                return false;
            try
            {
                var result = method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine)
                    StartCoroutine(behaviour, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>
        /// The nearest declared method of that name with at most one parameter; looked up once a
        /// type, since Update is called every frame.
        /// </summary>
        private static MethodInfo FindMethod(Type scriptType, string methodName)
        {
            MethodInfo method;
            if (_methods.TryGetValue((scriptType, methodName), out method))
                return method;
            for (var type = scriptType; null != type && null == method; type = type.BaseType)
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            _methods[(scriptType, methodName)] = method;
            return method;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour behaviour, IEnumerator routine)
        {
            var coroutine = new Coroutine { _owner = behaviour, _root = routine };
            coroutine._stack.Push(routine);
            _routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour behaviour, IEnumerator routine)
        {
            foreach (var coroutine in _routines.Where(r => r._owner == behaviour && r._root == routine).ToArray())
            {
                coroutine._done = true;
                _routines.Remove(coroutine);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield; a yielded enumerator runs nested, anything else
        /// waits for the next frame.
        /// </summary>
        private static void Step(Coroutine coroutine)
        {
            try
            {
                while (!coroutine._done && coroutine._stack.Count > 0)
                {
                    var top = coroutine._stack.Peek();
                    if (!top.MoveNext())
                        coroutine._stack.Pop();
                    else if (top.Current is IEnumerator inner)
                        coroutine._stack.Push(inner);
                    else
                        return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            coroutine._done = true;
            _routines.Remove(coroutine);
        }

        /// <summary>
        /// One frame: Start for scripts not yet started, Update, then the coroutines.
        /// </summary>
        public static void Frame()
        {
            float now = Now;
            Time.unscaledDeltaTime = Math.Min(now - _lastFrame, 1f / 3f);
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            _lastFrame = now;

            var routines = _routines.ToArray();
            var behaviours = _objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b._awake && b.enabled).ToArray();
            foreach (var behaviour in behaviours.Where(b => !b._started))
            {
                behaviour._started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                Call(behaviour, "Update");
            foreach (var coroutine in routines.Where(r => !r._done))
                Step(coroutine);
            Input._down.Clear();
        }

        /// <summary>
        /// Runs frames, about 60 a second, for that many seconds of real time.
        /// </summary>
        public static void Run(float seconds)
        {
            float end = Now + seconds;
            do
            {
                Frame();
                Thread.Sleep(15);
            } while (Now < end);
        }

        /// <summary>
        /// The device's key, seen by Input.GetKeyDown during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input._down.Add(key);
        }

        /// <summary>
        /// Destroys the scene: OnDisable and OnDestroy on every script that woke.
        /// </summary>
        public static void Clear()
        {
            foreach (var behaviour in _objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b._awake).ToArray())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "OnDisable");
                Call(behaviour, "OnDestroy");
            }
            _objects.Clear();
            _routines.Clear();
            Input._down.Clear();
            _lastFrame = Now;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup => Engine.Now;
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }
    }
}
