// Stand-in for UnityEngine's SendMessageOptions and Space (engine not available here).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum Space
    {
        World,
        Self
    }
}
