// Stand-in for NGUI's UICamera (the UI plug-in): the touch being handled, whose click notification a drag can cancel.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    /// <summary>A mouse or finger touch: whether its release still counts as a click.</summary>
    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    /// <summary>The touch of the event being delivered (one shared touch here, never null).</summary>
    public static MouseOrTouch currentTouch = new MouseOrTouch();
}
