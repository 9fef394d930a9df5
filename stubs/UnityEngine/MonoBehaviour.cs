// Stand-in for the Unity engine's MonoBehaviour (UnityEngine): scripts with lifecycle messages and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        /// <summary>Runs at once to the first yield; Engine.RunFrame resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

    }
}
