// Stand-in for the Unity engine: time, input, saved preferences, the application and scene loading,
// kept plain for the run; EngineLoop advances them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double elapsed;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>The host presses a button or key: it reads as down through the next frame.</summary>
        public static void Press(string name) => pressed.Add(name);

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(string name) => pressed.Contains(name);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) =>
            values.TryGetValue(key, out var value) && value is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void Quit() => EngineLoop.QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static int active;
        static int? pending;

        /// <summary>Loads at the end of the frame, as Unity does: the scene's objects go.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        internal static int? TakePending()
        {
            var loaded = pending;
            active = pending ?? active;
            pending = null;
            return loaded;
        }

        internal static void Reset() => (active, pending) = (0, null);
    }
}
