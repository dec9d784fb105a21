// Stand-in for UnityEngine.UI's Image (engine not available here; it keeps its values and draws nothing).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        private float _fillAmount = 1f;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }

        // No pixel sizes here, so the rect keeps the size it has.
        public void SetNativeSize()
        {
        }
    }
}
