// Stand-in for the Unity engine's Time (UnityEngine): frame time, advanced by Engine.RunFrame and settable by the host.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; set; }
        public static float deltaTime { get; set; }
        public static float realtimeSinceStartup { get; set; }
        public static int frameCount { get; set; }
    }
}
