using NorraTor.APISetting.APIRptSettings;
using Xunit;

namespace NorraTor.APISetting.Tests
{
    public class BaiduRptTests
    {
        [Fact]
        public void ReportCodesMapToNamesAndUnknownCodesToNull()
        {
            Assert.Equal("关键词", BaiduRpt.GetReportGrainName(14));
            Assert.Equal("创意", BaiduRpt.GetReportGrainName(18));
            Assert.Null(BaiduRpt.GetReportGrainName(3));
            Assert.Equal("日报", BaiduRpt.GetUnitOfTimeName(5));
            Assert.Null(BaiduRpt.GetUnitOfTimeName(2));
        }

        [Fact]
        public void ReportTypesMapToTheirAGTables()
        {
            var rows = BaiduRpt.BaiduReportTypeSettings.Select("reportType = '14'");
            Assert.Single(rows);
            Assert.Equal("Keyword", rows[0]["reportStatus"]);
            Assert.Equal("11", rows[0]["levelofDetails"]);
            Assert.Equal(5, BaiduRpt.BaiduReportTypeSettings.Rows.Count);
        }
    }
}
