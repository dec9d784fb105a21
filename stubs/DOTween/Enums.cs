// Stand-in for DOTween's enums Ease, LoopType, RotateMode, PathType and PathMode (DOTween not available here).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InCubic,
        OutCubic,
        OutQuart
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Full3D
    }
}
