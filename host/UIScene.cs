using UnityEngine;

public static partial class SceneBuilders
{
    /// <summary>The title and main UI, with the managers kept across scenes.</summary>
    static void BuildUI()
    {
        SceneKit.Finish();
    }
}
