// Stand-in for NGUI's UIGrid (the UI plug-in): lays its active children out in a row or a column.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>Set to lay the children out at the next Update.</summary>
    public bool repositionNow;

    /// <summary>Places the active children, in child order, one cell apart: rightwards, or downwards when vertical.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(i * cellWidth, 0f, z)
                : new Vector3(0f, -i * cellHeight, z);
            i++;
        }
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}
