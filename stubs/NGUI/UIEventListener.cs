// Stand-in for NGUI's UIEventListener (the UI plug-in): forwards the OnClick message of its object to a delegate.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    [System.NonSerialized]
    public VoidDelegate onClick;

    /// <summary>The listener on that object, added if it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}
