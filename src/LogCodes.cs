// Stand-in for the game's PageType, ConsumType and ConsumPath log codes, missing from the sources.
/// <summary>
/// PageLog.type of a jump from a small panel to a page (as LvUpInterface logs its one-key max).
/// </summary>
public enum PageType
{
    小页面跳转大页面 = 2,
}

/// <summary>
/// ConsumeLog.uiPos codes, as PopWindow logs the same goods.
/// </summary>
public enum ConsumType
{
    All满级 = 33,
    All买 = 41,
}

/// <summary>
/// PopWindow pay points of the same goods.
/// </summary>
public enum ConsumPath
{
    武器满级 = 24,
    武器礼包 = 35,
}
