using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh PlayerPrefs file, and runs its frames.</summary>
public static class Play
{
    /// <summary>Boots the first scene; saved sets what earlier runs left in PlayerPrefs.</summary>
    public static void Start(Action saved = null)
    {
        DG.Tweening.DOTween.KillAll();
        com.aldenia.PaymentSdkV2.PaymentJoy.NextAnswer = null;
        com.aldenia.PaymentSdkV2.PaymentJoy.PayInfo = "1";
        // A new process: what the remote config and the back key left in statics starts blank.
        AldeniaManager.characterbananer = AldeniaManager.weaponbananer = AldeniaManager.levelbananer = false;
        AldeniaManager.failbananer = AldeniaManager.soundbananer = MainUI.isSpecialGiftBox = false;
        DoubleGiftBoxDataManager.doubleGiftBoxList.Clear();
        UIManager.action.Clear();
        Program.Boot(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"), saved);
    }

    /// <summary>A returning player: tutorial done, so start goes to the main UI.</summary>
    public static void StartReturning(Action saved = null)
    {
        Start(() =>
        {
            PlayerPrefs.SetInt("isFirst", 1);
            saved?.Invoke();
        });
    }

    public static void Run(float seconds)
    {
        Engine.Run(seconds, Program.Step);
    }

    public static T Find<T>() where T : Component
    {
        foreach (T c in UIManager.Self.GetComponentsInChildren<T>(true))
        {
            return c;
        }
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>No game script threw since the start.</summary>
    public static void NoErrors()
    {
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }
}
