// Stand-in for the Unity engine: input, screen, application, device and PlayerPrefs. The setters
// marked as the stand-in's own are how the host plays the device's part.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>The stand-in's own: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        LinuxEditor,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /// <summary>The setter is the stand-in's own.</summary>
        public static RuntimePlatform platform { get; set; }

        /// <summary>The setter is the stand-in's own: the host's data folder.</summary>
        public static string persistentDataPath { get; set; }

        /// <summary>The stand-in's own: set by Quit, so the host stops.</summary>
        public static bool quitRequested { get; private set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            quitRequested = true;
        }

        internal static void Reset(string dataPath)
        {
            platform = RuntimePlatform.LinuxEditor;
            persistentDataPath = dataPath;
            quitRequested = false;
        }
    }

    public static class SystemInfo
    {
        /// <summary>The setter is the stand-in's own.</summary>
        public static string deviceUniqueIdentifier { get; set; }
    }

    /// <summary>Kept in a JSON file in the data folder, written on each set.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
