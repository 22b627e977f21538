// Stand-in for the game engine's input: the host sets the mouse, keys, named buttons, axes and
// motion sensors before a frame; Down/Up hold for that one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Pointer position in pixels (host-set).</summary>
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; } = new Gyroscope();

        static void Set(string id, bool pressed)
        {
            if (pressed && held.Add(id)) down.Add(id);
            if (!pressed && held.Remove(id)) up.Add(id);
        }
        /// <summary>Host: press (true) or release (false) a mouse button.</summary>
        public static void SetMouseButton(int button, bool pressed) => Set("mouse" + button, pressed);
        /// <summary>Host: press or release a key.</summary>
        public static void SetKey(KeyCode key, bool pressed) => Set("key" + key, pressed);
        /// <summary>Host: press or release a named button of the input settings.</summary>
        public static void SetButton(string name, bool pressed) => Set("button" + name, pressed);
        /// <summary>Host: the value of a named axis.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); axes.Clear();
            mousePosition = Vector3.zero; acceleration = Vector3.zero;
            gyro.attitude = Quaternion.identity;
        }

        public static bool GetMouseButton(int b) => held.Contains("mouse" + b);
        public static bool GetMouseButtonDown(int b) => down.Contains("mouse" + b);
        public static bool GetMouseButtonUp(int b) => up.Contains("mouse" + b);
        public static bool GetKeyDown(KeyCode k) => down.Contains("key" + k);
        public static bool GetKeyUp(KeyCode k) => up.Contains("key" + k);
        public static bool GetKeyDown(string k) => GetKeyDown(KeyName(k));
        public static bool GetKeyUp(string k) => GetKeyUp(KeyName(k));
        static KeyCode KeyName(string k) => (KeyCode)System.Enum.Parse(typeof(KeyCode), k.Replace(" ", ""), true);
        public static bool GetButton(string n) => held.Contains("button" + n);
        public static bool GetButtonDown(string n) => down.Contains("button" + n);
        public static bool GetButtonUp(string n) => up.Contains("button" + n);
        public static float GetAxis(string n) => axes.TryGetValue(n, out var v) ? v : 0f;
    }
}
