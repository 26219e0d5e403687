// Stands in for the Unity engine: input, set by the host between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, Alpha1, Alpha2, Alpha3, R, W, Escape, F1, F2, F3, F7, F8, F11, F12,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Host side: the mouse in pixels.
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(char.IsDigit(name[0]) ? "Alpha" + name : name, true));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        // Host side: a key or mouse button goes down or up; a press counts as down in the next frame only.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) pressed.Add(key);
            if (!down) held.Remove(key);
        }

        // Host side: the value an axis reads.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() => pressed.Clear();

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            axes.Clear();
            mousePosition = default;
        }
    }
}
