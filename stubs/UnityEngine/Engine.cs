// Stand-in for the Unity engine: the frame loop that Unity runs, and the hooks through which the
// host (the example, the tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene and the frame loop: Start once before the first Update, then Update, then the
    /// coroutines; scripts' methods are found by name whatever their access, the most derived first.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static readonly HashSet<KeyCode> released_keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string requested_scene;

        /// <summary>
        /// The frame step, in seconds, before Time.timeScale.
        /// </summary>
        public const float Step = 0.02f;

        public static void RunFrame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            Time.game_time += Time.deltaTime;
            Input.keys_up = new HashSet<KeyCode>(released_keys);
            released_keys.Clear();

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (Component component in sceneComponents())
            {
                if (component is MonoBehaviour behaviour)
                    behaviours.Add(behaviour);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && isLive(behaviour))
                {
                    behaviour.started = true;
                    call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (isLive(behaviour))
                    call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // A coroutine ends with its object, as in Unity.
                if (!isLive(coroutine.owner))
                    coroutine.done = true;
                if (!coroutine.done && coroutine.isReady())
                    coroutine.step();
            }
            coroutines.RemoveAll(c => c.done);
            Input.keys_up.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / Step - 0.001); ++i)
                RunFrame();
        }

        /// <summary>
        /// Empties the scene, so every Instance left from it reads false, and resets Time and Input.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject root in roots.ToArray())
                root.destroy();
            coroutines.Clear();
            released_keys.Clear();
            Input.mousePosition = Vector3.zero;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Time.game_time = 0;
            requested_scene = null;
        }

        /// <summary>
        /// Keeps the object out of the scene, as a prefab asset; its components get no calls.
        /// </summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            roots.Remove(prefab);
            prefab.in_scene = false;
            return prefab;
        }

        public static void ReleaseKey(KeyCode key)
        {
            released_keys.Add(key);
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePosition = position;
        }

        /// <summary>
        /// The scene that the game asked to load since the last call, or null; the host builds it.
        /// </summary>
        public static string TakeSceneRequest()
        {
            string scene = requested_scene;
            requested_scene = null;
            return scene;
        }

        internal static void requestScene(string scene)
        {
            requested_scene = scene;
        }

        internal static IEnumerable<Component> sceneComponents()
        {
            List<Component> found = new List<Component>();
            foreach (GameObject root in roots)
                collect(root, found);
            return found;
        }

        static void collect(GameObject game_object, List<Component> found)
        {
            if (!game_object.activeSelf)
                return;
            found.AddRange(game_object.components);
            foreach (Transform child in game_object.transform.children)
                collect(child.gameObject, found);
        }

        static bool isLive(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Awake (once) then OnEnable for each script of an object that has just become active, and
        /// of its active children.
        /// </summary>
        internal static void activate(GameObject game_object)
        {
            foreach (Component component in game_object.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && isLive(behaviour))
                    enable(behaviour);
            }
            foreach (Transform child in game_object.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                    activate(child.gameObject);
            }
        }

        internal static void enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                call(behaviour, "Awake");
            }
            if (isLive(behaviour))
                call(behaviour, "OnEnable");
        }

        static void call(MonoBehaviour behaviour, string method_name)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + method_name;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException error)
            {
                // Unity logs a script's exception and goes on with the frame.
                Console.Error.WriteLine(error.InnerException);
            }
        }
    }

    /// <summary>
    /// A running coroutine; it resumes on the next frame, or once a WaitForSeconds has passed in
    /// game time.
    /// </summary>
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        int resume_frame;
        double resume_time;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool isReady()
        {
            return Engine.frame >= resume_frame && Time.game_time >= resume_time - 0.0001;
        }

        internal void step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception error)
            {
                Console.Error.WriteLine(error);
                done = true;
            }
            resume_frame = Engine.frame + 1;
            resume_time = routine.Current is WaitForSeconds wait ? Time.game_time + wait.seconds : 0;
        }
    }

    /// <summary>
    /// Yielded by a coroutine to resume after that many seconds of game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Yielded by a coroutine to resume on the next frame.
    /// </summary>
    public class WaitForEndOfFrame
    {
    }

    /// <summary>
    /// The game clock of the frame loop.
    /// </summary>
    public static class Time
    {
        internal static double game_time;

        /// <summary>
        /// The frame step times timeScale.
        /// </summary>
        public static float deltaTime
        {
            get;
            internal set;
        }

        public static float timeScale
        {
            get;
            set;
        } = 1;
    }

    /// <summary>
    /// Keys released this frame and the mouse position, as the host gave them.
    /// </summary>
    public static class Input
    {
        internal static HashSet<KeyCode> keys_up = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get;
            internal set;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keys_up.Contains(key);
        }
    }

    /// <summary>
    /// Unity's numbers for the keys that the game names.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271
    }
}
