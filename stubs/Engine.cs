// Stand-in only, not part of Unity: the host's handle on the stand-in engine, shared by the example
// and the tests. It registers scenes, sets the screen, queues a tap or a key and runs frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time that one frame takes.</summary>
        const float Step = 0.1f;
        static readonly Dictionary<string, System.Action> scenes = new();
        static readonly List<(IEnumerator routine, double wake)> coroutines = new();
        static double time;
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<AsyncOperation> loads = new();
        internal static (float x, float y)? tap;
        internal static KeyCode key;
        internal static string pending;
        /// <summary>What the last GUI pass drew: kind, resource path and rect, one entry each.</summary>
        public static readonly List<string> drawn = new();
        public static bool quit { get; internal set; }
        public static string scene { get; private set; }

        public static void Register(string name, System.Action build) => scenes[name] = build;

        public static void Start(int width, int height, string firstScene)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.orientation = default;
            time = 0;
            quit = false;
            tap = null;
            key = KeyCode.None;
            PlayerPrefs.Forget();
            Switch(firstScene);
        }

        /// <summary>A tap at pixel x,y from the top left, used by the next frame's GUI pass.</summary>
        public static void Tap(float x, float y) => tap = (x, y);

        public static void Press(KeyCode pressed) => key = pressed;

        /// <summary>Runs the frames of the given seconds, at least one.</summary>
        public static void Wait(float seconds)
        {
            for (int i = System.Math.Max(1, (int)System.Math.Ceiling(seconds / Step - 0.001)); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            time += Step;
            foreach (var behaviour in Live().OfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var component in Live()) Call(component, "Update");
            var due = coroutines.FindAll(c => time >= c.wake);
            coroutines.RemoveAll(c => time >= c.wake);
            foreach (var coroutine in due) Run(coroutine.routine);
            drawn.Clear();
            foreach (var component in Live()) Call(component, "OnGUI");
            tap = null;
            key = KeyCode.None;
            foreach (var operation in loads)
            {
                operation.progress = Mathf.Min(1, operation.progress + 0.25f);
                operation.isDone = operation.progress == 1;
                if (operation.isDone) pending = operation.scene;
            }
            if (pending != null) Switch(pending);
        }

        /// <summary>Runs a coroutine up to its next yield and keeps it until its wait is over.</summary>
        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : Step)));
        }

        /// <summary>Calls a Unity message such as Start or OnGUI, found by name, as a plain method.</summary>
        internal static void Call(Component component, string message) =>
            component.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);

        static List<Component> Live() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

        static void Switch(string name)
        {
            pending = null;
            objects.Clear();
            coroutines.Clear();
            loads.Clear();
            scene = name;
            bool known = scenes.TryGetValue(name, out var build);
            System.Console.WriteLine("scene loaded: " + name + (known ? "" : " (empty: the game's levels are not part of this project)"));
            build?.Invoke();
        }
    }
}
