// Stand-in for UnityEngine's scene loading, Resources, PlayerPrefs, Application and ScreenCapture.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.name = Engine.activeScene;
            return s;
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Sprites and clips are blank placeholders named after the path's last segment; prefabs are the host's.
    /// </summary>
    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string file = path.Substring(path.LastIndexOf('/') + 1);
            // Any path gives a sprite or clip, even one with no asset behind it; Unity gives null
            // for a missing asset.
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip))
            {
                string key = typeof(T).Name + ":" + path;
                if (!assets.TryGetValue(key, out Object asset))
                {
                    asset = typeof(T) == typeof(Sprite) ? new Sprite(file) : new AudioClip(file);
                    assets[key] = asset;
                }
                return (T)asset;
            }
            GameObject prefab = Engine.Prefab(path);
            if (prefab == null) return null;
            if (typeof(T) == typeof(GameObject)) return prefab as T;
            return Find<T>(prefab);
        }

        static T Find<T>(GameObject prefab) where T : Object
        {
            foreach (Component c in prefab.components)
                if (c is T t) return t;
            return null;
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        internal static bool quit;

        public static RuntimePlatform platform
        {
            // Fixed in this stub; Unity reports the platform it runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// UNITY_PERSISTENT_DATA_PATH, else a folder in the home directory.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".storybook-player");
                return path;
            }
        }

        /// <summary>
        /// Only logs and sets the quit flag here; a Unity player closes.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("[quit]");
            quit = true;
        }
    }

    /// <summary>
    /// Keeps its keys in a file under Application.persistentDataPath, one "key&lt;TAB&gt;value" a line.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string File
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(loadedFrom))
                        foreach (string line in System.IO.File.ReadAllLines(loadedFrom))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
            System.IO.File.WriteAllLines(File, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) && int.TryParse(Values[key], out int v) ? v : defaultValue; }

        /// <summary>
        /// Keeps the value in memory only; the file is written on Save alone, while Unity also
        /// writes prefs when the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static void Save()
        {
            Write();
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Only logs the name; Unity writes a PNG file.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            Console.WriteLine("[screenshot] " + filename);
        }
    }
}
