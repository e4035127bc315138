/*
 * Maps the numeric codes used for Baidu report requests to their Chinese display names, and holds
 * a small table relating each report type to its detail level, metric list and target table name.
 * Two dictionaries cover time units and report granularity, and the lookup helpers read them
 * through their properties. The dictionaries and the table are each built on first read and cached
 * in static fields. Every later call returns that same instance.
 */
using System.Collections.Generic;
using System.Data;

namespace NorraTor.APISetting.APIRptSettings
{
    public class BaiduRpt
    {
        #region 单位
        /// <summary>
        /// key为unitOfTime的值,value为unitOfTime的中文
        /// </summary>
        static Dictionary<int, string> unitOfTime = null;
        /// <summary>
        ///  key为unitOfTime的值,value为unitOfTime的中文
        /// </summary>
        public static Dictionary<int, string> UnitOfTime
        {
            get 
            {
                // Filled only on the first read. Callers get the shared cached dictionary, so any
                // change they make is seen by every later caller.
                if (unitOfTime == null)
                {
                    unitOfTime = new Dictionary<int, string>();
                    // Keys are not sequential: 5 daily, 4 weekly, 3 monthly, 1 yearly, 8 summary.
                    // A code such as 2 has no entry.
                    unitOfTime.Add(5, "日报");
                    unitOfTime.Add(4, "周报");
                    unitOfTime.Add(3, "月报");
                    unitOfTime.Add(1, "年报");
                    unitOfTime.Add(8, "汇总");
                }
                return unitOfTime; 
            }
        }
        /// <summary>
        /// key为ReportGrain的值,value为ReportGrain的中文
        /// </summary>
        static Dictionary<int, string> reportGrain = null;
        /// <summary>
        /// key为ReportGrain的值，value为ReportGrain的中文
        /// </summary>
        public static Dictionary<int, string> ReportGrain
        {
            get
            {
                if (reportGrain == null)
                {
                    // Add throws on a repeated key, so each code here must stay unique. Names may
                    // repeat: 12 and 18 both map to the creative label.
                    reportGrain = new Dictionary<int, string>();
                    reportGrain.Add(2, "账户");
                    reportGrain.Add(10, "计划");
                    reportGrain.Add(11, "单元");
                    reportGrain.Add(14, "关键词");
                    reportGrain.Add(12, "创意");
                    reportGrain.Add(99, "广告位");
                    reportGrain.Add(999, "创意+关键词+搜索词");
                    reportGrain.Add(7, "创意+搜索词");
                    reportGrain.Add(15, "账户+网站");
                    reportGrain.Add(16, "计划+网站");
                    reportGrain.Add(17, "单元+网站");
                    reportGrain.Add(18, "创意");
                    reportGrain.Add(19, "创意+网站");
                }
                return reportGrain; 
            }
        }

        /// <summary>
        ///  获取导入取数目标
        /// </summary>
        /// <param name="grain">目标值</param>
        /// <returns></returns>
        public static string GetReportGrainName(int grain)
        {
            // TryGetValue overwrites target with null when the key is missing, so an unknown grain
            // such as 3 returns null rather than the empty string.
            string target = string.Empty;
            ReportGrain.TryGetValue(grain, out target);
            return target;
        }

        /// <summary>
        /// 获取时间单位
        /// </summary>
        /// <param name="unitOfTime"></param>
        /// <returns></returns>
        public static string GetUnitOfTimeName(int unitOfTime)
        {
            string tOfTime = string.Empty;
            // As with grains, an unknown unit such as 2 leaves tOfTime null, and that null is
            // returned.
            UnitOfTime.TryGetValue(unitOfTime, out tOfTime);
            return tOfTime;
        }
        #endregion

        #region 获取报告设置
        private static DataTable dtBaiduReportTypeSettings = null;

        /// <summary>
        /// 百度报告类型设置<br/>
        /// 主要对应AG对百度的报告类型关系
        /// </summary>
        public static DataTable BaiduReportTypeSettings
        {
            get 
            {
                // Built once on first access; the same DataTable instance is returned afterwards.
                if (dtBaiduReportTypeSettings == null)
                    initDTBaiduReportSettings();
                return dtBaiduReportTypeSettings; 
            }
        }

        /// <summary>
        /// 初始化百度报告类型关系
        /// </summary>
        private static void initDTBaiduReportSettings()
        {
            // The columns are added without a type, so each stores strings. The row arrays below
            // must follow this column order.
            dtBaiduReportTypeSettings = new DataTable();
            dtBaiduReportTypeSettings.Columns.Add("reportType");   //报告类型
            dtBaiduReportTypeSettings.Columns.Add("reportTypeName");//报告类型名称
            dtBaiduReportTypeSettings.Columns.Add("levelofDetails");//明细级别
            dtBaiduReportTypeSettings.Columns.Add("performanceData");//效果数据
            dtBaiduReportTypeSettings.Columns.Add("reportStatus");//对应的AG表
            // Each reportType equals a ReportGrain key with the same name. performanceData is one
            // comma-separated metric string, and only the keyword and creative rows add position.
            dtBaiduReportTypeSettings.Rows.Add(new object[]{"2","账户","2","cost,cpc,click,impression,ctr,cpm","Account"});
            dtBaiduReportTypeSettings.Rows.Add(new object[]{"10","计划","3","cost,cpc,click,impression,ctr,cpm","Plan"});
            dtBaiduReportTypeSettings.Rows.Add(new object[]{"11","单元","5","cost,cpc,click,impression,ctr,cpm","Unit"});
            dtBaiduReportTypeSettings.Rows.Add(new object[] { "14", "关键词", "11", "cost,cpc,click,impression,ctr,cpm,position", "Keyword" });
            dtBaiduReportTypeSettings.Rows.Add(new object[] { "12", "创意", "7", "cost,cpc,click,impression,ctr,cpm,position", "Creative" });
        }
        #endregion
    }
}
