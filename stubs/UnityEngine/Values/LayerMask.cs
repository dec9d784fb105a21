// Stand-in for UnityEngine's LayerMask (engine not available here).
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers plus the game's own: "Scene" (8, the ground) and "Enemy" (9).
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Scene", "Enemy"
        };

        int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            return System.Array.IndexOf(names, layerName);
        }
    }
}
