// Stand-in for UnityEngine's YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame and WaitForFixedUpdate.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator top;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        // What the routine waits for: see Engine.Advance.
        internal int wait;
        internal int frame;
        internal double until;
        internal Coroutine waitFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
