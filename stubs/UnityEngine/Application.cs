// Stand-in for the Unity engine's Application (UnityEngine): level loading, save folder, version and URLs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Every URL passed to OpenURL.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static string version { get; set; } = "1.0";
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>The folder in GAME_DATA_DIR, else ./save; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>Loads the scene registered with Engine.AddScene at the start of the next Engine.RunFrame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }
}
