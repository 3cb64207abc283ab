// Part of the Unity engine stand-in: Time, Debug, Application, Screen, Resources, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup => (float)EngineHost.clock.Elapsed.TotalSeconds;
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Write(LogType t, string msg)
        {
            switch (t)
            {
                case LogType.Log: Console.Out.WriteLine(msg); break;
                case LogType.Warning: Console.Out.WriteLine("WARNING " + msg); break;
                case LogType.Error: Console.Error.WriteLine("ERROR " + msg); break;
                default: Console.Error.WriteLine("EXCEPTION " + msg); break;
            }
            EngineHost.RaiseLog(t.ToString(), msg);
        }
        static string Str(object o) => o == null ? "Null" : o.ToString();
        public static void Log(object message) { Write(LogType.Log, Str(message)); }
        /// <summary>
        /// In each of these overloads the context argument is ignored; in Unity it links the
        /// message to that object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, Str(message)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Str(message)); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, Str(message)); }
        public static void LogError(object message) { Write(LogType.Error, Str(message)); }
        public static void LogError(object message, Object context) { Write(LogType.Error, Str(message)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.ToString()); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static string dataPath => EngineHost.DataPath;
        public static string streamingAssetsPath => EngineHost.StreamingAssetsPath;
        public static string persistentDataPath => EngineHost.PersistentDataPath;
        /// <summary>
        /// Always reports LinuxPlayer, and isPlaying is always true, whereas Unity reports the
        /// platform it runs on and gives false in edit mode.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 640 by 1136 pixels here; Unity gives the current screen or window size.
        /// </summary>
        public static int width => 640;
        public static int height => 1136;
    }


    public class TextAsset : Object
    {
        byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int o = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_Bytes, o, m_Bytes.Length - o);
            }
        }
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        internal static void Clear() { s_Cache.Clear(); }
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            if (typeof(Component).IsAssignableFrom(t)) return ((GameObject)Load(path, typeof(GameObject))).GetComponent(t);
            string n = Path.GetFileName(path);
            if (t.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string f = Path.Combine(EngineHost.DataPath, "Resources", path + ext);
                    if (File.Exists(f)) return Cached("TextAsset:" + path, () => new TextAsset(File.ReadAllBytes(f)) { name = n });
                }
            // Any path asked for as a GameObject yields a cached empty placeholder, even when no
            // such asset exists, where Unity returns null.
            if (t.IsAssignableFrom(typeof(GameObject))) return Cached("GameObject:" + path, () => new GameObject(n, false) { m_Placeholder = true });
            if (t.IsAbstract || t == typeof(TextAsset) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            return Cached(t.FullName + ":" + path, () => { var o = (Object)Activator.CreateInstance(t, true); o.name = n; return o; });
        }
        static Object Cached(string key, Func<Object> make)
        {
            if (!s_Cache.TryGetValue(key, out var o) || !o) s_Cache[key] = o = make();
            return o;
        }
        /// <summary>
        /// Does nothing here; in Unity it unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string FilePath => Path.Combine(EngineHost.PersistentDataPath, "playerprefs.txt");
        internal static void Unload() { s_Values = null; }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) s_Values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return s_Values;
            }
        }
        static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;
        /// <summary>
        /// Each set writes the whole file at once, while Unity writes PlayerPrefs to disk on Save
        /// or on quit.
        /// </summary>
        static void Set(string key, string v) { Values[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { var v = Get(key); return v != null && v[0] == 'i' && int.TryParse(v.Substring(1), out int r) ? r : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { var v = Get(key); return v != null && v[0] == 'f' && float.TryParse(v.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float r) ? r : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { var v = Get(key); return v != null && v[0] == 's' ? v.Substring(1) : defaultValue; }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }
    }
}
