// Stand-in for the game's LoadInterface, missing from the sources (issue 4).
/// <summary>
/// What the next scene load is: the scene name and how it was reached.
/// </summary>
public class LoadInterface
{
    public static string Names;
    public static bool isExit;
    public static bool isFirst;
    public static bool isEilet;
}
