// Stand-in for the engine: the application, saved prefs, input (set by the host as a device would),
// the immediate-mode GUI (each control drawn this frame is recorded), the screen, the log and the
// script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        internal static int requestedLevel = -1;

        public static int loadedLevel { get; internal set; }
        public static bool quitRequested { get; private set; }
        public static string openedURL { get; private set; }

        // The scene is replaced at the end of the frame.
        public static void LoadLevel(int index) => loadedLevel = requestedLevel = index;

        public static void Quit() => quitRequested = true;

        public static void OpenURL(string url) => openedURL = url;

        internal static void Reset()
        {
            loadedLevel = 0;
            requestedLevel = -1;
            quitRequested = false;
            openedURL = null;
        }
    }

    // Kept in memory for the whole run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static bool HasKey(string key) => values.ContainsKey(key);
        // Nothing to write: the prefs live only as long as the run.
        public static void Save() { }
    }

    public static class Input
    {
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }

        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // The host's part: a button held or let go, and a key pressed during the next frame.
        public static void SetButton(string buttonName, bool down)
        {
            if (down) buttons.Add(buttonName);
            else buttons.Remove(buttonName);
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame() => keysDown.Clear();

        internal static void Reset()
        {
            buttons.Clear();
            keysDown.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class GUI
    {
        public struct Control
        {
            public string kind;
            public Rect rect;
            public string text;
        }

        // The controls drawn in the last frame's OnGUI.
        public static readonly List<Control> controls = new List<Control>();

        public static void Box(Rect position, string text) => Draw("Box", position, text);
        public static string TextField(Rect position, string text) => Draw("TextField", position, text);
        public static string TextArea(Rect position, string text) => Draw("TextArea", position, text);

        static string Draw(string kind, Rect rect, string text)
        {
            controls.Add(new Control { kind = kind, rect = rect, text = text });
            return text;
        }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 480;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // The lines drawn in the last frame.
        public static readonly List<(Vector3 start, Vector3 end)> lines = new List<(Vector3, Vector3)>();

        public static void DrawLine(Vector3 start, Vector3 end, Color color) => lines.Add((start, end));
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public abstract class PropertyAttribute : Attribute { }
}
