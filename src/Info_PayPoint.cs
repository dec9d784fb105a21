/// <summary>
/// Plain data record holding two names that start empty, an amount and a count.
/// </summary>
class Info_PayPoint
{
    public string name = string.Empty;
    public string EName = string.Empty;
    public float money;
    public int num;
}
