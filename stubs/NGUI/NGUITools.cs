// Stand-in for NGUI's NGUITools (the UI plug-in): AddChild, a copy of a prefab placed under a parent.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Copies the prefab under the parent, keeping the prefab's local position, rotation and scale; returns the copy.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        Transform p = prefab.transform;
        Vector3 position = p.localPosition;
        Quaternion rotation = p.localRotation;
        Vector3 scale = p.localScale;
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = position;
        t.localRotation = rotation;
        t.localScale = scale;
        return go;
    }
}
