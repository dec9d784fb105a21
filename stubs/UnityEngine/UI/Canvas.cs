// Stand-in for UnityEngine's Canvas and CanvasGroup and UnityEngine.UI's GraphicRaycaster (engine not available here).
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour
    {
    }
}
