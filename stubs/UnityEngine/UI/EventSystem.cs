// Stand-in for UnityEngine.EventSystems' EventSystem (engine not available here; no pointer is ever over the UI).
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        private static readonly EventSystem standIn = new EventSystem();

        public static EventSystem current
        {
            get { return standIn; }
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
