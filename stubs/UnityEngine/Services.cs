// Stand-in for the Unity engine's services: time, input, camera, resources, player prefs, scenes,
// application and log. There are no scenes and no art: it keeps what the game asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)World.now; } }
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { int f; return downFrame.TryGetValue(key, out f) && f == World.frame; }
    }

    // The screen is the world: a point on it is the same point in the world.
    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0f, 0f, 1f)); }
    }

    public class Sprite : Object { }

    // The art is not here: every load gives a blank placeholder named after its path.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : 0; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string s ? s : ""; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int loadedLevel { get { return World.SceneIndex(World.scene); } }
        public static void LoadLevel(string name) { World.sceneAsked = name; }
        public static void OpenURL(string url) { World.urlOpened = url; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { World.sceneAsked = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { World.sceneAsked = World.sceneNames[sceneBuildIndex]; }
    }
}

namespace UnityEngine.Purchasing
{
    // The scripts only name this namespace.
    static class Nothing { }
}
