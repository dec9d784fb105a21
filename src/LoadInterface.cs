using UnityEngine;

/// <summary>
/// Loading screen (UIManager.LoadingUI), missing from the sources. Callers set the statics, load
/// Names and show this screen; once the scene is in, it hides and hands over to what the flags ask:
/// isExit back to the main menu, isFirst the tutorial (whose guide shows the HUD itself), else the
/// battle HUD.
/// </summary>
public class LoadInterface : MonoBehaviour
{
    public static string Names;
    public static bool isExit;
    public static bool isFirst;
    public static bool isEilet;

    void OnLevelWasLoaded(int level)
    {
        gameObject.SetActive(false);
        if (isExit)
        {
            isExit = false;
            UIManager.Self.mainUI.SetActive(true);
        }
        else if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            UIManager.Self.Fightui.SetActive(true);
        }
    }
}
