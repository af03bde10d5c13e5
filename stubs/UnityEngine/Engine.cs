// Stand-in for the Unity engine, which is not here: the player loop (messages, frames, coroutines, Invoke,
// Destroy, physics steps and scene loads) that the console host drives, and the static services the
// scripts call: Time, Debug, PlayerPrefs, Input, Screen, Application and SceneManager.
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
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double resumeAt;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public int frame;
            public double at;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static int frameCount;
        static bool sceneLoaded, building;
        static string pendingScene;

        public static bool QuitRequested { get; internal set; }

        // Objects made before the first scene loads are assets (prefabs): no messages, and no finds.
        public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.isAsset).ToArray(); } }

        internal static IEnumerable<GameObject> ActiveObjects { get { return SceneObjects.Where(g => g.activeInHierarchy); } }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                DestroyNow(g);
            }
            objects.Clear();
            routines.Clear();
            invocations.Clear();
            destroys.Clear();
            scenes.Clear();
            keysPressed.Clear();
            keysDown.Clear();
            frameCount = 0;
            sceneLoaded = building = QuitRequested = false;
            pendingScene = null;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.time = 0d;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            PlayerPrefs.Reload();
        }

        // Scenes in build order: name and the code that builds it, as a scene file would hold it.
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        // A message sent to every behaviour of every active object, such as OnApplicationFocus.
        public static void Broadcast(string message, object argument)
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                Send(b, message, argument);
            }
        }

        /// <summary>
        /// This stub sends no FixedUpdate, draws nothing, and runs timed Invoke calls after
        /// coroutines; Unity also runs fixed physics steps and rendering in each loop.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Run("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < frameCount && Time.time >= r.resumeAt - 1e-6)
                {
                    Step(r);
                }
            }
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.frame < frameCount && Time.time >= i.at - 1e-6)
                {
                    invocations.Remove(i);
                    if (i.owner)
                    {
                        Call(i.owner, i.owner.GetType().GetMethod(i.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), new object[0]);
                    }
                }
            }
            Run("LateUpdate");
            // Bodies move only by their velocity, after LateUpdate, with no gravity or collisions;
            // Unity simulates these in its fixed physics step.
            foreach (Rigidbody body in ActiveObjects.SelectMany(g => g.GetComponents<Rigidbody>()))
            {
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
            {
                if (Time.time >= d.Value - 1e-6)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingScene != null)
            {
                LoadNow();
            }
            keysDown.Clear();
        }

        static void Run(string message)
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started && Running(b))
                {
                    Send(b, message);
                }
            }
        }

        static bool Running(Behaviour b) { return b && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        static Behaviour[] LiveBehaviours()
        {
            return ActiveObjects.SelectMany(g => g.GetComponents<Behaviour>()).ToArray();
        }

        internal static void Register(GameObject g)
        {
            g.isAsset = !sceneLoaded;
            objects.Add(g);
        }

        // Messages are found by name, private or public, the most derived declaration first.
        internal static void Send(Behaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + message + "/" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(Object); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            Call(target, method, args);
        }

        // As in Unity, an exception in a message is logged and the frame goes on.
        static void Call(Object target, MethodInfo method, object[] args)
        {
            if (method == null || !target)
            {
                return;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        // Awake then OnEnable for each behaviour of the active objects, in order, not yet awoken; with
        // reEnable, OnEnable too for those awoken before.
        static void Wake(IEnumerable<GameObject> list, bool reEnable)
        {
            foreach (GameObject g in list.ToArray())
            {
                if (g.isAsset || building || !g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Behaviour b in g.GetComponents<Behaviour>())
                {
                    if (!b || !g.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                        if (b.enabled && b)
                        {
                            Send(b, "OnEnable");
                        }
                    }
                    else if (reEnable && b.enabled)
                    {
                        Send(b, "OnEnable");
                    }
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject g in Tree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static void ActiveChanged(GameObject root, bool nowActive)
        {
            if (root.isAsset || building)
            {
                return;
            }
            if (nowActive)
            {
                Wake(Tree(root), true);
                return;
            }
            // The objects that were active until now: the root and every descendant active itself.
            foreach (GameObject g in Tree(root).Where(g => g == root || g.active && ActiveUpTo(g, root)).ToArray())
            {
                foreach (Behaviour b in g.GetComponents<Behaviour>())
                {
                    if (b.awoken && b.enabled)
                    {
                        Send(b, "OnDisable");
                    }
                }
                routines.RemoveAll(r => r.owner.gameObject == g);
            }
        }

        static bool ActiveUpTo(GameObject g, GameObject root)
        {
            for (Transform t = g.transform.parent; t != null && t.gameObject != root; t = t.parent)
            {
                if (!t.gameObject.active)
                {
                    return false;
                }
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.owner && r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = wait == null ? 0d : Time.time + wait.seconds;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invocations.Add(new Invocation { owner = owner, method = method, frame = frameCount, at = Time.time + time });
        }

        internal static void Destroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, Time.time + t));
        }

        /// <summary>
        /// Destroying here sends no OnDisable or OnDestroy; Unity sends both to the behaviours that
        /// had awoken.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject g = obj as GameObject;
            if (g == null)
            {
                obj.destroyed = true;
                return;
            }
            g.transform.SetParentKeepLocal(null);
            foreach (GameObject d in Tree(g).ToArray())
            {
                d.destroyed = true;
                d.components.ForEach(c => c.destroyed = true);
                objects.Remove(d);
                routines.RemoveAll(r => r.owner.gameObject == d);
            }
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(original, null, map);
            root.name = original.name + "(Clone)";
            root.transform.position = position ?? original.transform.position;
            root.transform.rotation = rotation ?? original.transform.rotation;
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Behaviour b)
                {
                    ((Behaviour)pair.Value).enabled = b.enabled;
                }
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            Wake(Tree(root), false);
            return root;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParentKeepLocal(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Serialized fields (public or [SerializeField]) of scripts, every field of the engine's own
        // components; references inside the copied hierarchy point at the copy.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object o)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        internal static void RequestScene(int index)
        {
            RequestScene(index >= 0 && index < scenes.Count ? scenes[index].Key : "#" + index);
        }

        // Replaces the scene's objects, but those kept with DontDestroyOnLoad.
        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            Action build = scenes.FirstOrDefault(s => s.Key == name).Value;
            if (build == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject g in SceneObjects.Where(g => g.transform.parent == null && !g.dontDestroy))
            {
                DestroyNow(g);
            }
            Console.WriteLine("scene loaded: " + name);
            sceneLoaded = building = true;
            int first = objects.Count;
            build();
            building = false;
            Wake(objects.Skip(first).ToArray(), false);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Only stored here and never used for stepping, while Unity calls FixedUpdate once per
        /// fixedDeltaTime of game time.
        /// </summary>
        public static float fixedDeltaTime = 0.02f;
        internal static double time;

        // Frames of 1/30 s of real time.
        public static float unscaledDeltaTime { get { return 1f / 30f; } }

        /// <summary>
        /// Each frame here is a fixed 1/30 s times timeScale; Unity measures the real length of
        /// each frame.
        /// </summary>
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
    }

    // The player log is standard error.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    // Ints kept in a file so that they outlast a run: PLAYERPREFS_FILE names it, else one beside the program.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are stored here; Unity's PlayerPrefs also holds floats and strings.
        /// </summary>
        static Dictionary<string, int> values;
        static string path;

        static Dictionary<string, int> Values
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                file = string.IsNullOrEmpty(file) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt") : file;
                if (values == null || file != path)
                {
                    path = file;
                    values = new Dictionary<string, int>();
                    foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    {
                        int eq = line.LastIndexOf('=');
                        values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                    }
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt rewrites the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        // True for the one frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        internal const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Application
    {
        /// <summary>
        /// This only raises QuitRequested, which stops the host's loops; Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }

        /// <summary>
        /// Prints the URL instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    // A load, as with LoadSceneAsync, happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

        /// <summary>
        /// Returns nothing here, whereas Unity's LoadSceneAsync returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
    }
}
