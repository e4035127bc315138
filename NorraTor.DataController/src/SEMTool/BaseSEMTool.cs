/*
 * Keeps shared static state for a batch of search-engine ranking and bid tasks, one AGSEMTool per
 * spreadsheet row. InitProcessData reads the active worksheet under the workbook lock into
 * baseAGSEMToolList. In rank mode it also builds per-site, per-page capture slots from
 * allWebSites, which GetAllWebSiteToVariable fills from the user's settings and so should run
 * first. During a run, CheckTaskData and TaskRunMax decide whether a row is skipped or stopped,
 * and CheckRules turns my and competitor ranks into move-up, move-down or pause flags.
 * TaskCompleted compares finishedNum with rows times engines, and the RankString overloads format
 * positions for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using NorraTor.Entity;
using NorraTor.Common;
using SpreadsheetGear;
using NorraTor.Function;
using NorraTor.RENTETIX;
using SpreadsheetGear.Windows.Forms;
using NorraTor.DataController.SEMTool;

namespace NorraTor.DataController.SEMTool
{
    /// <summary>
    /// 基础数据类，对account、adgroup, ad, keyword，book进行密集操作的类
    /// </summary>
    public class BaseSEMTool
    {
        protected static object globalLock = new object();

        public static NorraTor.RENTETIX.RENTETIX renteTix;

        /// <summary>
        /// 当前工具操作名称
        /// </summary>
        public static string taskName = "rank";

        /// <summary>
        /// Default account name given to every bid row; when IsMultiAccount is set, InitProcessData
        /// overrides it with column 0 of that row.
        /// </summary>
        public static string AccName = string.Empty;

        /// <summary>
        /// 暂停任务标记 是否暂停调价过程
        /// </summary>
        public static bool pauseTask_Price = false;
        /// <summary>
        /// 停止任务标记 是否停止该次调价任务
        /// </summary>
        public static bool stopTask_Price = false;

        /// <summary>
        /// TaskRunMax tests RunNo + 1 against this, so a row with RunNo 49 may still run while
        /// RunNo 50 gives 51 &gt; 50 and is stopped.
        /// </summary>
        public const int TASKRUN_MAX = 50;

        /// <summary>
        /// Replaced on each InitProcessData call; TaskCompleted reads its Count, so it must be
        /// filled before completion is checked.
        /// </summary>
        public static List<AGSEMTool> baseAGSEMToolList = null;

        
        //检查是否是多账户
        public static bool IsMultiAccount = false;

        //全部单个搜索引擎都执行完
        public static int finishedNum = 0;

        //按搜索引擎的排名数据
        public static List<int> seTypeList = new List<int>();
        private static Dictionary<int, List<AGSEMTool>> baseAGSEMToolListBySearchEngine = null;

        /// <summary>
        /// 是否执行完成
        /// </summary>
        /// <returns></returns>
        public static bool TaskCompleted()
        {
            // In bidbyrule with Rule_forever set, the task is never reported complete, so the run
            // keeps cycling.
            if (taskName == "bidbyrule" && UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_forever)
                return false;

            // Completion needs one finish per row per engine; e.g. 10 rows and 2 entries in
            // seTypeList need finishedNum to reach 20.
            return finishedNum == baseAGSEMToolList.Count * seTypeList.Count;
        }

        public static bool TaskRunMax(AGSEMTool oneAGSEMTool)
        {
            // Counts the run about to start, so the limit check includes it.
            int totalRunCount = oneAGSEMTool.RunNo + 1;

            if (totalRunCount > TASKRUN_MAX)
            {
                oneAGSEMTool.Status = "完成";
                oneAGSEMTool.Msg = "操作次数达到上限！";
                // Chained assignment appends the notice to Details and copies the whole
                // accumulated log into OutputMsg.
                oneAGSEMTool.OutputMsg = oneAGSEMTool.Details = oneAGSEMTool.Details + "操作次数达到上限！\r\n";
                return true;
            }

            return false;
        }

        //搜索引擎刚开始工作 上次一在操作这个搜索引擎 已完成或失败
        public static bool CheckTaskData(AGSEMTool oneAGSEMTool)
        {
            // The stop flag is tested first, so it overrides every other state, including forever
            // mode.
            if (stopTask_Price)
                return true;

            // Forever mode returns false without touching Status, so rows already marked done or
            // failed keep being processed.
            if (taskName == "bidbyrule" && UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_forever)
            {
                return false;
            }

            // Status is expected non-null here; InitProcessData sets it to 未开始 for every row it
            // creates.
            if (oneAGSEMTool.Status == ("完成") || oneAGSEMTool.Status.StartsWith("失败"))
            {
                return true;
            }

            // A row with no plan, unit or keyword is closed silently with no message.
            if (string.IsNullOrEmpty(oneAGSEMTool.Plan) && string.IsNullOrEmpty(oneAGSEMTool.Unit) && string.IsNullOrEmpty(oneAGSEMTool.KeyWord))
            {
                oneAGSEMTool.Status = ("完成");

                return true;
            }
            else
            {
                // Pause comes after the empty-row test; a paused row is marked 暂停 and returned as
                // skip, so it is picked up again after the flag is cleared.
                if (pauseTask_Price)
                {
                    oneAGSEMTool.Status = "暂停";
                    return true;
                }

                // Rank mode needs only a keyword, while the bid modes require all three of plan,
                // unit and keyword.
                if (taskName != "rank")
                {
                    if (string.IsNullOrEmpty(oneAGSEMTool.Plan) || string.IsNullOrEmpty(oneAGSEMTool.Unit) || string.IsNullOrEmpty(oneAGSEMTool.KeyWord))
                    {
                        // Builds one message naming every missing part; e.g. unit and keyword
                        // missing gives "缺少单元,关键词".
                        string error = string.Empty;
                        if (string.IsNullOrEmpty(oneAGSEMTool.Plan))
                        {
                            error += "缺少计划";
                        }

                        if (string.IsNullOrEmpty(oneAGSEMTool.Unit))
                        {
                            if (string.IsNullOrEmpty(error))
                                error += "缺少单元";
                            else
                                error += ",单元";
                        }

                        if (string.IsNullOrEmpty(oneAGSEMTool.KeyWord))
                        {
                            if (string.IsNullOrEmpty(error))
                                error += "缺少关键词";
                            else
                                error += ",关键词";
                        }

                        string formatError = "{0} 格式不对:{1}\r\n";
                        // The row's three fields are tab-joined in front, e.g. "计划A\t\t
                        // 格式不对:缺少单元,关键词".
                        string formatErrorMsg = string.Format(formatError, oneAGSEMTool.Plan + "\t" + oneAGSEMTool.Unit + "\t" + oneAGSEMTool.KeyWord, error);


                        // A malformed row is closed as 完成 rather than failed, so it still counts
                        // toward completion.
                        oneAGSEMTool.Status = ("完成");
                        oneAGSEMTool.Msg = formatErrorMsg;
                        oneAGSEMTool.OutputMsg = oneAGSEMTool.Details = oneAGSEMTool.Details + formatErrorMsg + "\r\n";

                        return true;
                    }
                }

                // Returning false after setting 执行中 is the signal that the caller should go on and
                // work this row.
                oneAGSEMTool.Status = "执行中";

                return false;
            }
        }

        /// <summary>
        /// 取得任务工具名称中文名
        /// </summary>
        /// <param name="taskName"></param>
        /// <returns></returns>
        public static string GetSEMOperationNameCN(string taskName)
        {
            // Matching ignores case; any unrecognised name falls back to the rank-monitoring
            // label.
            switch (taskName.ToLower())
            {
                case "rank":
                    return "排名监测";
                case "bidbyrule":
                    return "按排名规则调价";
                case "sousuowuxiao":
                    return "搜索无效->有效";
            }

            return "排名监测";
        }


        /// <summary>
        /// 抓取排名
        /// </summary>
        /// <param name="keyword">关键词名称</param>
        /// <param name="baidupage">百度与Google排名的第几页</param>
        /// <param name="semleftall">SEM左边全部数量或SEO在页面上的实际名次</param>
        public static int CatchRank(string keyword, int seType, int checkPageNO, ref int baidupage, ref int semleftall,
            bool IsExistLocal, out string fullname)
        {
            fullname = string.Empty;

            return 0;
        }


        /// <summary>
        /// 排名规则
        /// 1. 出价范围: 在第A到第B个现实，A和B可以相等
        /// 2. 进入竞争:所有排名实现位置之差>=N
        /// </summary>
        public static bool CheckRules(string keyword, int mysem, int myseo,
            int compsem, int compseo, int semnum, out bool needup, out bool needdown, out bool needpause, out bool needactivate)
        {
            // Returns true when the current rank already satisfies the rule; on false, one of the
            // out flags says which action is needed.
            needup = false;
            needdown = false;
            needpause = false;
            needactivate = false;

            // Non-positive ranks are treated as satisfied, so no action is taken.
            if (mysem <= 0 || compsem <= 0) return true;

            if (UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.RuleNO == 1)
            {
                int lbid = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_poslb;
                int ubid = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_posub;
                // Negative bounds count from the bottom of the result list; e.g. with semnum 8, -1
                // becomes 8 and -3 becomes 6.
                if (lbid < 0) lbid = semnum + lbid + 1;
                if (ubid < 0) ubid = semnum + ubid + 1;
                // Swapped so that lbid is always the smaller position, whatever order the settings
                // hold.
                if (ubid < lbid)
                {
                    int temp = lbid;
                    lbid = ubid;
                    ubid = temp;
                }

                // A range lying wholly outside the 1..semnum positions is treated as satisfied.
                if (ubid <= 0 || lbid > semnum)
                    return true;

                // A larger number is a lower position; with range 2..4, mysem 6 sets needup and
                // mysem 1 sets needdown.
                if (mysem > ubid)
                {
                    needup = true;
                    return false;
                }
                else if (mysem < lbid)
                {
                    needdown = true;
                    return false;
                }
                else
                    return true;
            }
            else if (UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.RuleNO == 2)
            {
                // Rule 2: e.g. with Compete 2, compsem 3 and mysem 5, 5 - 3 = 2 >= 2 sets needup.
                if (compsem < 999 && mysem - compsem >= UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Compete)
                {
                    needup = true;
                    return false;
                }
                else if (compsem == 999 && mysem == 999 && myseo > compseo)
                {
                    needup = true;
                    return false;
                }
                else
                    return true;
            }
            else if (UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.RuleNO == 3)
            {
                //暂停竞价的排名规则
                if (UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_seo_p1 > 0 && semnum - mysem + myseo < UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_seo_p1)
                {
                    needpause = true;
                    return false;
                }
                else if (UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_seo_p2 > 0 && myseo < UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.Rule_seo_p2)
                {
                    needpause = true;
                    return false;
                }
                else
                    return true;

            }
            else if (UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.RuleNO == 4)
            {
                // Rule 4 asks for a move up whenever the paid rank is above 900.
                if (mysem > 900)
                {
                    needup = true;
                    return false;
                }
            }
            // Any other RuleNO value never asks for a change.
            return true;
        }

        public static string RankString(int pageno, int semno, int leftall)
        {
            // 999 is passed through as text; otherwise positions within leftall are on the left
            // and the rest are renumbered on the right.
            if (semno == 999) return "999";
            // With a one-page check the page is always printed as 1; e.g. leftall 3 and semno 5
            // give "1页右2".
            if (UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CheckPageNO == 1)
            {
                //只检查第一页
                if (semno <= leftall)
                    return "1页左" + semno.ToString();
                else
                    return "1页右" + (semno - leftall).ToString();
            }
            else
            {
                if (semno <= leftall) return string.Format("{0}页左{1}", pageno, semno);
                else return string.Format("{0}页右{1}", pageno, (semno - leftall).ToString());
            }
        }

        //检查这个网站号码值是否合法 不合法的话返回
        public static string CheckKeyExistAndReturn(Dictionary<int, string> checkDic, int key)
        {
            // Returns the placeholder 无 for a null dictionary, a missing key or an empty stored
            // value.
            if (checkDic == null) return "无";
            if (!checkDic.ContainsKey(key)) return "无";
            if (checkDic[key] == string.Empty) return "无";

            return checkDic[key];
        }

        //检查这个网站号码值是否合法 不合法的话返回
        public static int CheckKeyExistAndReturn(Dictionary<int, int> checkDic, int key)
        {
            // The int overload returns 0 for a null dictionary or a missing key.
            if (checkDic == null) return 0;
            if (checkDic.ContainsKey(key)) return checkDic[key];

            return 0;
        }


        /// <summary>
        /// 取得最小的数字
        /// </summary>
        /// <param name="compnum"></param>
        /// <returns></returns>
        public static int GetMinNum(int[] compnum)
        {
            // Starting at 999 caps the result, so an empty array gives 999; [5, 1200, 3] gives 3
            // and [1200] gives 999.
            int comp = 999;
            foreach (var num in compnum)
            {
                if (num < comp)
                {
                    comp = num;
                }
            }
            return comp;
        }

        public static string GetSearchEngineNameBySeType(int seType)
        {
            // Maps 1, 2 and 3 to engine names; any other value gives an empty string.
            if (seType == 1)
            {
                return "百度";
            }
            else if (seType == 2)
            {
                return "谷歌";
            }
            else if (seType == 3)
            {
                return "搜狗";
            }
            return string.Empty;
        }

        //显示实际排名
        public static string RankString(CatchWebSiteInfoOnePage oneCatchWebSiteInfoOnePage, bool isSem)
        {
            // Each found position becomes its own space-terminated entry; e.g. page 2 with left
            // [1, 3] gives "2页左1 2页左3 ".
            if (oneCatchWebSiteInfoOnePage == null) return "无";

            string leftAndRight = string.Empty;
            if (isSem)
            {
                if (oneCatchWebSiteInfoOnePage.CatchSemPositionLeft.Count > 0)
                {
                    for (int i = 0; i < oneCatchWebSiteInfoOnePage.CatchSemPositionLeft.Count; i++)
                    {
                        leftAndRight += string.Format("{0}页左{1}", oneCatchWebSiteInfoOnePage.CatchPageNo, oneCatchWebSiteInfoOnePage.CatchSemPositionLeft[i]) + " ";
                    }
                }

                if (oneCatchWebSiteInfoOnePage.CatchSemRealPositionRight.Count > 0)
                {
                    for (int i = 0; i < oneCatchWebSiteInfoOnePage.CatchSemRealPositionRight.Count; i++)
                    {
                        leftAndRight += string.Format("{0}页右{1}", oneCatchWebSiteInfoOnePage.CatchPageNo, oneCatchWebSiteInfoOnePage.CatchSemRealPositionRight[i]) + " ";
                    }
                }
            }
            else
            {
                // Organic positions are written with the 左 label too, since the page has no right
                // column for them.
                if (oneCatchWebSiteInfoOnePage.CatchSeoPosition.Count > 0)
                {
                    for (int i = 0; i < oneCatchWebSiteInfoOnePage.CatchSeoPosition.Count; i++)
                    {
                        leftAndRight += string.Format("{0}页左{1}", oneCatchWebSiteInfoOnePage.CatchPageNo, oneCatchWebSiteInfoOnePage.CatchSeoPosition[i]) + " ";
                    }
                }
            }

            // No positions of the requested kind gives 无.
            if (leftAndRight == string.Empty) leftAndRight = "无";

            return leftAndRight;
        }

        /// <summary>
        /// Returns false as soon as any competitor repeats the corp site or an earlier competitor;
        /// e.g. "a|b|a" fails on the second "a". Comparison is exact and case-sensitive.
        /// </summary>
        public static bool CheckAllSites()
        {
            List<string> allSites = new List<string>();
            allSites.Add(UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite);

            // Empty pieces are dropped, so "a||b" counts as two sites.
            string[] splitCompSite = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CompetitorSite.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (var oneSplitComp in splitCompSite)
            {
                if (allSites.Contains(oneSplitComp))
                {
                    return false;
                }
                else
                {
                    allSites.Add(oneSplitComp);
                }
            }

            return true;
        }

        public static void GetAllWebSiteToVariable()
        {
            // Builds the corp site at index 0 followed by the competitors in order; e.g. "x|y"
            // gives [corp, x, y].
            string[] splitCompSite = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CompetitorSite.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (splitCompSite != null)
            {
                // A new array replaces the previous one, so sites from an earlier call are not
                // kept.
                allWebSites = new string[splitCompSite.Length + 1];
                allWebSites[0] = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite;
                int seNum = 1;
                for (int i = 0; i < splitCompSite.Length; i++)
                {
                    allWebSites[seNum++] = splitCompSite[i];
                }
            }
            else
            {
                allWebSites[0] = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite;
            }
        }

        public static void InitAllWebSiteInfo(Dictionary<string, List<CatchWebSiteInfoOnePage>> AllWebSiteInfo,
         int allPage, string keyword)
        {
            // Adds a key for every site in allWebSites and then adds allPage page slots under
            // every key in the dictionary.
            if (allWebSites == null) return;

            //初始化网站抓取集合
            foreach (var oneSiteToCatch in allWebSites)
            {
                if (!AllWebSiteInfo.ContainsKey(oneSiteToCatch))
                {
                    AllWebSiteInfo.Add(oneSiteToCatch, new List<CatchWebSiteInfoOnePage>());
                }
            }

            //初始化每页的值
            foreach (var oneSiteToCatch in AllWebSiteInfo.Keys)
            {
                // The j - 1 indexing expects each list to start empty, so page j lands at index j
                // - 1; allPage 2 gives pages 1 and 2 at indexes 0 and 1.
                for (int j = 1; j <= allPage; j++)
                {
                    AllWebSiteInfo[oneSiteToCatch].Add(new CatchWebSiteInfoOnePage());
                    AllWebSiteInfo[oneSiteToCatch][j - 1].CatchPageNo = j;
                    AllWebSiteInfo[oneSiteToCatch][j - 1].KeyWord = keyword;
                    AllWebSiteInfo[oneSiteToCatch][j - 1].WebSite = oneSiteToCatch;
                }
            }
        }

        /// <summary>
        /// 初始化list
        /// </summary>
        public static void InitProcessData(WorkbookView wbvPrice, string taskName, int seType,string agentname)
        {
            // The list is replaced before reading; if reading throws, the rows read so far stay in
            // it.
            baseAGSEMToolList = new List<AGSEMTool>();
            try
            {
                // The workbook set lock is held for the whole read and released in finally, even
                // when an exception is thrown.
                wbvPrice.GetLock();
                switch (taskName.ToLower().Trim())
                {
                    case "rank": //排名监测
                        int k = 1;
                        // Rows are read from index 1, leaving row 0 out; the bound is the used
                        // range's row count.
                        while (k < wbvPrice.ActiveWorkbook.ActiveWorksheet.UsedRange.RowCount)
                        {
                            // Blank rows are skipped, but LineNo keeps the sheet row index, so
                            // results can be written back to the right row.
                            if (isNullOrEmptyRow(wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[k, 0], 1))
                            {
                                k++;
                                continue;
                            }

                            AGSEMTool bean = new AGSEMTool();
                            bean.LineNo = k;
                            bean.Status = "未开始";
                            bean.LinkDetail = "详细信息";
                            bean.RunNo = 0;
                            bean.SeType = seType;
                            // The configured page count sets how many page slots
                            // InitAllWebSiteInfo creates per site.
                            bean.PageNO = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CheckPageNO;
                            bean.Agent = agentname;

                            if (wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[k, 0].Value != null)
                            {
                                // Rank mode takes the cell's raw value as a string, while the bid
                                // modes below use the displayed Text.
                                bean.KeyWord = wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[k, 0].Value.ToString().Trim();
                            }

                            InitAllWebSiteInfo(bean.AllWebSiteInfo, bean.PageNO, bean.KeyWord);

                            baseAGSEMToolList.Add(bean);

                            k++;
                        }
                        break;
                    case "bidbyrule": //按排名调价
                    case "sousuowuxiao": //无效->有效
                        int i = 1;
                        while (i < wbvPrice.ActiveWorkbook.ActiveWorksheet.UsedRange.RowCount)
                        {
                            // A row is skipped only when all three of columns 0 to 2 are blank.
                            if (isNullOrEmptyRow(wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, 0, i, (2)], 3))
                            {
                                i++;
                                continue;
                            }
                            AGSEMTool bean = new AGSEMTool();
                            bean.LineNo = i;
                            bean.Status = "未开始";
                            bean.LinkDetail = "详细信息";
                            bean.RunNo = 0;
                            bean.SeType = seType;
                            bean.Agent = agentname;
                            bean.AccountName = AccName;
                            // In multi-account sheets column 0 holds the account, so plan, unit
                            // and keyword move one column right: account, plan, unit, keyword in
                            // columns 0 to 3.
                            int offset = 0;
                            if (IsMultiAccount)
                            {
                                if (wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, 0].Text != null)
                                {
                                    bean.AccountName = wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, offset].Text.ToString().Trim();
                                }
                                offset = 1;
                            }

                            if (wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, offset].Text != null)
                            {
                                bean.Plan = wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, offset].Text.ToString().Trim();
                            }
                            if (wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, offset + 1].Text != null)
                            {
                                bean.Unit = wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, offset + 1].Text.ToString().Trim();
                            }
                            if (wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, offset + 2].Text != null)
                            {
                                bean.KeyWord = wbvPrice.ActiveWorkbook.ActiveWorksheet.Cells[i, offset + 2].Text.ToString().Trim();
                            }
                            baseAGSEMToolList.Add(bean);
                            i++;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers get whatever rows were read
                // before the failure.
                CLLog.Error("初始化SEM数据时发生错误！", ex);
            }
            finally
            {
                wbvPrice.ReleaseLock();
            }
        }

        /// <summary>
        /// A row counts as empty when it is null or each of its first colCount cells has a null
        /// value or only whitespace text.
        /// </summary>
        private static bool isNullOrEmptyRow(IRange row, int colCount)
        {
            if (row == null)
                return true;
            for (int i = 0; i < colCount; i++)
            {
                if (row[0, i].Value != null)
                {
                    if (row[0, i].Text.Trim().Length > 0)
                        return false;
                }
            }
            return true;
        }
        #region"批量操作执行中的属性"
        /// <summary>
        /// Starts as one empty slot; GetAllWebSiteToVariable fills it with the corp site and the
        /// competitors before InitAllWebSiteInfo reads it.
        /// </summary>
        public static string[] allWebSites = new string[1];
        #endregion
    }
}
