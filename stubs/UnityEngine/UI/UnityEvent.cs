// Stand-in for UnityEngine.Events' UnityEvent and UnityAction (engine not available here).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        internal object owner;

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // There is no inspector here: the listeners a scene builder adds stand for the ones set in the scene.
        public int GetPersistentEventCount()
        {
            return listeners.Count;
        }

        internal void CopyListeners(UnityEvent from)
        {
            listeners.AddRange(from.listeners);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}
