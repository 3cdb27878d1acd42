// Stand-in for the Unity engine (not Unity's code): values, time, input, the app, assets and
// Android's Java bridge, with the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Identity here is the default struct with no components, unlike Unity, whose identity has
        /// w = 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float x { get; }
        public float y { get; }
        public float width { get; }
        public float height { get; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);

        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
    }

    /// <summary>A fixed portrait phone screen.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame counts as a fixed thirtieth of a second in this stub, unlike Unity, which
        /// measures how long the last frame took.
        /// </summary>
        public static float deltaTime => 1f / 30f;
        public static float time => (float)Engine.clock;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static KeyCode? pressed;

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Application
    {
        static string persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MedicalTerminology");

        /// <summary>Outlasts a run; a test sets its own.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistent); return persistent; }
            set => persistent = value;
        }

        /// <summary>The program's folder, standing in for the installed app; it holds assets/.</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');

        /// <summary>
        /// This is always false here, unlike Unity, which gives true when running inside the
        /// Editor.
        /// </summary>
        public static bool isEditor => false;

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// This only prints the address in this stub, unlike Unity, which opens it on the device.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    /// <summary>No art ships: every asset loads as a blank placeholder named by its path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };

        public static Object Load(string path, Type type)
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = path;
            return asset;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play() => Console.WriteLine("Sound: " + clip?.name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>Reads "jar:file://A!/B" as the file A/B, the installed app as a folder; a missing file gives no bytes.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            string path = url.Replace("jar:file://", "").Replace("!/", "/");
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        /// <summary>
        /// This is always true because the constructor reads the file at once. Unity's WWW
        /// downloads in the background and reports false until it is done.
        /// </summary>
        public bool isDone => true;

        public byte[] bytes { get; }
    }

    /// <summary>
    /// Stand-in for Android's Java bridge: an object keeps what its calls set, and startActivity
    /// prints the intent that would start. A static constant reads as its own name.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, object> set = new Dictionary<string, object>();
        readonly List<string> extras = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length > 0) set["Args"] = string.Join(", ", args.Select(a => a.ToString()));
        }

        public T Call<T>(string method, params object[] args)
        {
            if (method == "putExtra") extras.Add(args[0] + "=\"" + args[1] + "\"");
            else if (method.StartsWith("set")) set[method.Substring(3)] = args[0];
            // Every call hands back this same object cast to T, whatever the method, unlike Unity,
            // which returns the Java method's result. A T that this object cannot be cast to
            // throws.
            return (T)(object)this;
        }

        public void Call(string method, params object[] args)
        {
            if (method == "startActivity") Console.WriteLine(className + ".startActivity: " + args[0]);
        }

        public T GetStatic<T>(string field) =>
            typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(className + "." + field);

        public T CallStatic<T>(string method, params object[] args) => (T)(object)new AndroidJavaObject(className + "." + method, args);

        public override string ToString() =>
            className + string.Concat(set.Select(p => " " + p.Key + "=" + p.Value)) + string.Concat(extras.Select(e => " " + e));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList()) call(arg0);
        }
    }
}

namespace UnityEngine.SocialPlatforms { }

namespace UnityStandardAssets.CrossPlatformInput { }
