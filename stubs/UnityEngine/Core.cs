// Stand-in for the Unity engine: time, logging, saved preferences, scenes, attributes and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float unscaledDeltaTime { get; internal set; }
        public static float deltaTime => unscaledDeltaTime * timeScale;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        // Drawn only in the editor's scene view.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Save does nothing in this stub, while Unity writes the preferences to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        /// <summary>
        /// This stub only prints the address, while Unity opens it in the system's default browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { }

    // Counts scaled game time, so it stands still while Time.timeScale is 0.
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine { }

    public struct LayerMask
    {
        // The project's layer table: Unity's built-in layers, then the project's own from 8.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Weapon" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int cullingMask = -1;

        /// <summary>
        /// This stub can return a disabled Camera on an active object tagged MainCamera, while
        /// Unity takes only an enabled one.
        /// </summary>
        public static Camera main => EngineLoop.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineLoop.LoadScene(sceneBuildIndex, sceneBuildIndex);
        public static void LoadScene(string sceneName) => EngineLoop.LoadScene(EngineLoop.SceneIndex(sceneName), sceneName);
    }
}
