// Stand-in for Unity's static services (UnityEngine): Time, Input, Application, Screen, Debug, Cursor, Resources, driven by Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static int frameCount;
        /// <summary>
        /// Time advances exactly 1/60 s per frame here, so time and deltaTime ignore real frame
        /// duration, unlike Unity.
        /// </summary>
        public static float time => frameCount / 60f;
        public static float deltaTime => 1 / 60f;
        public static float unscaledTime => time;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { D, M, P, Escape, RightShift }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static Vector3 pos, last;
        static bool held, wasHeld;
        static List<KeyCode> keys = new List<KeyCode>();

        internal static void Next()
        {
            (last, wasHeld, pos, held, keys) = (pos, held, Host.mousePosition, Host.mouseHeld, Host.keysDown.ToList());
        }

        internal static void Clear()
        {
            (pos, last, held, wasHeld) = (default, default, false, false);
            keys.Clear();
        }

        static Vector3 delta => wasHeld ? pos - last : Vector3.zero;
        static bool touching => (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && (held || wasHeld);

        public static Vector3 mousePosition => pos;
        /// <summary>
        /// The button index is ignored here; every button reports the one held state.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? delta.x * 0.1f : axisName == "Mouse Y" ? delta.y * 0.1f : 0;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static int touchCount => touching ? 1 : 0;

        public static Touch[] touches => !touching ? new Touch[0] : new[] { new Touch
        {
            position = pos,
            deltaPosition = delta,
            phase = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended : delta.x == 0 && delta.y == 0 ? TouchPhase.Stationary : TouchPhase.Moved
        } };
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, Dutch, English, French, German, Italian, Portuguese, Spanish, Swedish }

    public static class Application
    {
        public static RuntimePlatform platform => Host.platform;
        public static string persistentDataPath => Directory.CreateDirectory(Host.persistentDataPath).FullName;
        public static string dataPath => Path.Combine(persistentDataPath, "Assets");
        public static string loadedLevelName => "";
        /// <summary>
        /// Always English here, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static int targetFrameRate { get; set; }
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void Quit() => Host.quit = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, rather than the real screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // An unknown path yields a new empty prefab here, where Unity's Resources.Load returns
            // null.
            if (!Host.prefabs.TryGetValue(path, out var g))
            {
                Host.prefabs[path] = g = Host.NewPrefab(path);
                var t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(path)).FirstOrDefault(t => t != null && t.IsSubclassOf(typeof(MonoBehaviour)));
                if (t != null) g.Get(t, true);
            }
            return g;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(TextAsset)) return (T)Load(path);
            var f = new[] { "", ".txt", ".csv", ".json" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
            return f == null ? null : (T)(Object)new TextAsset(File.ReadAllText(f));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
