// Stand-in for UnityEngine.UI's Graphic and MaskableGraphic (engine not available here; nothing is drawn).
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
