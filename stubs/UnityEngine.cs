// Stand-in for the Unity engine, not Unity itself: only the types and members that the menu scripts,
// the example and the tests call, doing just enough for the scripts to run in a console.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object { public string name; }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class Font : Object { }
    public class GUISkin : Object { }

    public class Component : Object
    {
        public GameObject gameObject;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class GUITexture : Component { }

    public class Material
    {
        readonly Dictionary<string, float> floats = new();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Renderer : Component { public Material material = new(); }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unity's Play only starts the clip, while this stub also writes a console line, which the
        /// tests read.
        /// </summary>
        public void Play() { isPlaying = true; System.Console.WriteLine("music on"); }
        public void Stop() { isPlaying = false; System.Console.WriteLine("music off"); }
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("sound: " + clip?.name);
    }

    /// <summary>
    /// Setting this flag here pauses nothing, whereas Unity pauses all audio while it is true.
    /// </summary>
    public static class AudioListener { public static bool pause; }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
        public static void print(object message) => System.Console.WriteLine(message);
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        /// <summary>Like Unity's serializer for a scene, gives each public GUIStyle field a style.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            foreach (var field in typeof(T).GetFields())
                if (field.FieldType == typeof(GUIStyle)) field.SetValue(component, new GUIStyle());
            components.Add(component);
            if (activeSelf) Engine.Call(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);

        public void SetActive(bool value)
        {
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling) foreach (var component in components) Engine.Call(component, "OnEnable");
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new(), hover = new(), active = new();
        public int fontSize;
        public TextAnchor alignment;
        public Font font;
    }

    public struct Color
    {
        public float r, g, b, a;
        /// <summary>
        /// Unity's yellow is (1, 0.92, 0.016, 1), but this stub gives pure yellow with green 1 and
        /// blue 0.
        /// </summary>
        public static Color yellow => new() { r = 1, g = 1, a = 1 };
    }

    public enum TextAnchor { MiddleCenter }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public override string ToString() => $"({x}, {y}, {width}, {height})";
    }

    public static class GUI
    {
        public static GUISkin skin;

        /// <summary>
        /// Nothing is rendered here, unlike Unity. Each call adds a text line with the texture name
        /// and rect to Engine.drawn.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add($"texture {image?.name} {position}");

        /// <summary>True when the frame's unused tap falls in the rect; the tap is then used.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add($"button {style.normal.background?.name} {position}");
            if (Engine.tap is not var (x, y) || x < position.x || y < position.y
                || x >= position.x + position.width || y >= position.y + position.height) return false;
            Engine.tap = null;
            return true;
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => a < b ? a : b;
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static ScreenOrientation orientation;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => key == Engine.key;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.pending = name;
        /// <summary>
        /// Unity loads the scene at this build index, but this stub uses the number as the scene
        /// name, so index 1 opens a scene registered as "1".
        /// </summary>
        public static void LoadLevel(int index) => Engine.pending = index.ToString();

        /// <summary>
        /// Unity reports real loading progress, but here Engine.Frame raises progress by 0.25 each
        /// frame and switches scene on the fourth frame.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var operation = new AsyncOperation { scene = index.ToString() };
            Engine.loads.Add(operation);
            return operation;
        }

        public static void Quit()
        {
            System.Console.WriteLine("quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) => System.Console.WriteLine("open URL: " + url);
    }

    public static class Resources
    {
        /// <summary>Reads the Resources folder beside the build: a .png gives a Texture2D, a .wav an AudioClip.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png")) return new Texture2D { name = path };
            if (File.Exists(file + ".wav")) return new AudioClip { name = path };
            return null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>Key=value lines in the working directory.</summary>
        public const string File = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadLines(File).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new();

        public static int GetInt(string key) => Values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => System.IO.File.WriteAllLines(File, Values.Select(pair => pair.Key + "=" + pair.Value));
        internal static void Forget() => values = null;
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) => style = value;
        /// <summary>
        /// Unity shows a spinner on the device, while this stub only prints the chosen style.
        /// </summary>
        public static void StartActivityIndicator() => System.Console.WriteLine($"activity indicator started ({style})");
    }
}
