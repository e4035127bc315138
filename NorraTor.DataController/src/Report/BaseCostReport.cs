namespace NorraTor.DataController.Report
{
    /// <summary>
    /// Cost reports (types 2 and 3) are built on the server as one job per account, like the
    /// Union reports: the zipped CSV of each job is downloaded, merged and loaded through
    /// AGReportDataController.
    /// </summary>
    public class BaseCostReport : BaseUnionReport
    {
    }
}
