// Stand-in for the Unity engine: the player loop, scenes, time, input, display state, saved data
// and logging. Engine is the stand-in's own entry point for the host; the rest is Unity's surface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build list: one builder a scene, by build index.</summary>
        public static List<Action> Scenes = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static int activeScene;
        internal static int? nextScene;
        internal static AsyncOperation loadingScene;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;
        static float fixedTime;
        static TimeSpan lastFrame = TimeSpan.FromSeconds(1 / 60.0);

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Takes the object out of the scene and lets Resources.Load find it by name.</summary>
        public static void Prefab(string name, GameObject prefab)
        {
            objects.Remove(prefab);
            prefabs[name] = prefab;
        }

        /// <summary>Starts the player as a new process would: normal time, no keys, the scene loaded now.</summary>
        public static void Start(int scene)
        {
            Time.timeScale = 1;
            Input.SetKeys();
            nextScene = null;
            loadingScene = null;
            Load(scene);
        }

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad is destroyed, the scene's builder sets up its
        /// objects and fields, and then the active ones get Awake.
        /// </summary>
        static void Load(int scene)
        {
            objects.Where(o => o.transform.parent == null && !o.keep).ToList().ForEach(Object.Destroy);
            activeScene = scene;
            building = true;
            Scenes[scene]();
            building = false;
            objects.ToList().ForEach(Awake);
        }

        internal static void Awake(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy || gameObject.destroyed) return;
            foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
                if (gameObject.destroyed) return;
            }
            gameObject.transform.children.ToList().ForEach(child => Awake(child.gameObject));
        }

        /// <summary>
        /// One frame: Start for what has not started (again while a Start makes new objects), the
        /// physics steps that the scaled time owes, Update, coroutines, then a scene load.
        /// </summary>
        public static void Frame()
        {
            var watch = Stopwatch.StartNew();
            frame++;
            Time.unscaledDeltaTime = QualitySettings.vSyncCount > 0 ? 1f / 60
                : Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate
                : (float)lastFrame.TotalSeconds;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            while (Each(b => !b.started, b => { b.started = true; Send(b, "Start"); })) { }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Each(b => b.started, b => Send(b, "FixedUpdate"));
                Physics2D.Step();
            }
            Each(b => b.started, b => Send(b, "Update"));
            foreach (var coroutine in coroutines.Where(c => c.frame < frame).ToList())
            {
                if (coroutine.owner.destroyed || !coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
            }
            Input.down.Clear();
            if (loadingScene != null)
            {
                if (loadingScene.progress < 0.9f)
                {
                    loadingScene.progress = Math.Min(0.9f, loadingScene.progress + 0.3f);
                }
                else
                {
                    loadingScene.isDone = true;
                    loadingScene.progress = 1;
                    nextScene = loadingScene.scene;
                    loadingScene = null;
                }
            }
            if (nextScene is int next)
            {
                nextScene = null;
                Load(next);
            }
            lastFrame = watch.Elapsed;
        }

        /// <summary>Sends OnGUI, as when the screen is drawn.</summary>
        public static void Draw() => Each(b => b.started, b => Send(b, "OnGUI"));

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((owner, routine, frame));
        }

        /// <summary>Calls the action on each enabled, awake behaviour of an active object that passes the test.</summary>
        static bool Each(Func<MonoBehaviour, bool> test, Action<MonoBehaviour> action)
        {
            bool any = false;
            foreach (var behaviour in objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()))
            {
                if (behaviour.destroyed || !behaviour.awoken || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy || !test(behaviour)) continue;
                any = true;
                action(behaviour);
            }
            return any;
        }

        /// <summary>Sends a message to each enabled behaviour on the object.</summary>
        internal static void Message(GameObject gameObject, string message, object argument)
        {
            foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>().Where(b => b.enabled))
            {
                Send(behaviour, message, argument);
            }
        }

        /// <summary>Calls a message method by name, private ones included; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>Holds the keys from the next frame on; each goes down on that frame.</summary>
        public static void SetKeys(params KeyCode[] keys)
        {
            held = new HashSet<KeyCode>(keys);
            down.Clear();
            down.UnionWith(keys);
        }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axisName != "Horizontal" ? 0
            : (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static event Action quitting;
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner");

        /// <summary>A folder of this machine, made when missing; tests point it at a folder of their own.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }
        public static void Quit() => quitting?.Invoke();
    }

    public static class Screen
    {
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };
        public static Resolution currentResolution = resolutions[2];
        public static bool fullScreen = true;
        public static int width => currentResolution.width;
        public static int height => currentResolution.height;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
        /// <summary>The texture last set; the host shows it.</summary>
        public static Texture2D texture;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Console.WriteLine(text);
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public Font font;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    /// <summary>Hands on to System.Text.Json over public fields.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        internal int scene;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>A load takes effect at the end of the frame; an asynchronous one after its progress reaches 0.9.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loadingScene = new AsyncOperation { scene = sceneBuildIndex };
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
