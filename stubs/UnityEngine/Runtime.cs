// Stands in for the Unity engine: time, saved settings, the log, the application, the screen and GUI.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static float GetFloat(string key) => values.TryGetValue(key, out float value) ? value : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    public static class Application
    {
        // Host side: set by Quit, for the host to read.
        public static bool hasQuit { get; internal set; }
        /// <summary>
        /// Always true, unlike Unity, which reports the window's focus.
        /// </summary>
        public static bool isFocused => true;

        public static void Quit() => hasQuit = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed unless the host sets them; Unity reports the real window size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public static class GUI
    {
        // Host side: what OnGUI drew this frame.
        public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();

        /// <summary>
        /// Only records position and image; Unity draws, honouring scale mode, blending and aspect.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => drawn.Add((position, image));
    }
}
