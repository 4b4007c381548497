// Stand-in for the Unity engine (not rebuilt): application, stored prefs, assets, log, sound and
// web requests. Each of these prints a line saying what happened; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace UnityEngine
{
    public static class Application
    {
        // Not Android unless the host says so
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel;
        internal static string loading;

        public static bool isLoadingLevel
        {
            get { return loading != null; }
        }

        // The scene is replaced at the end of the frame
        public static void LoadLevel(string name)
        {
            loading = name;
        }

        public static void LoadLevel(int index)
        {
            loading = Engine.levels[index];
        }

        public static void OpenURL(string url)
        {
            // Only prints the link, so nothing opens, unlike Unity, which opens it in a browser or
            // in the app that handles it.
            Console.WriteLine("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            // Prints and sets Engine.quit instead of closing the player as Unity does.
            Engine.quit = true;
        }
    }

    // Int and float values kept in a file, read at the first use after a launch
    public static class PlayerPrefs
    {
        public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
        internal static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    {
                        string[] p = line.Split('\t');
                        prefs[p[0]] = p[1] == "int" ? (object)int.Parse(p[2]) : float.Parse(p[2], CultureInfo.InvariantCulture);
                    }
                }
                return prefs;
            }
        }

        static T Get<T>(string key)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is T ? (T)value : default(T);
        }

        public static int GetInt(string key)
        {
            return Get<int>(key);
        }

        public static float GetFloat(string key)
        {
            return Get<float>(key);
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in Prefs)
            {
                lines.Add(p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(file, lines);
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            sAssets.TryGetValue(path, out asset);
            return asset;
        }

        // The host registers an asset; a GameObject leaves the scene for it
        public static void Add(string path, Object asset)
        {
            sAssets[path] = asset;
            GameObject go = asset as GameObject;
            if (go)
            {
                go.Unlist();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("Debug.Log: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Debug.LogError: " + message);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // Gives the machine name, unlike Unity, which gives an identifier for the device.
            get { return Environment.MachineName; }
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("AudioSource.Play: " + clip.name + ", volume " + volume + (loop ? ", loop" : ""));
        }

        public void Stop()
        {
            Console.WriteLine("AudioSource.Stop: " + clip.name);
        }
    }

    public class WWWForm
    {
        internal List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(fieldName + "=" + value);
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW
    {
        // A post that is printed, not sent
        public WWW(string url, WWWForm form)
        {
            // Prints the url and the fields joined by '&'; unlike Unity's WWW, no request is sent.
            Console.WriteLine("WWW: " + url + " " + string.Join("&", form.fields));
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
