// A stand-in for the Unity engine: input that the host sets for each frame, the screen, time, the
// application and PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace, Return, Escape, Mouse0, Mouse1,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static string inputString { get; internal set; } = "";

        public static bool GetKey(KeyCode key) => _held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out var value) ? value : 0;

        // Clears what lasts one frame: keys and buttons that went down, the axes and the typed text.
        internal static void ClearFrame()
        {
            _down.Clear();
            _axes.Clear();
            inputString = "";
        }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
        public static bool lockCursor;
    }

    public static class Cursor
    {
        public static bool visible;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel { get; internal set; }

        // The host loads the level at the end of the frame.
        public static void LoadLevel(int index) => Host._pendingLevel = index;

        public static void Quit() => Host.Quitting = true;
    }

    // Values live in memory; where the host names a file, they are read from it and written to it
    // at each Set, one Key=Value a line.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        internal static string _file;

        public static int GetInt(string key, int defaultValue = 0) =>
            _values.TryGetValue(key, out var text) && int.TryParse(text, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static string GetString(string key) => _values.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            _values[key] = value;
            if (_file != null)
                File.WriteAllLines(_file, _values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Open(string file)
        {
            _file = file;
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                    _values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }
    }
}
