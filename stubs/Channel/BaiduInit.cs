// Stand-in for the Baidu channel SDK's Unity wrapper (the SDK is not available here).
public class BaiduInit
{
    public static BaiduInit instance = new BaiduInit();

    // The SDK shows its pause page here; nothing to show without it.
    public void Pause()
    {
    }
}
