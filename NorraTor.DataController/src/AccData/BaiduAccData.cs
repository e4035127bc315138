/*
 * Downloads the status report files for one account through the account's API client, then loads
 * the downloaded tab-separated files into the database. getAllStatusReport names each target file
 * from the account, a report type name and the download date down to the second. Each
 * DataToDataBase method rebuilds its file name from the same downDate, returns quietly when the
 * file is missing, and reads it as GB2312 text. A header line is read first to locate optional
 * columns. Every later line is split on tabs, stripped of double quotes, turned into an entity by
 * the matching Trans method and written through accDBCommand; keyword and creative rows are
 * written in batches of 20000.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using SEAPICommons.API.baiduV3;
using SEAPICommons.common;
using NorraTor.Entity;

using NorraTor.RENTETIX;

namespace NorraTor.DataController.AccData
{
    class BaiduAccData : BaseAccData , NorraTor.Interface.IAccountTreeData
    {

        /// <summary>
        /// Maps numeric match types and raw status values from keyword and creative rows to the
        /// stored text; it is created once in the constructor and shared by every conversion call.
        /// </summary>
        private BaiduV3APIInfoService seService = null;
        private int se = -1;
        #region  Interface

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaiduAccData()
        {
            seService = new BaiduV3APIInfoService();
        }

        public int SE
        {
            get { return 1; }
            set { se = value; }
        }

        /// <summary>
        /// Fills urls through the account's API client and reports success as true. errMsg is
        /// cleared first and handed by ref to the cache lookup, and a missing account returns false
        /// at once with whatever text the lookup left there.
        /// </summary>
        public bool DownLoad(ref string[] urls, ref string errMsg, string curAccname, DateTime downDate)
        {
            errMsg = string.Empty;
            RENTETIX.RENTETIX apiAuthAccount = RENTETIXCache.GetAPIPro(curAccname.Trim(), ref errMsg);
            if (apiAuthAccount == null) return false;

            // Both date arguments are the current time, so downDate plays no part in this
            // overload.
            OperResult result = apiAuthAccount.clService.GetAllStatusReportFile(ref urls, DateTime.Now, DateTime.Now);
            if (result.Code != SEAPICommons.common.Entity.AGSTATUS.SUCCESS)
            {
                if (result.FailureCollection.Count > 0)
                {
                    // Each failure message is appended on its own line ending in \r\n, so two
                    // failures give two lines of text.
                    foreach (SEAPICommons.common.Entity.OperFailure failure in result.FailureCollection)
                    {
                        errMsg += failure.FailureMessage + "\r\n";
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// 返回-1，表示调用服务器端接口失败
        /// 返回-2，表示报表类型数据不完整
        /// 返回-3，表示无法获取账户的接口信息
        /// 返回1，表示服务器端服务执行成功
        /// 出现异常时返回异常信息
        /// </summary>
        /// <param name="curAccname"></param>
        /// <param name="filepath"></param>
        /// <param name="downDate"></param>
        /// <returns></returns>
        public string DownLoad(string curAccname, string filepath, DateTime downDate, ref string errMsg)
        {
            // errMsg is left untouched here; the outcome is the string code returned by
            // getAllStatusReport, or an exception message.
            return getAllStatusReport(curAccname, filepath, downDate);
        }


        // 重新初始化datatable
        private DataTable reinitDT(string curAccname)
        {
            // Builds the fixed list of report requests: four rows for one account, in the type
            // order 10, 11, 14, 12, which getAllStatusReport turns into download paths in that
            // same order.
            DataTable reportDT = new DataTable();
            reportDT.Columns.Add("AccName");
            reportDT.Columns.Add("Report");
            reportDT.Columns.Add("ReportType");

            DataRow dr = reportDT.NewRow();
            dr["AccName"] = curAccname;
            dr["Report"] = "状态报告";
            dr["ReportType"] = "10";
            reportDT.Rows.Add(dr);

            DataRow dr1 = reportDT.NewRow();
            dr1["AccName"] = curAccname;
            dr1["Report"] = "状态报告";
            dr1["ReportType"] = "11";
            reportDT.Rows.Add(dr1);

            DataRow dr2 = reportDT.NewRow();
            dr2["AccName"] = curAccname;
            dr2["Report"] = "状态报告";
            dr2["ReportType"] = "14";
            reportDT.Rows.Add(dr2);

            DataRow dr3 = reportDT.NewRow();
            dr3["AccName"] = curAccname;
            dr3["Report"] = "状态报告";
            dr3["ReportType"] = "12";
            reportDT.Rows.Add(dr3);
            return reportDT;
        }


        /// <summary>
        /// 返回-1，表示调用服务器端接口失败
        /// 返回-2，表示报表类型数据不完整
        /// 返回-3，表示无法获取账户的接口信息
        /// 返回1，表示服务器端服务执行成功
        /// 出现异常时返回异常信息
        /// Report" ReportType="10">计划类型报告 && Report" ReportType="11">单元类型报告 && Report" ReportType="12">关键词类型报告 && Report="13">Mobile 关键词类型报告 && Report="14">创意类型报告 && Report="16">Video创意类型报告 && Report="15">Local 创意类型报告
        /// </summary>
        /// <param name="curAccname"></param>
        /// <param name="path"></param>
        /// <param name="downDate"></param>
        /// <returns></returns>
        private string getAllStatusReport(string curAccname, string path, DateTime downDate)
        {
            try
            {
                DataTable reportDT = reinitDT(curAccname);
                // Guards the four-row shape that the fixed four-slot downloadurls array below
                // depends on; any other row count yields "-2" before the account is looked up.
                if (reportDT == null || reportDT.Rows.Count != 4)
                {
                    return "-2";
                }

                // This lookup overload takes no error text, so a missing account surfaces only as
                // the code "-3".
                RENTETIX.RENTETIX apiAuthAccount = RENTETIXCache.GetAPIPro(curAccname.Trim());
                if (apiAuthAccount == null)
                {
                    return "-3";
                }

                // The timestamp goes down to the second, so the load methods must be given this
                // very same downDate to rebuild matching file names.
                string datestr = downDate.ToString("yyyyMMddHHmmss");

                string[] downloadurls = new string[4];
                for (int i = 0; i < reportDT.Rows.Count; i++)
                {
                    DataRow MyDataRow = reportDT.Rows[i];

                    // Takes the first settings row whose reportType equals this row's code; if
                    // none exists, indexing [0] throws and the catch below returns the exception
                    // message instead of a numeric code.
                    DataRow rtDr = NorraTor.APISetting.APIRptSettings.BaiduRpt.BaiduReportTypeSettings.Select("reportType='" + MyDataRow["ReportType"].ToString() + "'")[0];

                    string extension = rtDr["reportStatus"].ToString().ToUpper().Trim();
                    // Each path is the target folder plus a file name built from the account, the
                    // settings' reportTypeName and datestr, so downloadurls[i] follows row i of
                    // reportDT.
                    downloadurls[i] = path + "\\" + Common.Function.GetReportFileName(MyDataRow["AccName"].ToString(), rtDr["reportTypeName"].ToString(), datestr);
                }

                // The client receives the four target paths; only its result code is checked, and
                // failure details are not passed back from this method.
                OperResult result = apiAuthAccount.clService.GetAllStatusReportFile(downloadurls, DateTime.Now, DateTime.Now);
                if (result.Code != SEAPICommons.common.Entity.AGSTATUS.SUCCESS)
                {
                    return "-1";
                }

                return "1";
            }
            catch (Exception ex)
            {
                // Callers therefore see either one of the codes "1", "-1", "-2", "-3" or free
                // exception text, and must tell them apart by value.
                return ex.Message;
            }
        }

        public void PlanDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            // Must run before accDBCommand is used further down.
            createDBCommand();

            string datestr = downDate.ToString("yyyyMMddHHmmss");

       
         
             // Rebuilds the name the download stored, from the plan type name and the second-level
             // datestr; a missing file ends the method without touching the database.
             string filename = Common.Function.GetReportFileName(curAccname, "计划", datestr);
            if (!File.Exists(filepath + "\\" + filename))
                return;
            using (StreamReader fileReader = new StreamReader(filepath + "\\" + filename, Encoding.GetEncoding("GB2312")))
            {
                PlanInfo acc = null;
                string[] row = null;
                string txtline = string.Empty;
                int i = 0;
                int negativeWords = -1, exactNegativeWords = -1;
                List<OperateInfo> lstAccInfo = new List<OperateInfo>();
                while ((txtline = fileReader.ReadLine()) != null)
                {
                    row = txtline.Split('\t');

                    // The first line is the header: it fixes the negative word column positions
                    // for every later row and is itself never converted.
                    if (i == 0)
                    {
                        getNegativeIndex(ref negativeWords, ref exactNegativeWords, row);
                        i++;
                        continue;
                    }

                    // Lines with ten or fewer tab fields are skipped, such as blank or truncated
                    // lines.
                    if (row.Length <= 10)
                        continue;

                    row = Function.CLFunction.TrimDoubleQuotationMarks(row);
                    acc = TransPlanData(curAccname, row, negativeWords, exactNegativeWords);
                    lstAccInfo.Add(acc);
                }
                // The download record update and the account name registration happen only when at
                // least one plan row was read; the account is added to AccNameDic only if it is
                // not already a key, so repeated loads add no duplicate.
                if (lstAccInfo.Count > 0)
                {
                    accDBCommand.UpdateDownLoadInfo(curAccname);
                    if (!AccTreeData.AccNameDic.ContainsKey(curAccname))
                    {
                        AccTreeData.AccNameDic.Add(curAccname, curAccname);
                    }
                }
                // Called even when the list is empty.
                accDBCommand.AddPlanToDB(lstAccInfo);
                lstAccInfo = null;
                GC.Collect();
            }

        }

        /// <summary>
        /// Converts one plan row by fixed positions: 0 ID, 1 name, 2 budget, 10 device, 11 price
        /// ratio, 12 pause flag, with the two negative word columns taken from the header indexes.
        /// An unparsable ID or budget becomes 0, and a pause flag other than true or false, in any
        /// letter case, becomes true.
        /// </summary>
        private PlanInfo TransPlanData(string curAccname, string[] planData, int negativeWordsIndex, int exactNegativeWordsIndex)
        {

            PlanInfo acc = new PlanInfo();

            string negativeWords = string.Empty;
            string exactNegativeWords = string.Empty;
            string[] wordsArray = null;

            long id = 0;
            if (!long.TryParse(planData[0], out id))
            {
                id = 0;
            }

            string name = planData[1];

            double budget = 0;
            if (!double.TryParse(planData[2], out budget))
            {
                budget = 0;
            }

            bool isPause = true;
            if (!bool.TryParse(planData[12], out isPause))
            {
                isPause = true;
            }

            int device = -1;
            // On failure int.TryParse writes 0, so device ends up 0 rather than the -1 it started
            // with; the same holds for priceRatio below.
            int.TryParse(planData[10], out device);

            double priceRatio = -1;
            double.TryParse(planData[11], out priceRatio);
            //"AccName|ID|Name|Budget|Pause|NegativeWordsCount|ExactNegativeWordsCount"

            acc.AccName = curAccname;
            acc.ID = id.ToString();
            acc.Name = name;
            acc.Budget = budget.ToString();
            acc.Pause = isPause.ToString();

            // A header without a negativewords column leaves the index at -1, and this read then
            // throws IndexOutOfRangeException.
            negativeWords = planData[negativeWordsIndex];
            if (negativeWords.Contains("||"))
            {
                // Both separator chars are '|', so this splits on every single '|' and drops the
                // empty pieces between doubled ones: "a||b||c" gives 3. Without "||", the field
                // counts 0 when it is "-" and 1 otherwise.
                wordsArray = negativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                acc.NegativeWordsCount = wordsArray.Length;
            }
            else
            {
                if (negativeWords == "-")
                {
                    acc.NegativeWordsCount = 0;
                }
                else
                {
                    acc.NegativeWordsCount = 1;
                }
            }
            acc.NegativeWords = negativeWords;

            wordsArray = null;
            exactNegativeWords = planData[exactNegativeWordsIndex];
            if (exactNegativeWords.Contains("||"))
            {
                // Same counting rule as the negative words: "-" gives 0, a value without "||"
                // gives 1, and "x||y" gives 2.
                wordsArray = exactNegativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                acc.ExactNegativeWordsCount = wordsArray.Length;
            }
            else
            {
                if (exactNegativeWords == "-")
                {
                    acc.ExactNegativeWordsCount = 0;
                }
                else
                {
                    acc.ExactNegativeWordsCount = 1;
                }
            }
            acc.ExactNegativeWords = exactNegativeWords;

            acc.Device = device;
            acc.PriceRatio = priceRatio;

            return acc;
        }


        public void UnitDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            createDBCommand();

            string datestr = downDate.ToString("yyyyMMddHHmmss");

            // Same file lookup as PlanDataToDataBase, using the unit type name and the same
            // second-level datestr.
            string filename = Common.Function.GetReportFileName(curAccname, "单元", datestr);
            if (!File.Exists(filepath + "\\" + filename))
                return;
            using (StreamReader fileReader = new StreamReader(filepath + "\\" + filename, Encoding.GetEncoding("GB2312")))
            {
                UnitInfo acc = null;
                string[] row = null;
                string txtline = string.Empty;
                int i = 0;
                int negativeWords = -1, exactNegativeWords = -1;
                List<OperateInfo> lstAccInfo = new List<OperateInfo>();
                while ((txtline = fileReader.ReadLine()) != null)
                {
                    row = txtline.Split('\t');

                    if (i == 0)
                    {
                        getNegativeIndex(ref negativeWords, ref exactNegativeWords, row);
                        i++;
                        continue;
                    }
                   
                    // Lines with six or fewer fields are skipped.
                    if (row.Length <= 6)
                        continue;

                    row = Function.CLFunction.TrimDoubleQuotationMarks(row);
                    acc = TransUnitData(curAccname, row, negativeWords, exactNegativeWords);
                    lstAccInfo.Add(acc);
                }
                // Unlike the plan load, no download record is updated and the account is not
                // registered; the list is written even when it is empty.
                accDBCommand.AddUnitToDB(lstAccInfo, 0);
                lstAccInfo = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Reads one unit row by position: 0 PID, 1 ID, 2 name, 3 max price, 6 pause flag, plus the
        /// header-located negative word columns. Parse failures give 0 for the IDs and the price,
        /// and true for the pause flag.
        /// </summary>
        private UnitInfo TransUnitData(string curAccname, string[] unitData, int negativeWordsIndex, int exactNegativeWordsIndex)
        {
            UnitInfo acc = new UnitInfo();

            string negativeWords = string.Empty;
            string exactNegativeWords = string.Empty;
            string[] wordsArray = null;

            long pid = 0;
            if (!long.TryParse(unitData[0], out pid))
            {
                pid = 0;
            }

            long id = 0;
            if (!long.TryParse(unitData[1], out id))
            {
                id = 0;
            }

            string name = unitData[2];

            double maxPrice = 0;
            if (!double.TryParse(unitData[3], out maxPrice))
            {
                maxPrice = 0;
            }

            bool isPause = true;
            if (!bool.TryParse(unitData[6], out isPause))
            {
                isPause = true;
            }
            //"AccName|PID|ID|Name|MaxPrice|Pause|NegativeWordsCount|ExactNegativeWordsCount"

            acc.AccName = curAccname;
            acc.PID = pid.ToString();
            acc.ID = id.ToString();
            acc.Name = name;
            acc.MaxPrice = maxPrice.ToString();
            acc.Pause = isPause.ToString();
            // The negative word counting mirrors TransPlanData: "-" counts 0, a value without "||"
            // counts 1, otherwise the count of non-empty pieces between '|' separators.
            negativeWords = unitData[negativeWordsIndex];
            if (negativeWords.Contains("||"))
            {
                wordsArray = negativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                acc.NegativeWordsCount = wordsArray.Length;
            }
            else
            {
                if (negativeWords == "-")
                {
                    acc.NegativeWordsCount = 0;
                }
                else
                {
                    acc.NegativeWordsCount = 1;
                }
            }
            acc.NegativeWords = negativeWords;

            wordsArray = null;
            exactNegativeWords = unitData[exactNegativeWordsIndex];
            if (exactNegativeWords.Contains("||"))
            {
                wordsArray = exactNegativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                acc.ExactNegativeWordsCount = wordsArray.Length;
            }
            else
            {
                if (exactNegativeWords == "-")
                {
                    acc.ExactNegativeWordsCount = 0;
                }
                else
                {
                    acc.ExactNegativeWordsCount = 1;
                }
            }
            acc.ExactNegativeWords = exactNegativeWords;
            return acc;
        }

        public void KeywordDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            createDBCommand();

            string datestr = downDate.ToString("yyyyMMddHHmmss");

            string filename = Common.Function.GetReportFileName(curAccname, "关键词", datestr);
            if (!File.Exists(filepath + "\\" + filename))
                return;
            using (StreamReader fileReader = new StreamReader(filepath + "\\" + filename,System.Text.Encoding.GetEncoding("GB2312")))
            {
                KeyWordInfo acc = null;
                string[] row = null;
                string txtline = string.Empty;
                int i = 0;
                int tempIndex = -1;
                int rowcount = 0;
                List<OperateInfo> lstAccInfo = new List<OperateInfo>();
                while ((txtline = fileReader.ReadLine()) != null)
                {
                    row = txtline.Split('\t');

                    // The header is scanned for a column named temp in any letter case and
                    // padding; without it tempIndex stays -1 and no row is filtered on it.
                    if (i == 0)
                    {
                        for (int j = 0; j < row.Length; j++)
                        {
                            if (row[j].Trim().ToLower() == "temp")
                            {
                                tempIndex = j;
                                break;
                            }
                        }
                        i++;
                        continue;
                    }

                    // A row must reach past the temp column and have more than nine fields;
                    // shorter lines are skipped.
                    if (row.Length <= tempIndex 
                        || row.Length <= 9) //"AccName|PID|UID|ID|Name|MatchType|Price|URL|RealURL|Status|Pause|Quality"
                        continue;

                    // Rows whose temp field is exactly "1" are left out; the check runs on the raw
                    // field, before double quotes are trimmed.
                    if (tempIndex != -1 && row[tempIndex] == "1")
                    {
                        continue;
                    }

                    row = Function.CLFunction.TrimDoubleQuotationMarks(row);
                    acc = TransKeywordData(curAccname, row);
                    lstAccInfo.Add(acc);
                    rowcount++;
                    // After every 20000 converted rows the list is written and replaced, so at
                    // most 20000 entities are held at once; 45000 rows are written as 20000, 20000
                    // and then the final 5000 after the loop.
                    if (rowcount == 20000)
                    {
                        accDBCommand.AddKeywordToDB(lstAccInfo, 0);
                        rowcount = 0;
                        lstAccInfo = null;
                        GC.Collect();
                        lstAccInfo = new List<OperateInfo>();
                        GC.Collect();
                    }
                }
                // Writes the remainder; when the row count is an exact multiple of 20000 the list
                // is empty here and nothing more is written.
                if (lstAccInfo.Count > 0)
                {
                    accDBCommand.AddKeywordToDB(lstAccInfo, 0);
                    lstAccInfo = null;
                    GC.Collect();
                    lstAccInfo = new List<OperateInfo>();
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Maps one keyword row by position: 0 PID, 1 UID, 2 ID, 3 name, 4 price, 5 URL, 6 mobile
        /// destination URL, 7 numeric match type, 8 pause flag, 9 raw status, 10 quality, 12 mobile
        /// quality. Unparsable numbers become 0 and an unparsable pause flag becomes true.
        /// </summary>
        private KeyWordInfo TransKeywordData(string curAccname, string[] kwData)
        {

            KeyWordInfo acc = new KeyWordInfo();

            long pid = 0;
            if (!long.TryParse(kwData[0], out pid))
            {
                pid = 0;
            }

            long uid = 0;
            if (!long.TryParse(kwData[1], out uid))
            {
                uid = 0;
            }

            long id = 0;
            if (!long.TryParse(kwData[2], out id))
            {
                id = 0;
            }

            string name = kwData[3];

            int intMatchType = -1;
            int.TryParse(kwData[7], out intMatchType);

            // An unparsable match type reaches the service as 0, since int.TryParse writes 0 on
            // failure.
            string matchType = seService.GetAGMatchType(intMatchType);

            double price = 0;
            if (!double.TryParse(kwData[4], out price))
            {
                price = 0;
            }

            string url = kwData[5];
            // RealURL holds the decoded form of the same URL field; both are stored.
            string realUrl = Common.Function.DecodeURL(url);

            bool isPause = true;
            if (!bool.TryParse(kwData[8], out isPause))
            {
                isPause = true;
            }

            int quality = 0;
            int.TryParse(kwData[10], out quality);

            string mobileDestinationUrl = kwData[6];
            int mobilequality = 0;
            int.TryParse(kwData[12], out mobilequality);

            acc.AccName = curAccname;
            acc.PID = pid.ToString();
            acc.UID = uid.ToString();
            acc.ID = id.ToString();
            acc.Name = name;
            acc.MatchType = matchType;
            acc.Price = price.ToString();
            acc.URL = url;
            acc.RealURL = realUrl;
            acc.MobileDestinationUrl = mobileDestinationUrl;
            acc.Mobilequality = mobilequality;
            acc.Pause = isPause.ToString();
            acc.Quality = quality.ToString();
            // The raw status text is translated by seService, in the same way as the match type.
            acc.Status = seService.GetKeywordStatus(kwData[9]);
            return acc;
        }


        public void CreativeDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            createDBCommand();

            string datestr = downDate.ToString("yyyyMMddHHmmss");

            string filename = Common.Function.GetReportFileName(curAccname, "创意", datestr);
            if (!File.Exists(filepath + "\\" + filename))
                return;
            using (StreamReader fileReader = new StreamReader(filepath + "\\" + filename, System.Text.Encoding.GetEncoding("GB2312")))
            {
                CreativeInfo acc = null;
                string[] row = null;
                string txtline = string.Empty;
                int i = 0;
                int tempIndex = -1;
                int rowcount = 0;
                List<OperateInfo> lstAccInfo = new List<OperateInfo>();
                while ((txtline = fileReader.ReadLine()) != null)
                {
                    row = txtline.Split('\t');

                    if (i == 0)
                    {
                        for (int j = 0; j < row.Length; j++)
                        {
                            if (row[j].Trim().ToLower() == "temp")
                            {
                                tempIndex = j;
                                break;
                            }
                        }
                        i++;
                        continue;
                    }

                    // Same header and temp filtering as the keyword load, but here a row needs
                    // more than eight fields.
                    if (row.Length <= tempIndex ||
                        row.Length <= 8) //"AccName|PID|UID|ID|Name|Description1|Description2|DestinationUrl|DlaySchedule|Pause|Status"
                        continue;
                    if (tempIndex != -1 && row[tempIndex] == "1")
                    {
                        continue;
                    }


                    row = Function.CLFunction.TrimDoubleQuotationMarks(row);
                    acc = TransCreativeData(curAccname, row);
                    lstAccInfo.Add(acc);
                    rowcount++;
                    // Batched by 20000 rows with a final remainder write, as in
                    // KeywordDataToDataBase.
                    if (rowcount == 20000)
                    {
                        accDBCommand.AddCreativeToDB(lstAccInfo, 0);
                        rowcount = 0;
                        lstAccInfo = null;
                        GC.Collect();
                        lstAccInfo = new List<OperateInfo>();
                        GC.Collect();
                    }
                }

                if (lstAccInfo.Count > 0)
                {
                    accDBCommand.AddCreativeToDB(lstAccInfo, 0);
                    lstAccInfo = null;
                    GC.Collect();
                    lstAccInfo = new List<OperateInfo>();
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Reads one creative row by position: 0 PID, 1 UID, 2 ID, 3 name, 4 and 5 descriptions, 6
        /// destination URL, 7 display URL, 8 and 9 the mobile URLs, 10 pause flag, 11 raw status
        /// mapped through seService. Failed ID parses give 0 and a failed pause parse gives true.
        /// </summary>
        private CreativeInfo TransCreativeData(string curAccname, string[] data)
        {
            CreativeInfo acc = new CreativeInfo();

            long pid = 0;
            if (!long.TryParse(data[0], out pid))
            {
                pid = 0;
            }

            long uid = 0;
            if (!long.TryParse(data[1], out uid))
            {
                uid = 0;
            }

            long id = 0;
            if (!long.TryParse(data[2], out id))
            {
                id = 0;
            }

            string name = data[3];
            string description1 = data[4];
            string description2 = data[5];
            string destinationUrl = data[6];
            string displayUrl = data[7];
            string mobileDestinationUrl = data[8];
            string mobileDisplayUrl = data[9];
            bool isPause = true;
            if (!bool.TryParse(data[10], out isPause))
            {
                isPause = true;
            }

            string status = seService.GetCreativeStatus(data[11]);
            //"AccName|PID|UID|ID|Name|Description1|Description2|DestinationUrl|DlaySchedule|Pause|Status"

            acc.AccName = curAccname;
            acc.PID = pid.ToString();
            acc.UID = uid.ToString();
            acc.ID = id.ToString();
            acc.Name = name;
            acc.Description1 = description1;
            acc.Description2 = description2;
            acc.DestinationUrl = destinationUrl;
            acc.DisplayUrl = displayUrl;
            acc.MobileDestinationUrl = mobileDestinationUrl;
            acc.MobileDisplayUrl = mobileDisplayUrl;
            acc.Pause = isPause.ToString();
            acc.Status = status;
            return acc;
        }

        #endregion


        //计算搜索引擎账系统的推广计划和报错文件的列表不一致，需要按照文件的顺序进行一一对应的计算
        private void getNegativeIndex(ref int negativeWords, ref int exactNegativeWords, string[] data)
        {
            // Header names are lowercased but not trimmed before comparing, so a name with
            // surrounding spaces is not found. If a name repeats, the last such column wins, and a
            // missing name leaves the caller's starting value of -1 unchanged.
            for (int i = 0; i < data.Length; i++)
            {
                if ("negativewords" == data[i].ToLower())
                {
                    negativeWords = i;
                }
                if ("exactnegativewords" == data[i].ToLower())
                {
                    exactNegativeWords = i;
                }
            }
        }
    }
}
