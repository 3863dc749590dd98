// Stand-in for the Unity engine's application, platform and saved preferences (kept in a plain text file
// whose path the host gives).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android, WP8Player }

    public static class Application
    {
        public static RuntimePlatform platform { get { return EngineHost.Platform; } }
        /// <summary>The scene is changed at the end of the frame.</summary>
        public static void LoadLevel(string name) { EngineHost.pendingScene = name; }
        public static void Quit() { EngineHost.Output("quit"); EngineHost.HasQuit = true; }
    }

    /// <summary>One "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        internal static void Load(string file)
        {
            values.Clear();
            path = file;
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string text; int value;
            return values.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string text;
            return values.TryGetValue(key, out text) ? text : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            if (path != null) File.WriteAllLines(path, values.Select(v => v.Key + "=" + v.Value));
        }
    }
}
