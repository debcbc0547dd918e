// Stand-in for the Unity engine (not available here): time, input, logging, the application,
// player prefs, resources, scenes, attributes and the WWW request to the game's time server.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_TimeScale = 1f, s_Realtime, s_UnscaledDeltaTime;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float realtimeSinceStartup { get { return s_Realtime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        internal static void Advance(float realDelta)
        {
            s_Realtime += realDelta;
            s_UnscaledDeltaTime = realDelta;
            s_DeltaTime = realDelta * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        internal static void Reset() { s_Time = 0; s_DeltaTime = 0; s_TimeScale = 1f; s_Realtime = 0; }
    }

    public enum KeyCode { Escape, A, T }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Next = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        internal static void Press(KeyCode key) { s_Next.Add(key); }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Next);
            s_Next.Clear();
        }

        internal static void EndFrame() { s_Down.Clear(); }

        internal static void Reset() { s_Down.Clear(); s_Next.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Host.Write("Error: " + message); }

        public static void LogException(Exception exception)
        {
            Host.Errors.Add(exception);
            Host.Write("Exception: " + exception);
        }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static string persistentDataPath { get { return Host.DataPath; } }
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the machine; Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Only sets a flag for the host to read; Unity shuts the player down.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    /// <summary>Kept in a file in the data folder, so a later run sees the keys of an earlier one.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> s_Ints = new Dictionary<string, int>();

        static string FilePath { get { return Path.Combine(Host.DataPath, "playerprefs"); } }

        internal static void LoadFromDisk()
        {
            s_Ints = new Dictionary<string, int>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.LastIndexOf('\t');
                int value;
                if (tab > 0 && int.TryParse(line.Substring(tab + 1), out value)) s_Ints[line.Substring(0, tab)] = value;
            }
        }

        public static bool HasKey(string key) { return s_Ints.ContainsKey(key); }

        public static int GetInt(string key) { int v; return s_Ints.TryGetValue(key, out v) ? v : 0; }

        public static void SetInt(string key, int value)
        {
            s_Ints[key] = value;
            Directory.CreateDirectory(Host.DataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in s_Ints) lines.Add(pair.Key + "\t" + pair.Value);
            // Writes the whole file on every SetInt in this stub; Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Func<Object>> s_Builders = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>What the host registered at the path (built once, as an asset); else a blank
        /// placeholder of the asked type, standing for art that is missing here.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!s_Loaded.TryGetValue(path, out asset))
            {
                Func<Object> build;
                if (s_Builders.TryGetValue(path, out build))
                {
                    World.s_AssetMode++;
                    try { asset = build(); }
                    finally { World.s_AssetMode--; }
                    s_Loaded[path] = asset;
                }
            }
            if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return ((GameObject)asset).GetComponent(systemTypeInstance);
            if (asset != null) return null;
            return Placeholder(path, systemTypeInstance);
        }

        static Object Placeholder(string path, Type type)
        {
            string key = "placeholder:" + type.FullName + ":" + path;
            Object placeholder;
            if (s_Loaded.TryGetValue(key, out placeholder)) return placeholder;
            World.s_AssetMode++;
            try
            {
                if (type == typeof(Object) || type == typeof(GameObject)) placeholder = new GameObject(path);
                else if (typeof(Component).IsAssignableFrom(type)) placeholder = new GameObject(path).AddComponent(type);
                else placeholder = (Object)Activator.CreateInstance(type, true);
            }
            finally { World.s_AssetMode--; }
            placeholder.name = path;
            s_Loaded[key] = placeholder;
            return placeholder;
        }

        /// <summary>
        /// Does nothing and returns nothing here; Unity frees assets no longer referenced and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped; Unity keeps it in the attribute's header field for the inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Required;
        public RequireComponent(Type requiredComponent) { m_Required = requiredComponent; }
    }

    /// <summary>A web request. The game's time server is a game server that is not here: the
    /// stand-in answers it itself with the current Unix time in seconds; any other address
    /// answers an empty text.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_Text = string.Empty;

        public WWW(string url)
        {
            if (url.EndsWith("/servertime.php"))
                m_Text = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        }

        public string text { get { return m_Text; } }
        /// <summary>
        /// Finished as soon as it is built, so a coroutine yielding it goes on at once; Unity waits
        /// for the download to finish.
        /// </summary>
        public override bool keepWaiting { get { return false; } }

        /// <summary>Nothing is held here to release.</summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!s_Builders.ContainsKey(sceneName))
            {
                Debug.LogError("LoadScene: no scene called '" + sceneName + "' is registered");
                return;
            }
            World.s_PendingScene = sceneName;
        }

        public static Scene GetActiveScene() { return new Scene { m_Name = World.s_ActiveScene }; }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the new scene, then
        /// sends OnLevelWasLoaded.</summary>
        internal static void Load(string sceneName)
        {
            foreach (GameObject go in World.s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) World.DestroyNow(go);
            World.Compact();
            World.s_ActiveScene = sceneName;
            World.Deferred(s_Builders[sceneName]);
            // Passes 0 as the level for every scene, where Unity passes the scene's build index.
            World.Broadcast("OnLevelWasLoaded", 0);
        }
    }
}
