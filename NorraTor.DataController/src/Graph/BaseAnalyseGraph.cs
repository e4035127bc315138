/*
 * Fills a caller-supplied DataTable with per-grain cost and revenue rows and returns, through
 * grainIDs, a map from each row's ID to its row index. GetCostAndRev picks the source. Monthly
 * keyword requests go through getKeywordSumReport, which reads summed rows from BaseREVReport by
 * account name; every other request reads AGReportData from DataReader. Both paths write the same
 * columns, clamp non-positive metrics to 0, set CTR and ROI only when both inputs are positive,
 * and add the user's custom revenue columns from UserInfoHelper. The keyword validity and analysis
 * methods pass straight through to DataReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.DDL;
using System.Data;
using NorraTor.RENTETIX;
using NorraTor.Common;
using NorraTor.Entity;

namespace NorraTor.DataController.Graph
{
    public class BaseAnalyseGraph
    {
        DataReader dataReader = new DataReader();

        /// <summary>
        /// 获得数据对比table
        /// </summary>
        /// <param name="dt">传入的datatable</param>
        /// <param name="key">时间计算类型</param>
        /// <param name="accids">帐户集合</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="timeLevel">时间粒度</param>
        /// <param name="grainIDs">返回参数：将数据主体和索引配对，便于其他地方快速获取</param>
        /// <returns>返回数据table</returns>
        public DataTable GetCostAndRev(DataTable dt, string key, int[] accids, DateTime startDate, DateTime endDate, customerReportService.TIME_LEVEL timeLevel, out Dictionary<string, int> grainIDs)
        {
            // key is compared lower-cased, so "Keyword" and "KEYWORD" both take the monthly
            // summary path; key must not be null.
            if (timeLevel == customerReportService.TIME_LEVEL.MONTH && key.ToLower() == "keyword")
            {
                getKeywordSumReport(dt, accids, startDate, endDate, out grainIDs);
            }
            else
            {
                List<AGReportData> list = dataReader.GetCostAndRev(key, accids, startDate, endDate, timeLevel);

                int se_id = -1;
                // grainIDs is assigned before the null check, so the out parameter is set even
                // when DataReader returns null and no rows are added.
                grainIDs = new Dictionary<string, int>();
                if (list != null)
                {
                    foreach (AGReportData report in list)
                    {
                        DataRow dr = dt.NewRow();
                        // dt must already define every column written below, including one
                        // rev{n}_P1 column per custom column, because indexing a DataRow by an
                        // unknown column name throws.
                        dr["selected"] = 0;
                        dr["account"] = report.AccName;
                        dr["startDiff"] = report.StartDiff.ToString("yyyy-MM-dd");
                        dr["endDiff"] = report.EndDate.ToString("yyyy-MM-dd");
                        dr["impress_P1"] = report.IMP > 0 ? report.IMP : 0;
                        dr["click_P1"] = report.Click > 0 ? report.Click : 0;
                        dr["cost_P1"] = report.Cost > 0 ? report.Cost : 0;
                        dr["cpc_P1"] = report.CPC > 0 ? report.CPC : 0;
                        // CTR is set only when clicks and impressions are both positive, which
                        // also avoids dividing by zero; otherwise the cell keeps the column's
                        // default. Example: 5 clicks over 200 impressions gives 0.025.
                        if (report.Click > 0 && report.IMP > 0)
                        {
                            dr["ctr_P1"] = (float)report.Click / (float)report.IMP;
                        }
                        dr["rank_P1"] = report.Position > 0 ? report.Position : 0;
                        dr["rev_P1"] = report.Orev > 0 ? report.Orev : 0;
                        // ROI is revenue over cost, set only when both are positive. Example:
                        // revenue 300 and cost 120 give 2.5.
                        if (report.Orev > 0 && report.Cost > 0)
                        {
                            dr["roi_P1"] = report.Orev / report.Cost;
                        }
                        if (UserInfoHelper.GetInstance().Custom.CustomCols != null)
                        {
                            string strRevColName = string.Empty;
                            foreach (AGRevDef def in UserInfoHelper.GetInstance().Custom.CustomCols)
                            {
                                // RevIndex is 1-based: a definition with RevIndex 2 fills column
                                // rev2_P1 from report.REV[1].
                                strRevColName = "rev" + def.RevIndex + "_P1";
                                dr[strRevColName] = report.REV[def.RevIndex - 1];
                            }
                        }

                        #region 根据不同的对象进行数据组合
                        // Each grain's ID joins the names above it with underscores, so plan "A"
                        // and unit "B" give "A_B". An empty name is displayed as the deleted
                        // marker, but the ID keeps the empty part, giving "_B".
                        switch (key.ToLower())
                        {
                            #region 账户
                            case "account":
                                dr["ID"] = report.Accid;
                                dr["grainName"] = string.IsNullOrEmpty(report.AccName) ? "（已删除）" : report.AccName;
                                break;
                            #endregion

                            #region 计划
                            case "plan":

                                dr["ID"] = report.Des3;
                                dr["grainName"] = string.IsNullOrEmpty(report.Des3) ? "（已删除）" : report.Des3;
                                break;
                            #endregion

                            #region 单元
                            case "unit":

                                dr["ID"] = report.Des3 + "_" + report.Des4;
                                dr["planName"] = string.IsNullOrEmpty(report.Des3) ? "（已删除）" : report.Des3;
                                dr["grainName"] = string.IsNullOrEmpty(report.Des4) ? "（已删除）" : report.Des4;
                                break;
                            #endregion

                            #region 关键词
                            case "keyword":

                                dr["ID"] = report.Des3 + "_" + report.Des4 + "_" + report.Des5;
                                dr["planName"] = string.IsNullOrEmpty(report.Des3) ? "（已删除）" : report.Des3;
                                dr["unitName"] = string.IsNullOrEmpty(report.Des4) ? "（已删除）" : report.Des4;
                                dr["grainName"] = string.IsNullOrEmpty(report.Des5) ? "（已删除）" : report.Des5;
                                // The SE is looked up per row from the account name, so match-type
                                // labels follow each account's engine when several accounts are
                                // mixed in one table.
                                se_id = RENTETIXCache.GetSE(report.AccName);
                                // The raw integer is cast to the MATCH_TYPE enum and its name is
                                // passed for translation; an integer with no named member produces
                                // its digits as the name.
                                dr["matchType"] = MatchTypeService.TransMatchType_CN(se_id, ((FennoRix.Entity.Keyword.MATCH_TYPE)report.MatchType).ToString());
                                break;
                            #endregion

                            #region 创意
                            case "creative":

                                dr["ID"] = report.Des3 + "_" + report.Des4 + "_" + report.Des5;
                                dr["planName"] = string.IsNullOrEmpty(report.Des3) ? "（已删除）" : report.Des3;
                                dr["unitName"] = string.IsNullOrEmpty(report.Des4) ? "（已删除）" : report.Des4;
                                dr["grainName"] = string.IsNullOrEmpty(report.Des5) ? "（已删除）" : report.Des5;
                                dr["description1"] = string.IsNullOrEmpty(report.Des6) ? "（已删除）" : report.Des6;
                                dr["description2"] = string.IsNullOrEmpty(report.Des7) ? "（已删除）" : report.Des7;
                                break;
                            #endregion
                        }
                        #endregion

                        // Only the first row for an ID is recorded. dt.Rows.Count before the Add
                        // is that row's index, so in an empty table the first row maps to 0. Later
                        // rows with the same ID still go into dt but not into grainIDs.
                        if (!grainIDs.ContainsKey(dr["ID"].ToString()))
                        {
                            grainIDs.Add(dr["ID"].ToString(), dt.Rows.Count);
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 关键词月度汇总
        /// </summary>
        private void getKeywordSumReport(DataTable dt, int[] accids, DateTime startDate, DateTime endDate, out Dictionary<string, int> grainIDs)
        {
            // The summing is done by BaseREVReport in "sum" mode, and this method only converts
            // its rows. Account IDs are turned into names first because that report is queried by
            // name.
            DateTime diffStartDate = DateTime.MinValue;
            DateTime diffEndDate = DateTime.MinValue;
            int imp = -1;
            int click = -1;
            int mathType = -1;
            int se_id = -1;
            double cost = -1d;
            double cpc = -1d;
            double rank = -1d;
            double orev = -1d;
            double rev = -1d;
            string des3 = "";
            string des4 = "";
            string des5 = "";
            List<string> accnames = new List<string>();
            for (int i = 0; i < accids.Length; i++)
            {
                accnames.Add(RENTETIXCache.GetAccName(accids[i]));
            }
            Report.BaseREVReport revreport = new Report.BaseREVReport();
            DataTable drSum = revreport.GetKeywordReportData(accnames, startDate, endDate, "sum", false);
            grainIDs = new Dictionary<string, int>();
            if (drSum != null)
            {

                foreach (DataRow r in drSum.Rows)
                {
                    string accname = r["accname"].ToString();
                    se_id = RENTETIXCache.GetSE(accname);
                    // The startDate parameter is reused to hold each row's start. A value that
                    // fails to parse becomes DateTime.MinValue, and the same holds for
                    // diffEndDate.
                    DateTime.TryParse(r["startdiff"].ToString(), out startDate);
                    DateTime.TryParse(r["enddiff"].ToString(), out diffEndDate);
                    // A failed numeric parse gives 0, which the clamps below keep at 0 and which
                    // skips the CTR and ROI cells.
                    int.TryParse(r["sumimp"].ToString(), out imp);
                    int.TryParse(r["sumclick"].ToString(), out click);
                    double.TryParse(r["sumcost"].ToString(), out cost);
                    double.TryParse(r["totalCPC"].ToString(), out cpc);
                    double.TryParse(r["position"].ToString(), out rank);
                    double.TryParse(r["orev"].ToString(), out orev);
                    // The summary's des1, des2 and des3 columns feed plan, unit and keyword names,
                    // filling the same roles Des3, Des4 and Des5 fill on the other path.
                    des3 = r["des1"].ToString();
                    des4 = r["des2"].ToString();
                    des5 = r["des3"].ToString();
                    int.TryParse(r["matchtype"].ToString(), out mathType);

                    DataRow dr = dt.NewRow();
                    dr["selected"] = 0;
                    dr["account"] = accname;
                    dr["startDiff"] = startDate.ToString("yyyy-MM-dd");
                    dr["endDiff"] = diffEndDate.ToString("yyyy-MM-dd");
                    dr["impress_P1"] = imp > 0 ? imp : 0;
                    dr["click_P1"] = click > 0 ? click : 0;
                    dr["cost_P1"] = cost > 0 ? cost : 0;
                    dr["cpc_P1"] = cpc > 0 ? cpc : 0;
                    if (click > 0 && imp > 0)
                    {
                        dr["ctr_P1"] = (float)click / (float)imp;
                    }
                    dr["rank_P1"] = rank > 0 ? rank : 0;
                    dr["rev_P1"] = orev > 0 ? orev : 0;
                    if (orev > 0 && cost > 0)
                    {
                        dr["roi_P1"] = orev / cost;
                    }
                    if (UserInfoHelper.GetInstance().Custom.CustomCols != null)
                    {
                        string strRevColName = string.Empty;
                        foreach (AGRevDef def in UserInfoHelper.GetInstance().Custom.CustomCols)
                        {
                            // Custom revenue comes from columns rev1, rev2 and so on of the
                            // summary. A cell that does not parse sets rev to 0 rather than
                            // carrying the previous value over.
                            double.TryParse(r["rev" + def.RevIndex.ToString()].ToString(), out rev);
                            strRevColName = "rev" + def.RevIndex + "_P1";
                            dr[strRevColName] = rev;
                        }
                    }
                    // This path serves only keyword requests, so the ID always has the three-part
                    // plan_unit_keyword form.
                    dr["ID"] = des3 + "_" + des4 + "_" + des5;
                    dr["planName"] = string.IsNullOrEmpty(des3) ? "（已删除）" : des3;
                    dr["unitName"] = string.IsNullOrEmpty(des4) ? "（已删除）" : des4;
                    dr["grainName"] = string.IsNullOrEmpty(des5) ? "（已删除）" : des5;
                    dr["matchType"] = MatchTypeService.TransMatchType_CN(se_id, ((FennoRix.Entity.Keyword.MATCH_TYPE)mathType).ToString());
                    if (!grainIDs.ContainsKey(dr["ID"].ToString()))
                    {
                        grainIDs.Add(dr["ID"].ToString(), dt.Rows.Count);
                    }
                    dt.Rows.Add(dr);
                }
            }
        }

        /// <summary>
       /// 获取关键词有效性指数
       /// </summary>
       /// <param name="accidint"></param>
       /// <param name="startDate"></param>
       /// <param name="endDate"></param>
       /// <returns></returns>
        public List<AnalysisDataRes> GetKWValidData(int[] accidint, DateTime startDate,DateTime endDate)
        {
            return dataReader.GetKWValidData(accidint,startDate,endDate);
        }

        /// <summary>
        /// 关键词分析
        /// </summary>
        /// <param name="accidint"></param>
        /// <param name="timeBegin"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<AnalysisDataRes> GetKWAnalysisData(int[] accidint, DateTime timeBegin, customerReportService.STAT_TYPE type)
        {
            return dataReader.GetKWAnalysisData(accidint, timeBegin, type);
        }
    }
}
