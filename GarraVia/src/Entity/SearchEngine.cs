namespace GarraVia.Entity
{
    /// <summary>
    /// Search engine of a crawl request. The values are the service's seId (1 Baidu, 2 Google,
    /// 3 SoGou); the upper-case names are the same members under the other spelling in use.
    /// </summary>
    public enum SearchEngine
    {
        Baidu = 1,
        Google = 2,
        SoGou = 3,
        BAIDU = Baidu,
        GOOGLE = Google,
        SOUGOU = SoGou
    }
}
