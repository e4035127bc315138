/*
 * Report type names as string constants; UnionReport's value differs from its member name, so
 * match values, not names.
 */
namespace NorraTor.Entity
{
    public struct ReportType
    {
        public const string CostReport = "costReport";
        public const string ADReport = "adReport";
        public const string BaiduSearchReport = "baiduSearchReport";
        public const string TransDetailReport = "transDetailReport";
        public const string UnionReport = "nmsReport";
    }
}
