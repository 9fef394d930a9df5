// Stand-in for NGUI's UIScrollView (the UI plug-in): only the drag-start notification the game binds.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    [System.NonSerialized]
    public OnDragNotification onDragStarted;
}
