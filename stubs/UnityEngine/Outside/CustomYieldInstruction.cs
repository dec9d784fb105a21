// Stand-in for UnityEngine's CustomYieldInstruction (a yielded IEnumerator: the coroutine runner steps it as a nested coroutine while keepWaiting).
using System.Collections;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }
}
