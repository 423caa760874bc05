// Stand-in for the Unity engine: input, time, screen, application, saved preferences, resources and GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Only Fire1 exists; the start sets it and the pointer.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool fire1;
        internal static bool fire1Before;

        /// <summary>
        /// Ignores the name, so any button reads as Fire1; Unity throws an ArgumentException for a
        /// button not set up in its input manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return fire1; }
        public static bool GetButtonDown(string buttonName) { return fire1 && !fire1Before; }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        public static void LoadLevel(string name) { Engine.nextLevel = name; }
        /// <summary>
        /// Records the address as an event and opens nothing, unlike Unity, which hands it to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.events.Add("open " + url); }
        public static void Quit() { Engine.quit = true; }
    }

    // Kept in a key=value file, so the values last between runs.
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        public static string path { get { return file; } set { file = value; values = null; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Writes the whole file on every set, where Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text; int value;
            return Values.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string text; float value;
            return Values.TryGetValue(key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
    }

    public static class Resources
    {
        // A file of that name under Resources/ beside the program gives a texture named after it.
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new Texture { name = path } : null;
        }
    }

    public static class GUI
    {
        public static Color color;

        // Draws nothing; the start shows the bar's fill against its full length.
        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
        {
            Engine.bars.Add(new Vector2(value + size - leftValue, rightValue - leftValue));
            return value;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
