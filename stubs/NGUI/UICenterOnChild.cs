// Stand-in for NGUI's UICenterOnChild and UICenterOnClick (the UI plug-in): centring one child of a scrolled grid.
using UnityEngine;

/// <summary>On the grid: CenterOn(child) makes that child the centred one at the next Update, then calls onCenter.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    [System.NonSerialized]
    public OnCenterCallback onCenter;

    /// <summary>The child centred last.</summary>
    public GameObject centeredObject;

    Transform mTarget;

    public void CenterOn(Transform target)
    {
        mTarget = target;
    }

    void Update()
    {
        if (mTarget == null) return;
        centeredObject = mTarget.gameObject;
        mTarget = null;
        if (onCenter != null) onCenter(centeredObject);
    }
}

/// <summary>On a child of the grid: a click centres it through the UICenterOnChild above it.</summary>
public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            UICenterOnChild center = t.GetComponent<UICenterOnChild>();
            if (center != null)
            {
                center.CenterOn(transform);
                return;
            }
        }
    }
}
