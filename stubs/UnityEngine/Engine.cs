// Stand-in for the Unity engine, not the real thing: input, log, resources, application, coroutine
// waits, inspector attributes and scene management, over the state that Host keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, Q, E, W, R, K, LeftArrow, RightArrow, UpArrow, DownArrow }

    /// <summary>Keys, buttons and axes are held by name through Host.Hold.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.held.ContainsKey(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetButton(string buttonName) => Host.held.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => Host.held.TryGetValue(buttonName, out var h) && h.since == Host.frame;
        /// <summary>
        /// The held value is returned at once, with none of the ramping Unity applies to keyboard
        /// axes.
        /// </summary>
        public static float GetAxis(string axisName) => Host.held.TryGetValue(axisName, out var h) ? h.value : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The text of Resources/PATH.txt beside the program, else null.</summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action create)> scenes = new List<(string, Action)>();
        internal static string pending;
        static Scene active;

        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = scenes[sceneBuildIndex].name;
        public static Scene GetActiveScene() => active;

        /// <summary>Removes every object not kept by DontDestroyOnLoad and creates the scene's.</summary>
        internal static void Load()
        {
            var wanted = pending;
            pending = null;
            var (name, create) = scenes.FirstOrDefault(s => s.name == wanted);
            // An unknown scene throws here at the end of the frame, while Unity logs an error and
            // keeps the current scene.
            if (create == null) throw new ArgumentException("No scene named " + wanted);
            foreach (var g in GameObject.all.Where(g => !Host.Root(g).keep).ToList()) Host.Kill(g);
            active.name = name;
            create();
        }
    }
}
