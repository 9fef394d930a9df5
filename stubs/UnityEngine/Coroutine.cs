// Stand-in for the Unity engine's Coroutine and WaitForSeconds (UnityEngine): a running coroutine and a timed wait.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float until;
        internal Coroutine waitFor;
        internal int frame;
        internal bool done;
    }

    /// <summary>Resumes the coroutine once Time.time has advanced by the given seconds.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
