using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
        FreshStatics();
        Program.Boot(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"), saved);
    }

    /// <summary>The game's statics as a new process has them: blank, then their initial values.</summary>
    static void FreshStatics()
    {
        foreach (Type t in typeof(Loading).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition)
            {
                continue;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            if (t.TypeInitializer != null)
            {
                // A type initializer runs once a process; a call in IL runs its field initializers again.
                DynamicMethod again = new DynamicMethod("again", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = again.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                again.Invoke(null, null);
            }
        }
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
