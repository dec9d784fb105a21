// Stand-in for the game's SoundPauce, missing from the sources.
/// <summary>
/// Set while a screen has the sound paused.
/// </summary>
public class SoundPauce
{
    public static bool pause;
}
