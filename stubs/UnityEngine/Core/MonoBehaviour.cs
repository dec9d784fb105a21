// Stand-in for UnityEngine's MonoBehaviour (engine not available here): coroutines, Invoke, print.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Life-cycle state kept by the Engine.
        internal bool awoken;
        internal bool live;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            IEnumerator routine = Engine.CallForRoutine(this, methodName, value);
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(this, c => c.top == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(this, c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        public bool IsInvoking()
        {
            return Engine.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
