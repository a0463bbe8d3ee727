// Stand-in for Unity's runtime services (no Unity engine here): Time (game time moves only with Engine frames), Debug (to Engine.Log),
// Application, Screen, PlayerPrefs (a file under Engine.PersistentDataPath), Resources (prefabs the host registers), Input (set by the host),
// GUI (draws nothing) and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>
        /// In Unity this is wall-clock time that keeps running between frames; here it is the same
        /// frame-driven game time as Time.time.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log(message); }
        public static void LogException(Exception e) { Engine.Log(e.ToString()); }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Engine.StreamingAssetsPath; } }
        public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static string absoluteURL { get { return Engine.AbsoluteURL; } }
        public static bool isPlaying { get { return true; } }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 946;
        /// <summary>
        /// The fullscreen argument is ignored here, while Unity applies it.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> loaded;
        static string FilePath { get { return Path.Combine(Engine.PersistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Data
        {
            get
            {
                if (loaded != null) return loaded;
                loaded = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) loaded[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return loaded;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }
        /// <summary>
        /// Each set rewrites the whole file at once here, while Unity writes PlayerPrefs on Save or
        /// on quit.
        /// </summary>
        static void Set(string key, string v) { Data[key] = v; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.PersistentDataPath);
            File.WriteAllLines(FilePath, Data.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out string v) ? v : defaultValue; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadPrefab(path); }
        public static T Load<T>(string path) where T : Object { return Engine.LoadPrefab(path) as T; }
        /// <summary>
        /// Unity unloads assets over later frames; this stub unloads nothing and returns an
        /// operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }


    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }
        /// <summary>
        /// Only the left button (0) can read as pressed here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Engine.MouseDown; }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }


    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Unity draws the label during OnGUI; this stub draws nothing.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
}
