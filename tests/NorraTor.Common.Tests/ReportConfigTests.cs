using System.Linq;
using NorraTor.Common.Config;
using NorraTor.Entity;
using Xunit;

namespace NorraTor.Common.Tests
{
    public class ReportConfigTests
    {
        [Fact]
        public void LoadsTheAGReportColumnSets()
        {
            ReportSettingsCollection all = new ReportConfig().AllReportSettings;
            Assert.Equal(20, all.Count);
            Assert.Null(all["客户系统", "5", "关键词"]);

            ReportSettings keyword = all["AG", "3", "Keyword"];
            Assert.Equal(new[] { "账户", "时间段", "计划", "单元", "关键词", "匹配方式", "状态", "展现", "点击", "消费", "点击率", "平均点击价格", "平均排名" },
                keyword.Columns.Select(c => c.ColumnName).ToArray());
            Assert.Equal("点击", keyword.Columns[keyword.ClickCol].ColumnName);
            Assert.Equal("展现", keyword.Columns[keyword.ImpressCol].ColumnName);
            Assert.Equal("平均排名", keyword.Columns[keyword.AVGRankCol].ColumnName);
            Assert.Equal("float", keyword.Columns[10].ColumnType);
            Assert.Equal(10, keyword.Columns[10].ColumnIndex);
            // The custom and event column templates are kept apart from the column list.
            Assert.True(keyword.CustomColumn.IsCustomCol && keyword.CustomColumn.Hidden);
            Assert.True(keyword.EidColumn.IsEidCol);
        }
    }
}
