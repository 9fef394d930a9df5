// Stand-in for the Unity engine's Input, Touch and TouchPhase (UnityEngine): touches, set by the host.
namespace UnityEngine
{
    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
