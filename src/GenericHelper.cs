using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Text documents and child lookups. The lookups search children only (not the object itself),
/// depth-first, active or not.
/// </summary>
public class GenericHelper
{
    /// <summary>
    /// One list per non-empty line of a CSV document, its cells trimmed.
    /// </summary>
    public static List<List<string>> ReadCSV(string path)
    {
        List<List<string>> rows = new List<List<string>>();
        foreach (string line in ReadLines(path))
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            List<string> row = new List<string>();
            foreach (string cell in line.Split(','))
            {
                row.Add(cell.Trim());
            }
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// One list per line of a text document (empty lines give empty lists), split on commas and
    /// spaces.
    /// </summary>
    public static List<List<string>> ReadText(string path)
    {
        List<List<string>> rows = new List<List<string>>();
        foreach (string line in ReadLines(path))
        {
            rows.Add(new List<string>(line.Split(new char[] { ',', ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries)));
        }
        return rows;
    }

    private static List<string> ReadLines(string path)
    {
        List<string> lines = new List<string>();
        StringReader reader = new StringReader(Resources.Load<TextAsset>(path).text);
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            lines.Add(line);
        }
        return lines;
    }

    /// <summary>
    /// The first child named name; with recursive false, only direct children.
    /// </summary>
    public static GameObject FindChildByName(GameObject go, string name, bool recursive = true)
    {
        Transform child = Find(go.transform, name, false, recursive);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// The first child whose name contains part.
    /// </summary>
    public static GameObject FindChildByPartName(GameObject go, string part, bool recursive = true)
    {
        Transform child = Find(go.transform, part, true, recursive);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// Every child whose name contains part, in depth-first order.
    /// </summary>
    public static Transform[] FindChildrenByPartName(Transform parent, string part, bool recursive)
    {
        List<Transform> found = new List<Transform>();
        FindAll(parent, part, recursive, found);
        return found.ToArray();
    }

    public static T FindChildWidgetByName<T>(GameObject go, string name, bool recursive = true) where T : Component
    {
        GameObject child = FindChildByName(go, name, recursive);
        return child == null ? null : child.GetComponent<T>();
    }

    /// <summary>
    /// The object's component of type T, added when it has none.
    /// </summary>
    public static T GetComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// On a 4:3 screen (iPad) shrinks the object to fit the narrower width; elsewhere does
    /// nothing.
    /// </summary>
    public static void IpadScale(GameObject go, bool onlyWidth)
    {
        if (Screen.height == 0 || Mathf.Abs((float)Screen.width / Screen.height - 4f / 3f) > 0.01f)
        {
            return;
        }
        Vector3 scale = go.transform.localScale;
        go.transform.localScale = new Vector3(scale.x * 0.75f, onlyWidth ? scale.y : scale.y * 0.75f, scale.z);
    }

    private static Transform Find(Transform parent, string name, bool part, bool recursive)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (part ? child.name.Contains(name) : child.name == name)
            {
                return child;
            }
            if (recursive)
            {
                Transform found = Find(child, name, part, true);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    private static void FindAll(Transform parent, string part, bool recursive, List<Transform> found)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name.Contains(part))
            {
                found.Add(child);
            }
            if (recursive)
            {
                FindAll(child, part, true, found);
            }
        }
    }
}
