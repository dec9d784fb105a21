// Stand-in for the game's SettingInterface, missing from the sources.
using UnityEngine;

/// <summary>
/// The settings screen on UIManager.SettingFace. isGaming tells whether it was opened from a battle
/// (the pause button) or from the menus; shouchong is its first-charge button.
/// </summary>
public class SettingInterface : MonoBehaviour
{
    public static SettingInterface self;
    public static bool isGaming;
    public GameObject shouchong;

    void Awake()
    {
        self = this;
    }

    /// <summary>The close button: in a battle the paused game goes on.</summary>
    public void Close()
    {
        gameObject.SetActive(false);
        if (isGaming)
        {
            Data.GameRun = true;
        }
    }
}
