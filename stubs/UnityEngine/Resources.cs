// Stand-in for the Unity engine's Resources and TextAsset (UnityEngine): prefabs the host registered, text files from the output's Resources folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The prefab registered with Engine.AddPrefab for that path, else a TextAsset from
        /// Resources/&lt;path&gt; with any extension, else null.</summary>
        public static Object Load(string path)
        {
            GameObject prefab = Engine.Prefab(path);
            if (prefab is not null) return prefab;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, file + "*"))
                if (Path.GetFileNameWithoutExtension(f) == file) return new TextAsset(File.ReadAllText(f)) { name = file };
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }
}
