// Stand-in for the game's SpecialGiftBoxData and GiftBoxType, missing from the sources.
/// <summary>
/// One special gift-box entry from the remote config, "giftId_faceId_times_probability": which gift
/// (GiftBoxType), on which screen (faceId), how many times and with what percent chance it pops up.
/// </summary>
public class SpecialGiftBoxData
{
    public int giftId;
    public int faceId;
    public int times;
    public int probability;
}

/// <summary>
/// giftId values of the special gift boxes.
/// </summary>
public enum GiftBoxType
{
    FirstGift = 1,
    CamparitGitf = 2,
    VipGift = 3,
}
