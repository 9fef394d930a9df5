// Stand-in for the Unity engine's Gizmos (UnityEngine): editor drawing, recorded as lines.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        /// <summary>Every line drawn, with the colour set at the time.</summary>
        public static readonly List<(Vector3 from, Vector3 to, Color color)> Lines = new List<(Vector3, Vector3, Color)>();

        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { Lines.Add((from, to, color)); }
    }
}
