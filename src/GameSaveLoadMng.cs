using System.IO;
using UnityEngine;

/// <summary>
/// Saves and loads JSON text files under Application.persistentDataPath.
/// </summary>
public class GameSaveLoadMng
{
    public static void saveStringToFile(string text, string name)
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, name), text);
    }

    /// <summary>
    /// The object saved under that name, or null when there is no such file.
    /// </summary>
    public static T loadStringFromFile<T>(string name, bool logMissing) where T : class
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        if (!File.Exists(path))
        {
            if (logMissing)
            {
                Debug.LogWarning("no save file: " + path);
            }
            return null;
        }
        return LitJson.JsonMapper.ToObject<T>(File.ReadAllText(path));
    }
}
