// Stand-in for Unity's runtime services (UnityEngine): time, input set by the host, screen, player
// prefs, application, resources, WWW, logging and the script attributes. No device, no network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => Engine.step;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Escape, F12 }

    /// <summary>The host sets the pointer and keys; a press or release counts for the next frame only.</summary>
    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            down |= pressed && !held;
            up |= !pressed && held;
            held = pressed;
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame() { down = up = false; keysDown.Clear(); }
        internal static void Reset() { EndFrame(); held = false; mousePosition = Vector3.zero; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>Kept in memory for the run; nothing outlives the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
        public static void Save() { }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WP8Player, LinuxPlayer }
    public enum SystemLanguage { English, French, German, Italian, Russian, Spanish, Unknown }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>The device's language from the host's culture, Unknown when it is none of the listed.</summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.Parent.EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;

        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

        /// <summary>Runs OnApplicationQuit on every behaviour, then tells the host to stop.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Engine.behaviours.ToArray()) b.Call("OnApplicationQuit");
            Console.WriteLine("[quit]");
            Engine.quit = true;
        }

        /// <summary>Writes a blank placeholder file of that name: there is no picture to save.</summary>
        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            File.WriteAllBytes(filename, new byte[0]);
            Console.WriteLine($"[screenshot] {filename} {Screen.width * superSize}x{Screen.height * superSize}");
        }
    }

    /// <summary>Loads from the files under the Resources folder beside the program, by name without extension.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, path + ".*").Length == 0) return null;
            return new T { name = Path.GetFileName(path) };
        }
    }

    /// <summary>Reads a local path or file:// address; anything else ends in an error, as there is no network.</summary>
    public class WWW
    {
        public readonly string url, error;
        public readonly byte[] bytes;

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "Cannot resolve destination host: " + url;
        }

        /// <summary>The size comes from a PNG's header; the picture itself is not decoded.</summary>
        public Texture2D texture => bytes == null ? null : new Texture2D(PngSize(16), PngSize(20)) { name = Path.GetFileNameWithoutExtension(url) };

        int PngSize(int at) => bytes.Length < at + 4 ? 0 : bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
