using System;
using UnityEngine;

/// <summary>
/// One builder per scene name, doing what the scene files do: the objects with the game's own
/// components, named where the code finds them by name, linked where it reaches them by field.
/// </summary>
public static partial class SceneBuilders
{
    public const string First = "UIScene";

    public static void Register()
    {
        Engine.RegisterScene(First, BuildUI);
        Engine.RegisterScene("kong", () => { });
        RegisterBattles();
        RegisterTutorial();
    }

    /// <summary>The battle scenes ("1-1" ... "4-10", "BossN", "endlessN", "shiwan"): BattleScene.cs.</summary>
    static partial void RegisterBattles();

    /// <summary>"GuiderScene": TutorialScene.cs.</summary>
    static partial void RegisterTutorial();
}
