// Stand-in for the Unity engine: Application (platform, data folders, log callback, Quit, OpenURL,
// LoadLevel). dataPath and streamingAssetsPath are the repository's assets/ folder.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback s_LogCallback;
        private static string s_DataPath;
        private static string s_PersistentDataPath;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsEditor; }
        }

        /// <summary>
        /// The assets/ folder: PRIDELOR_ASSETS if set, else the first folder named assets found
        /// walking up from the current directory, then from the program's own directory.
        /// </summary>
        public static string dataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("PRIDELOR_ASSETS");
                    s_DataPath = !string.IsNullOrEmpty(env) ? Path.GetFullPath(env)
                        : FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory)
                        ?? Path.Combine(Directory.GetCurrentDirectory(), "assets");
                    s_DataPath = s_DataPath.Replace('\\', '/');
                }
                return s_DataPath;
            }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath; }
        }

        /// <summary>A writable folder under the user's local application data, made on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                    if (string.IsNullOrEmpty(root))
                    {
                        root = Path.GetTempPath();
                    }
                    s_PersistentDataPath = Path.Combine(root, "PrideLor").Replace('\\', '/');
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        private static string FindAssets(string start)
        {
            for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "assets");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_LogCallback = handler;
        }

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            LogCallback callback = s_LogCallback;
            if (callback != null)
            {
                callback(condition, stackTrace, type);
            }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
        }

        /// <summary>The level loads at the end of the frame (Engine.LevelMaker makes its objects).</summary>
        public static void LoadLevel(string name)
        {
            Engine.RequestLevel(name);
        }
    }
}
