// Stand-in for the Unity engine (not available here). These members are the HOST's, not
// Unity's: what the program that plays the engine's part (the example, the tests) needs to drive
// the game: choose the data folder, start a fresh world, register scenes and prefabs, run frames,
// press a key, send the application's pause and focus messages, read the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The folder behind Application.persistentDataPath.</summary>
        public static string DataPath { get; private set; } = System.IO.Path.GetTempPath();

        /// <summary>Set by Application.Quit; the host stops its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every exception a message or coroutine threw (logged, as Unity does).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Every line the game logged since the world started.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Whether log lines are printed to the console.</summary>
        public static bool Print { get; set; } = true;

        public static int FrameCount { get { return World.s_FrameCount; } }

        internal static void Write(string line)
        {
            Log.Add(line);
            if (Print) Console.WriteLine(line);
        }

        /// <summary>Drops every object, scene, prefab and timer, and reads the player prefs of the
        /// given data folder: a fresh start of the application.</summary>
        public static void NewWorld(string dataPath)
        {
            World.Reset();
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.s_Builders.Clear();
            Resources.s_Builders.Clear();
            Resources.s_Loaded.Clear();
            Errors.Clear();
            Log.Clear();
            QuitRequested = false;
            DataPath = dataPath;
            System.IO.Directory.CreateDirectory(dataPath);
            PlayerPrefs.LoadFromDisk();
            GooglePlayGamesWrapper.Reset();
        }

        public static void RegisterScene(string name, Action build) { SceneManagement.SceneManager.s_Builders[name] = build; }

        /// <summary>A prefab or other asset that Resources.Load finds at the path; it is built once,
        /// on first load, as an asset (never awake, never found by tag).</summary>
        public static void RegisterAsset(string path, Func<Object> build)
        {
            Resources.s_Builders[path] = build;
            Resources.s_Loaded.Remove(path);
        }

        /// <summary>Builds objects as an asset (not in the scene), e.g. a prefab wired to a script.</summary>
        public static T BuildAsset<T>(Func<T> build) where T : Object
        {
            World.s_AssetMode++;
            try { return build(); }
            finally { World.s_AssetMode--; }
        }

        /// <summary>Builds objects the way a scene loads: their Awake and OnEnable wait until all of
        /// them exist.</summary>
        public static void Build(Action build) { World.Deferred(build); }

        /// <summary>Loads a scene now, as if a load had been asked for in the last frame.</summary>
        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            World.EndOfFrame();
        }

        public static string ActiveScene { get { return World.s_ActiveScene; } }

        /// <summary>Runs one frame of the given real seconds.</summary>
        public static void Frame(float deltaTime = 0.05f) { World.Frame(deltaTime); }

        public static void Frames(int count, float deltaTime = 0.05f)
        {
            for (int i = 0; i < count && !QuitRequested; i++) World.Frame(deltaTime);
        }

        /// <summary>Runs frames until the game time has moved on by the given seconds (or a frame
        /// limit is reached, e.g. while the game is paused).</summary>
        public static void RunFor(float gameSeconds, float deltaTime = 0.05f, int maxFrames = int.MaxValue)
        {
            float end = Time.time + gameSeconds;
            for (int i = 0; i < maxFrames && Time.time < end && !QuitRequested; i++) World.Frame(deltaTime);
        }

        /// <summary>The key counts as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void SendApplicationPause(bool paused) { World.Broadcast("OnApplicationPause", paused); }

        public static void SendApplicationFocus(bool focus) { World.Broadcast("OnApplicationFocus", focus); }
    }
}
