/*
 * Fills a caller-supplied keyword report DataTable by fetching keyword data through DataReader for
 * each selected account, and for report type "5" once per day. GetAGSearchWord drives the loop and
 * the progress bar, while getAGSearchWord fetches one account and period into the shared field
 * ret. savaDataToDataTable then turns ret into rows and resets it, so each fetch must be followed
 * by its save before the next fetch overwrites ret. Each row holds a formatted period, the account
 * name, Des3 to Des5, a translated match type, the search word and Orev. Extra columns col0, col1
 * and so on are filled from REV when the user has custom columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorraTor.Common;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;
using NorraTor.Controls;

namespace NorraTor.DataController.Report
{
    //关键词报表
    public class BaseSearchWord
    {
        /// <summary>
        /// Assigned through ProgressBar; initAGProgressBar skips Init when it is null.
        /// </summary>
        private ProgressBar progressBar = null;
        public ProgressBar ProgressBar
        {
            get { return progressBar; }
            set { progressBar = value; }
        }

        /// <summary>
        /// Rows from the latest fetch; written by getAGSearchWord, read and set back to null by
        /// savaDataToDataTable.
        /// </summary>
        List<AGReportData> ret = null;
        /// <summary>
        /// dt must already have the eight fixed columns plus one colN column per custom column;
        /// rows are appended and the same table is returned.
        /// </summary>
        public DataTable GetAGSearchWord(DataTable dt, List<ZallaBexInfo> accountInfoSelected, DateTime startDate, DateTime endDate, string rptType)
        {
            // Inclusive day count: a start on the 1st and an end on the 3rd give 2 + 1 = 3 days.
            int dayCount = endDate.Date.Subtract(startDate.Date).Days + 1;
            int accountCount = accountInfoSelected.Count;
            if ("5" == rptType)
            {
                // Daily reports advance one step per account per day, so 2 accounts over 3 days
                // give 6 steps; other types advance once per account.
                initAGProgressBar("获取数据", "获取数据", dayCount * accountCount);
            }
            else
            {
                initAGProgressBar("获取数据", "获取数据", accountCount);
            }

            for (int i = 0; i < accountCount; i++)
            {
                if ("5" == rptType)
                {
                    progressBar.SetProgressBarMsg(string.Format("正在获取账户 {0} 数据", accountInfoSelected[i].Accname));
                    // Progress for this path is advanced inside the per-day loop rather than here.
                    getAGSearchWordByDailyReport(dt, accountInfoSelected[i], startDate, dayCount, rptType);
                }
                else
                {
                    progressBar.SetProgressBarMsg(string.Format("正在获取账户 {0} 数据", accountInfoSelected[i].Accname));
                    getAGSearchWord(dt, accountInfoSelected[i], startDate, endDate, rptType);
                    progressBar.AddProgressBarValue(1);
                }
            }
            return dt;
        }

        private void initAGProgressBar(string progressBarName, string msg, int progressBarValue)
        {
            if (null != progressBar)
            {
                progressBar.Init(progressBarName, msg, 0, 0, progressBarValue);
            }
        }

        /// <summary>
        /// Each day is queried with the same start and end date, so each daily report row covers
        /// exactly one day.
        /// </summary>
        private void getAGSearchWordByDailyReport(DataTable dt, ZallaBexInfo accountInfo, DateTime startDate, int dayCount, string rptType)
        {
            for (int i = 0; i < dayCount; i++)
            {
                DateTime date = startDate.Date.AddDays(i);
                getAGSearchWord(dt, accountInfo, date, date, rptType);
                progressBar.AddProgressBarValue(1);
            }
        }
        private void getAGSearchWord(DataTable dt, ZallaBexInfo accountInfo, DateTime startDate, DateTime endDate, string rptType)
        {
            DataReader dataReader = new DataReader();
            ret = dataReader.GetAGSearchWordData(getAccidList(accountInfo), startDate, endDate, rptType);
            if (null != ret)
            {
                savaDataToDataTable(dt, rptType);
            }
        }

        private void savaDataToDataTable(DataTable dt, string rptType)
        {
            // Row count is taken before adding, so rowsCount + i is the row just added for ret[i].
            int retCount = ret.Count;
            int rowsCount = dt.Rows.Count;

            for (int i = 0; i < retCount; i++)
            {
                string timeDiff = getTimeDiff(rptType, ret[i].StartDiff, ret[i].EndDiff);
                string matchType = getMatchTypeCN(ret[i].AccName, ret[i].MatchType);
                dt.Rows.Add(timeDiff,
                            ret[i].AccName,
                            ret[i].Des3,
                            ret[i].Des4,
                            ret[i].Des5,
                            matchType,
                            ret[i].SearchWord,
                            ret[i].Orev
                            );
                // Custom column j is written to column "col" + j and reads REV at the 1-based
                // RevIndex, so RevIndex 3 reads REV[2]; values not above 0 are stored as 0.
                if (UserInfoHelper.GetInstance().Custom.CustomCols != null && UserInfoHelper.GetInstance().Custom.CustomCols.Count>0)
                {
                    for (int j=0; j<UserInfoHelper.GetInstance().Custom.CustomCols.Count; j++)
                    {
                        string index = "col" + j.ToString();
                        dt.Rows[rowsCount + i][index] = ret[i].REV[UserInfoHelper.GetInstance().Custom.CustomCols[j].RevIndex - 1] > 0 ? ret[i].REV[UserInfoHelper.GetInstance().Custom.CustomCols[j].RevIndex - 1] : 0 ;
                    }
                }
            }
            // Cleared so the next fetch starts without the previous rows.
            ret = null;
        }

        private string getMatchTypeCN(string accname, int matchtype)
        {
            // The translation depends on the account's SE value; the numeric match type is first
            // turned into its MATCH_TYPE enum name.
            int se = NorraTor.RENTETIX.RENTETIXCache.GetSE(accname);
            return NorraTor.RENTETIX.MatchTypeService.TransMatchType_CN(se, ((FennoRix.Entity.Keyword.MATCH_TYPE)matchtype).ToString());
        }
        /// <summary>
        /// Always a one-element array; a null account leaves the single id at 0.
        /// </summary>
        private int[] getAccidList(ZallaBexInfo accountInfo)
        {
            int[] accidList = new int[1];
            if (null != accountInfo)
            {
                accidList[0] = accountInfo.Accid;
            }
            return accidList;
        }

        /// <summary>
        /// Type "5" shows one day, type "3" shows the month as yyyy/MM, and every other type shows
        /// "start至end", for example 2 days as two yyyy/MM/dd dates joined by 至.
        /// </summary>
        private string getTimeDiff(string rptType, DateTime startDiff, DateTime endDiff)
        {
            string timeDiff = string.Empty;
            if ("5" == rptType)
            {
                timeDiff = transDate(startDiff);
            }
            else if ("3" == rptType)
            {
                timeDiff = startDiff.ToString("yyyy/MM");
            }
            else
            {
                timeDiff = transDate(startDiff) + "至" + transDate(endDiff);
            }

            return timeDiff;
        }

        private string transDate(DateTime date)
        {
            // DateTime.MinValue marks a missing date and is shown as "-".
            if (date == DateTime.MinValue)
                return "-";

            return date.ToString("yyyy/MM/dd");
        }
    }
}
