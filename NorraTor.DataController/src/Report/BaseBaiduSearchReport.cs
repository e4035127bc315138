namespace NorraTor.DataController.Report
{
    /// <summary>
    /// The Baidu search report (type 5) is requested as a server job per account and its merged
    /// CSV loaded like the Union reports.
    /// </summary>
    public class BaseBaiduSearchReport : BaseUnionReport
    {
    }
}
