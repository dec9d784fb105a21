using UnityEngine;

/// <summary>
/// Loading screen (UIManager.LoadingUI), missing from the sources. Callers set the statics, load
/// Names and show this screen; once the scene is in and its objects have started, it hides and hands
/// over to what the flags ask: isExit back to the main menu, else the battle HUD (the tutorial's too).
/// </summary>
public class LoadInterface : MonoBehaviour
{
    public static string Names;
    public static bool isExit;
    public static bool isFirst;
    public static bool isEilet;
    bool loaded;

    void OnLevelWasLoaded(int level)
    {
        loaded = true;
    }

    void Update()
    {
        if (!loaded)
        {
            return;
        }
        loaded = false;
        gameObject.SetActive(false);
        if (isExit)
        {
            isExit = false;
            UIManager.Self.mainUI.SetActive(true);
        }
        else
        {
            UIManager.Self.Fightui.SetActive(true);
        }
    }
}
