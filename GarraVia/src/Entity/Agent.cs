namespace GarraVia.Entity
{
    /// <summary>
    /// Where a keyword is crawled from: this machine (LOCAL) or one of the remote agents. The
    /// upper-case names are the same members under the other spelling in use.
    /// </summary>
    public enum Agent
    {
        LOCAL = 0,
        BeiJing = 1,
        GuangZhou = 2,
        ShangHai = 3,
        Other = 4,
        BEIJING = BeiJing,
        SHANGHAI = ShangHai,
        OTHERS = Other
    }
}
