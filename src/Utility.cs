using System.Collections.Generic;
using UnityEngine;

public class Utility
{
    private static readonly string[] iconNames = { "girl1", "girl2", "girl3", "girl4", "girl5" };

    /// <summary>
    /// A nickname from the nicknames CSV: the first column of a random row and the second column
    /// of another random row.
    /// </summary>
    public static string GetRandomName(List<List<string>> names)
    {
        List<string> first = names[Random.Range(0, names.Count)];
        List<string> second = names[Random.Range(0, names.Count)];
        return first[0] + second[1];
    }

    public static string GetRandomIconName()
    {
        return iconNames[Random.Range(0, iconNames.Length)];
    }
}
