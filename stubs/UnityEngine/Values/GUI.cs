// Stand-in for UnityEngine's immediate-mode GUI, GUIStyle and GUIStyleState (engine not available here); draws nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = new Color(1f, 1f, 1f, 1f);

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = new Color(0f, 0f, 0f, 1f);
    }
}
