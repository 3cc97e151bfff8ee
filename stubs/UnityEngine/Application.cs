// Stand-in for UnityEngine's Application and Debug (the Unity engine can't be had here).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // GAME_DATA_PATH if set, else a folder beside the program.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Fixed here, whereas Unity returns the version set in the project's player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate = -1;
        public static bool isPlaying { get { return true; } }

        public static void Quit() { Engine.QuitFromGame(); }

        /// <summary>
        /// Only prints the address; Unity opens it in the default browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }
}
