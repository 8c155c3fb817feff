// Stand-in for the Unity engine's player loop and services (UnityEngine, UnityEngine.SceneManagement):
// frames, invokes, coroutines, messages, scene loading, time, prefs, logging and audio.
// Engine is the host's side: the example registers its scene builders there and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static List<Transform> roots = new List<Transform>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static double time;
        internal static string sceneName = "";
        public static string pendingScene;
        internal static AsyncOperation pendingOperation;
        static bool loading;
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour behaviour;
            public string methodName;
            public double due;
            public float repeatRate;
        }

        public static IEnumerable<GameObject> Objects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform root in roots.ToArray())
            {
                Collect(root, found);
            }
            return found;
        }

        internal static void Collect(Transform transform, List<GameObject> found)
        {
            if (transform.gameObject.activeSelf)
            {
                found.Add(transform.gameObject);
                foreach (Transform child in transform.children.ToArray())
                {
                    Collect(child, found);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Runs one frame of 0.02 s; returns whether the scene was swapped at its end.</summary>
        public static bool Frame()
        {
            // Here deltaTime is always 0.02 s times the time scale and FixedUpdate runs once per
            // frame, whereas Unity measures real frame time and may run FixedUpdate zero or
            // several times a frame.
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => !b.started && b.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in starting)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", new object[0]);
                }
            }
            if (Time.timeScale > 0)
            {
                Run("FixedUpdate");
                Physics.Step();
            }
            Run("Update");
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.due <= time + 0.0001 && invokes.Contains(invocation) && !invocation.behaviour.gameObject.destroyed)
                {
                    invocation.due += invocation.repeatRate;
                    if (invocation.repeatRate <= 0)
                    {
                        invokes.Remove(invocation);
                    }
                    Call(invocation.behaviour, invocation.methodName, new object[0]);
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                foreach (IEnumerator routine in behaviour.coroutines.ToArray())
                {
                    // Each coroutine advances one step a frame whatever it yielded, so a yielded
                    // wait lasts one frame here, unlike Unity, which honours WaitForSeconds and
                    // the like.
                    Step(behaviour, routine);
                }
            }
            Run("LateUpdate");
            foreach (GameObject gameObject in toDestroy.Where(g => g != null))
            {
                gameObject.transform.Siblings().Remove(gameObject.transform);
                MarkDestroyed(gameObject.transform);
            }
            toDestroy.Clear();
            return Swap();
        }

        static void Run(string methodName)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, methodName, new object[0]);
                }
            }
        }

        internal static void Step(MonoBehaviour behaviour, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in " + behaviour.GetType().Name + " coroutine");
            }
            behaviour.coroutines.Remove(routine);
        }

        static bool Swap()
        {
            if (pendingScene == null)
            {
                return false;
            }
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            roots.ForEach(MarkDestroyed);
            roots.Clear();
            invokes.Clear();
            sceneName = name;
            loading = true;
            build();
            loading = false;
            foreach (Transform root in roots.ToArray())
            {
                Enable(root.gameObject);
            }
            if (pendingOperation != null)
            {
                pendingOperation.isDone = true;
                pendingOperation = null;
            }
            return true;
        }

        static void MarkDestroyed(Transform transform)
        {
            transform.gameObject.destroyed = true;
            transform.children.ForEach(MarkDestroyed);
        }

        internal static void Enable(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>())
                {
                    Enable(behaviour);
                }
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (loading)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", new object[0]);
            }
            if (behaviour.enabled)
            {
                Call(behaviour, "OnEnable", new object[0]);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            bool wasLoading = loading;
            loading = true;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Only public fields are copied, with arrays cloned and references remapped; other
                // references such as lists stay shared with the original, whereas Unity also
                // copies SerializeField private fields and gives the copy its own lists.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                }
            }
            copy.name = original.name + "(Clone)";
            loading = wasLoading;
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Add(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), copies), i);
                }
                return copy;
            }
            return value is Object obj && copies.TryGetValue(obj, out Object mapped) ? mapped : value;
        }

        internal static void Send(GameObject gameObject, string methodName, object[] args, bool requireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Call(behaviour, methodName, args);
            }
            if (!received && requireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        static bool Call(MonoBehaviour behaviour, string methodName, object[] args)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, methodName, args.Length), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                }
                methods[(type, methodName, args.Length)] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + methodName);
            }
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in memory for the process, unlike Unity, which saves them.
        /// </summary>
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Only logs the URL, where Unity opens it.
            Debug.Log("Opening " + url);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void Play()
        {
            // Only logs the object's name, where Unity plays the clip.
            if (!mute)
            {
                Debug.Log("Sound: " + name);
            }
        }
    }

    public class Light : Behaviour
    {
    }

    public class AsyncOperation
    {
        public bool isDone;
        public bool allowSceneActivation;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            // allowSceneActivation is ignored: the scene swaps at the frame's end even when it is
            // false, whereas Unity holds the load until it is set to true.
            return Engine.pendingOperation = new AsyncOperation();
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}
