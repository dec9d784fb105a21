using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the part of Unity's player. Sets the PlayerPrefs file, registers one builder per
/// scene, loads the first scene and runs the frame loop for the seconds given (default 10).
/// </summary>
public static class Program
{
    public const float Step = 0.02f;

    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0]) : 10f;
        Boot(Path.Combine(Environment.CurrentDirectory, "playerprefs.txt"));
        Engine.Run(seconds, Step);
        Console.WriteLine("Ran " + seconds + " s, frame " + Time.frameCount);
        return 0;
    }

    /// <summary>Sets up the engine stand-in and loads the first scene, as Unity's player does on launch;
    /// saved, when given, sets what a player's earlier runs left in PlayerPrefs.</summary>
    public static void Boot(string prefsPath, Action saved = null)
    {
        Engine.Reset();
        Engine.PlayerPrefsPath = prefsPath;
        saved?.Invoke();
        SceneBuilders.Register();
        Application.LoadLevel(SceneBuilders.First);
        // The scene loads at the end of the first frame; its scripts start in the second.
        Engine.Step(Step);
        Engine.Step(Step);
    }
}
