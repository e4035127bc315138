/*
 * Loads an account's Google report files into the local database. The string-returning DownLoad
 * asks the account's RENTETIX API object to write plan, unit, keyword and creative report files
 * into one folder. The four *ToDataBase methods later reopen those files by rebuilding the same
 * names from the account, the report kind and downDate. Each importer skips the first two lines,
 * splits the rest into columns, drops rows whose first column is not a whole number or whose
 * status is deleted, converts money columns from micro-units, and hands entity lists to
 * accDBCommand. Each importer calls createDBCommand before it uses accDBCommand.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using CL = NorraTor.Common.Const;
using Custom = NorraTor.Common.UserInfoHelper;

using NorraTor.RENTETIX;
using NorraTor.Entity;

using SEAPICommons.API.google;
using SEAPICommons.common;
using SEAPICommons.common.Entity;

namespace NorraTor.DataController.AccData
{
    using Function = NorraTor.Common.Function;

    class GoogleAccData : BaseAccData, NorraTor.Interface.IAccountTreeData
    {
        /// <summary>
        /// Match-type converter, created once per instance in the constructor; in this class only
        /// KeywordDataToDataBase uses it.
        /// </summary>
        private GoogleAPIInfoService seService = null;

        public GoogleAccData()
            : base()
        {
            seService = new GoogleAPIInfoService();
        }

        /// <summary>
        /// SE
        /// </summary>
        int se = -1;
        /// <summary>
        /// The getter always returns 2, whatever value was assigned through the setter.
        /// </summary>
        public int SE
        {
            get { return 2; }
            set { se = value; }
        }

        /// <summary>
        /// 各账户数据上线
        /// </summary>
        public bool DownLoad(ref string[] urls, ref string errMsg, string curAccname, DateTime downDate)
        {
            // Only checks that an API object is available for the trimmed account name: it returns
            // false when GetAPIPro yields null and true otherwise, and nothing is downloaded here.
            RENTETIX.RENTETIX api = RENTETIXCache.GetAPIPro(curAccname.Trim(), ref errMsg);
            if (api == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 各账户数据下载
        /// </summary>
        /// <param name="filepath">保存数据路径</param>
        /// <param name="downDate">到某月某日</param>
        public string DownLoad(string curAccname, string filepath, DateTime downDate, ref string errMsg)
        {
            // Reset so that the failure messages appended below start from an empty string.
            errMsg = string.Empty;

            // The *ToDataBase methods rebuild the file names from this same format, so they must
            // get the same downDate down to the second. A downDate one second off names different
            // files, and the importers then return without writing anything.
            string dateStr = downDate.ToString("yyyyMMddHHmmss");

            // Slots are matched to reports by position in GetAllStatusReportFile: slot 0 is the
            // plan report, 1 the unit report and 2 the keyword report.
            string[] files = new string[5];
            files[0] = filepath + "\\" + Function.GetReportFileName(curAccname, "计划", dateStr);
            files[1] = filepath + "\\" + Function.GetReportFileName(curAccname, "单元", dateStr);
            files[2] = filepath + "\\" + Function.GetReportFileName(curAccname, "关键词", dateStr);
            // The creative file is the fifth slot's report (ad report with the network column that
            // CreativeDataToDataBase reads); the fourth slot's ad query has no such column.
            files[3] = null;
            files[4] = filepath + "\\" + Function.GetReportFileName(curAccname, "创意", dateStr);

            // Here the name is not trimmed, unlike the overload above. On failure errMsg is filled
            // by GetAPIPro and "-1" is returned.
            RENTETIX.RENTETIX api = RENTETIXCache.GetAPIPro(curAccname, ref errMsg);
            if (api == null)
            {
                return "-1";
            }
            // Both date arguments are the current time, so downDate does not set the report span;
            // it only names the files.
            OperResult result = api.clService.GetAllStatusReportFile(files, DateTime.Now, DateTime.Now);
            // On any code other than success, every failure message is appended to errMsg, each
            // ending in CRLF, and "-1" is returned; "1" means success.
            if (result.Code != AGSTATUS.SUCCESS)
            {
                if (result.FailureCollection.Count > 0)
                {
                    foreach (OperFailure item in result.FailureCollection)
                    {
                        errMsg += item.FailureMessage + "\r\n";
                    }
                }

                return "-1";
            }

            return "1";
        }

        /// <summary>
        /// 将所有数据——计划   上传到数据库
        /// </summary>
        /// <param name="curAccname">账号</param>
        /// <param name="filepath">数据文件路径</param>
        public void PlanDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            // Must run before accDBCommand is used further down.
            createDBCommand();

            string dateStr = downDate.ToString("yyyyMMddHHmmss");
            string curFile = Function.GetReportFileName(curAccname, "计划", dateStr);

            // A missing file is not treated as an error: the method returns with nothing written.
            if (!File.Exists(filepath + "\\" + curFile)) return;

            // 设置编码
            using (StreamReader sr = new StreamReader(filepath + "\\" + curFile, System.Text.Encoding.GetEncoding("utf-8")))
            {
                string s = string.Empty; int i = 0;
                List<OperateInfo> agList = new List<OperateInfo>();
                while ((s = sr.ReadLine()) != null)
                {
                    // The first two lines of the report are skipped as headers, so data starts on
                    // the third line.
                    if (i <2) { i++; continue; }
                    string[] sArray = s.Split(',');
                    // Column 7 (status) is the highest index read, so a row needs at least 8
                    // columns; shorter rows are skipped.
                    if (sArray.Length <= 7)
                        continue;

                    long src1 = -1;
                    // Rows whose column 0 is not a whole number, or whose status is deleted (any
                    // case, trimmed), are dropped.
                    if (!long.TryParse(sArray[0], out src1) || sArray[7].ToLower().Trim() == "deleted")
                        continue;

                    long des1 = 0;
                    // The plan ID comes from column 2; a value that does not parse becomes 0
                    // instead of dropping the row.
                    if (!long.TryParse(sArray[2], out des1)) des1 = 0;

                    string ActiveName = sArray[3];

                    double budgetvalue = 0;
                    // The budget is in micro-units, so 5000000 becomes 5; a value that does not
                    // parse stays 0.
                    if (double.TryParse(sArray[1], out budgetvalue))
                    {
                        double curvalue = 1000000; // 除以1000000
                        budgetvalue = budgetvalue / curvalue;
                    }                   

                    // Pause is true only for the status paused (any case, trimmed); every other
                    // kept status gives false.
                    bool stateflag = sArray[7].ToLower().Trim() == "paused";

                    PlanInfo plan = new PlanInfo();
                    plan.AccName = curAccname;
                    plan.ID = des1.ToString();
                    plan.Name = ActiveName;
                    plan.Budget = budgetvalue.ToString();
                    plan.Pause = stateflag.ToString();

                    agList.Add(plan);
                }

                // The download info is updated, and the account name is added to
                // AccTreeData.AccNameDic, only when at least one plan row was read. The key check
                // keeps a repeated import from adding the name twice.
                if (agList.Count > 0)
                {
                    accDBCommand.UpdateDownLoadInfo(curAccname);

                    if (!AccTreeData.AccNameDic.ContainsKey(curAccname))
                    {
                        AccTreeData.AccNameDic.Add(curAccname, curAccname);
                    }
                }
                // All plans are written in one call, whatever their count.
                accDBCommand.AddPlanToDB(agList);
                agList = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// 将所有数据——单元   上传到数据库
        /// </summary>
        /// <param name="curAccname">账号</param>
        /// <param name="filepath">数据文件路径</param>
        public void UnitDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            createDBCommand();

            string dateStr = downDate.ToString("yyyyMMddHHmmss");
            string curFile = Function.GetReportFileName(curAccname, "单元", dateStr);

            if (!File.Exists(filepath + "\\" + curFile)) return;

            // 设置编码
            using (StreamReader sr = new StreamReader(filepath + "\\" + curFile, System.Text.Encoding.GetEncoding("utf-8")))
            {
                string s = string.Empty; int i = 0;
                List<OperateInfo> agList = new List<OperateInfo>();
                while ((s = sr.ReadLine()) != null)
                {
                    if (i < 2) { i++; continue; }
                    string[] sArray = s.Split(',');
                    // Column 8 (max CPC) is the highest index read, so rows with 8 or fewer
                    // columns are skipped.
                    if (sArray.Length <= 8)
                        continue;

                    // campaign_id	campaign	adgroup_id	adgroup	adgroup_status	Created	Last change	status	Max. CPC (Search)	Max. CPC (Display)

                    long src1 = -1;
                    if (!long.TryParse(sArray[0], out src1) || sArray[7].ToLower().Trim() == "deleted")
                        continue;

                    long src2 = 0;
                    // PID is taken from column 0 and ID from column 2; an ID that does not parse
                    // becomes 0.
                    if (!long.TryParse(sArray[0], out src2)) src2 = 0;
                    long des2 = 0;
                    if (!long.TryParse(sArray[2], out des2)) des2 = 0;

                    string ActiveName = sArray[3];
                    double price = 0;
                    // Max CPC is also in micro-units, so 1500000 becomes 1.5; a value that does
                    // not parse stays 0.
                    if (double.TryParse(sArray[8], out price))
                    {
                        double curvalue = 1000000;
                        price = price / curvalue;
                    }                   

                    bool stateflag = sArray[7].ToLower().Trim() == "paused";

                    UnitInfo unit = new UnitInfo();
                    unit.AccName = curAccname;
                    unit.PID = src2.ToString();
                    unit.ID = des2.ToString();
                    unit.Name = ActiveName;
                    unit.MaxPrice = price.ToString();
                    unit.Pause = stateflag.ToString();

                    agList.Add(unit);
                }

                // All units are written in one call, without batching and without touching
                // AccNameDic or the download info.
                accDBCommand.AddUnitToDB(agList, 0);
                agList = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// 将所有数据——关键词   上传到数据库
        /// </summary>
        /// <param name="curAccname">账号</param>
        /// <param name="filepath">数据文件路径</param>
        public void KeywordDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            createDBCommand();

            string dateStr = downDate.ToString("yyyyMMddHHmmss");
            string curFile = Function.GetReportFileName(curAccname, "关键词", dateStr);

            if (!File.Exists(filepath + "\\" + curFile)) return;

            // 设置编码
            using (StreamReader sr = new StreamReader(filepath + "\\" + curFile, System.Text.Encoding.GetEncoding("utf-8")))
            {
                string s = string.Empty; int i = 0, todbnum = 0;
                List<OperateInfo> agList = new List<OperateInfo>();
                while ((s = sr.ReadLine()) != null)
                {
                    if (i < 2) { i++; continue; }
                    string[] sArray = s.Split(',');
                    // Column 14 (max CPC) is the highest index read, so at least 15 columns are
                    // needed; in this report the status is in column 13, not column 7.
                    if (sArray.Length <= 14)
                        continue;

                    long src1 = -1;
                    if (!long.TryParse(sArray[0], out src1) || sArray[13].ToLower().Trim() == "deleted")
                        continue;

                    // PID, UID and ID come from columns 0, 2 and 5; any of them that fails to
                    // parse becomes 0.
                    long src2 = 0;
                    if (!long.TryParse(sArray[0], out src2)) src2 = 0;
                    long des2 = 0;
                    if (!long.TryParse(sArray[2], out des2)) des2 = 0;
                    long des3 = 0;
                    if (!long.TryParse(sArray[5], out des3)) des3 = 0;

                    string matchname = sArray[4];
                    // seService turns the match-type text in column 7 into a number, then turns
                    // that number back into the text stored in MatchType.
                    int matchtype = seService.GetSEMatchType(sArray[7]); // int
                    string matchtypestr = seService.GetAGMatchType(matchtype);
                    double price = 0;
                    if (double.TryParse(sArray[14], out price))
                    {
                        double curvalue = 1000000;
                        price = price / curvalue;
                    }
                    string url = sArray[6];
                    // Column 6 is stored unchanged in URL, and its form decoded by
                    // Function.DecodeURL is stored in RealURL.
                    string realurl = Function.DecodeURL(url);
                    bool stateflag = sArray[13].ToLower().Trim() == "paused";
                    float value = 0;
                    // Quality is column 12 read as a float and truncated, so "7.9" gives 7; a
                    // value that does not parse gives 0.
                    float.TryParse(sArray[12], out value);
                    int quality = (int)value;

                    KeyWordInfo key = new KeyWordInfo();
                    key.AccName = curAccname;
                    key.PID = src2.ToString();
                    key.UID = des2.ToString();
                    key.ID = des3.ToString();
                    key.Name = matchname;
                    key.MatchType = matchtypestr;
                    key.Price = price.ToString();
                    key.URL = url;
                    key.RealURL = realurl;
                    key.Pause = stateflag.ToString();
                    key.Quality = quality.ToString();
                    key.Status = ""; // 有效 暂停 ”搜索无效“ ”内容无效“  

                    agList.Add(key);
                    todbnum++;
                    // Rows are written every 20000 keywords, so the list never holds more than
                    // 20000 entities. For example, 45000 rows are written as 20000 and 20000 here,
                    // then the last 5000 after the loop.
                    if (todbnum == 20000)
                    {
                        accDBCommand.AddKeywordToDB(agList, 0);
                        todbnum = 0;
                        agList = null;
                        GC.Collect();
                        agList = new List<OperateInfo>();
                        GC.Collect();
                    }

                }

                // Writes whatever is left after the last full batch. Nothing is written when the
                // row count was an exact multiple of 20000 or the file had no data rows.
                if (agList.Count > 0)
                {
                    accDBCommand.AddKeywordToDB(agList, 0);
                    agList = null;
                    GC.Collect();
                    agList = new List<OperateInfo>();
                    GC.Collect();
                }

            }
        }

        /// <summary>
        /// 将所有数据——创意   上传到数据库
        /// </summary>
        /// <param name="curAccname">账号</param>
        /// <param name="filepath">数据文件路径</param>
        public void CreativeDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            createDBCommand();

            string dateStr = downDate.ToString("yyyyMMddHHmmss");
            string curFile = Function.GetReportFileName(curAccname, "创意", dateStr);

            if (!File.Exists(filepath + "\\" + curFile)) return;

            // 设置编码
            using (StreamReader sr = new StreamReader(filepath + "\\" + curFile, System.Text.Encoding.GetEncoding("utf-8")))
            {
                string s = string.Empty; int i = 0, todbnum = 0;
                List<OperateInfo> agList = new List<OperateInfo>();
                while ((s = sr.ReadLine()) != null)
                {
                    if (i < 2) { i++; continue; }
                    // Columns are split with CLFunction.DevideCSVString here, while the other
                    // importers use string.Split on commas.
                    string[] sArray = NorraTor.Function.CLFunction.DevideCSVString(s);
                    // Column 15 (status) is the highest index read, so at least 16 columns are
                    // needed.
                    if (sArray.Length <= 15)
                        continue;

                    long src1 = -1;
                    // Besides needing a numeric column 0, a row is kept only when column 8 is
                    // search network and the status in column 15 is neither deleted nor disabled;
                    // all of these compare case-insensitively after trimming.
                    if (!long.TryParse(sArray[0], out src1) || sArray[8].ToLower().Trim() != "search network" || sArray[15].ToLower().Trim( )== "deleted" || sArray[15].ToLower().Trim() == "disabled")
                        continue;

                    // PID, UID and ID come from columns 0, 2 and 4; any of them that fails to
                    // parse becomes 0.
                    long src2 = 0;
                    if (!long.TryParse(sArray[0], out src2)) src2 = 0;
                    long des2 = 0;
                    if (!long.TryParse(sArray[2], out des2)) des2 = 0;
                    long des3 = 0;
                    if (!long.TryParse(sArray[4], out des3)) des3 = 0;

                    // The headline is column 10, the descriptions are columns 5 and 6, the display
                    // URL is column 7 and the destination URL is column 9.
                    string text = sArray[10];
                    string creDes1 = sArray[5];
                    string creDes2 = sArray[6];
                    string DestinationUrl = sArray[9];
                    string DisplayUrl = sArray[7];
                    bool stateflag = sArray[15].ToLower().Trim() == "paused";

                    CreativeInfo cre = new CreativeInfo();
                    cre.AccName = curAccname;
                    cre.PID = src2.ToString();
                    cre.UID = des2.ToString();
                    cre.ID = des3.ToString();
                    // Straight and left curly double quotes are trimmed only from both ends of the
                    // headline and descriptions; quotes inside the text are kept.
                    cre.Name = text.Trim('"', '“');
                    cre.Description1 = creDes1.Trim('"', '“');
                    cre.Description2 = creDes2.Trim('"', '“');
                    cre.DestinationUrl = DestinationUrl;
                    cre.DisplayUrl = DisplayUrl;
                    cre.Pause = stateflag.ToString();
                    cre.Status = ""; // ? 没有数据

                    agList.Add(cre);
                    todbnum++;
                    // Uses the same 20000-row batching as the keyword import, with the remainder
                    // written after the loop.
                    if (todbnum == 20000)
                    {
                        accDBCommand.AddCreativeToDB(agList, 0);
                        todbnum = 0;
                        agList = null;
                        GC.Collect();
                        agList = new List<OperateInfo>();
                        GC.Collect();
                    }
                }

                if (agList.Count > 0)
                {
                    accDBCommand.AddCreativeToDB(agList, 0);
                    agList = null;
                    GC.Collect();
                    agList = new List<OperateInfo>();
                    GC.Collect();
                }
            }
        }        
    }
}
