// Stand-in for the Unity engine (not Unity itself): time, input, preferences, the log, resources,
// scene loading, and the Android bridge, which prints each call to the activity and does nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        // set by the host: where the player's pointer is, and whether it is down
        public static Vector3 mousePosition { get; internal set; }
        internal static bool held;
        public static bool GetMouseButton(int button) => held;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // kept in memory for the run
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("Log: " + message);
    }

    // the project's Resources folder, copied beside the program; audio clips are WAV files
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path), "*.wav").Select(file =>
            {
                byte[] wav = File.ReadAllBytes(file);
                int bytesPerSecond = BitConverter.ToInt32(wav, 28);
                return (T)(Object)new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (wav.Length - 44) / (float)bytesPerSecond };
            }).ToArray();
    }

    public class AndroidJavaObject
    {
        readonly string name;
        public AndroidJavaObject(string name) => this.name = name;
        public T GetStatic<T>(string field) where T : AndroidJavaObject => (T)new AndroidJavaObject(field);
        public void Call(string method, params object[] args) => Host.Print("Android: " + name + "." + method + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // as in Unity, the scene loads at the start of the next frame
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
