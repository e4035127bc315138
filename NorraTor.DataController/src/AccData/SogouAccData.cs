/*
 * Downloads account status reports through an API handle taken from RENTETIXCache, then imports
 * four local report files (campaigns, ad groups, keywords, creatives) into the database through
 * the inherited accDBCommand. The second DownLoad overload builds the target file names from the
 * account name and downDate stamped as yyyyMMddHHmmss, and each loader rebuilds its own name from
 * the same two values, so a caller must pass the same downDate to the download and to every
 * loader. Each loader calls createDBCommand before touching accDBCommand, skips the header line,
 * parses rows with TryParse defaults into entity objects and hands lists to accDBCommand. Campaign
 * and ad group loaders find their negative keyword columns from the header through two helpers;
 * keyword and creative loaders use fixed positions and write in batches of 20000.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorraTor;
using NorraTor.Common;
using NorraTor.RENTETIX;
using NorraTor.Interface;
using NorraTor.Function;
using NorraTor.Entity;
using System.IO;
using SpreadsheetGear;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SEAPICommons.API.sogou;
using System.Web;

namespace NorraTor.DataController.AccData
{
    /// <summary>
    /// Implements IAccountTreeData on top of BaseAccData; createDBCommand and accDBCommand come
    /// from the base class and are used by all four loaders.
    /// </summary>
    class SogouAccData : BaseAccData,IAccountTreeData
    {
        /// <summary>
        /// Used by the keyword and creative loaders to turn report codes and status text into the
        /// values stored on the entities.
        /// </summary>
        SEAPICommons.API.sogou.SogouAPIInfoService seService = null;
        public SogouAccData()
            : base()
        {
            // One service instance is created per SogouAccData and shared by every loader call on
            // it.
            seService = new SogouAPIInfoService();

        }
        private int se = -1;
        public int SE
        {
            // The getter always returns 3; a value set here is stored but never read back.
            get { return 3; }
            set { se = value; }
        }

        #region 数据下载
        /// <summary>
        /// Reports errors through errMsg; urls receives the file paths from the service. downDate
        /// is not used, and the report always covers the current date.
        /// </summary>
        public bool DownLoad(ref string[] urls, ref string errMsg, string curAccname, DateTime downDate)
        {
            // Cleared first, so on failure errMsg holds only messages produced during this call.
            errMsg = string.Empty;
            // The account name is trimmed before the cache lookup, so surrounding spaces do not
            // change which API handle is found; a null name throws here.
            RENTETIX.RENTETIX api = RENTETIXCache.GetAPIPro(curAccname.Trim(), ref errMsg);
            if (api == null)
            {
                // errMsg keeps whatever GetAPIPro wrote when it found no handle.
                return false;
            }
            else
            {
                // Start and end are both the current time, so the request asks for status reports
                // as of now.
                SEAPICommons.common.OperResult result = api.clService.GetAllStatusReportFile(ref urls, DateTime.Now, DateTime.Now);
                //下载失败则不执行剩余操作，并提示用户
                if (result.Code != (SEAPICommons.common.Entity.AGSTATUS)0)
                {
                    // A non-zero code with an empty failure collection appends nothing, and the
                    // method still returns false.
                    if (result.FailureCollection.Count > 0)
                    {
                        // Each failure message is followed by CRLF, so three failures give three
                        // lines.
                        foreach (OperFailure failure in result.FailureCollection)
                        {
                            errMsg += failure.FailureMessage + "\r\n";
                        }
                    }

                    return false;
                }

                // On success urls holds whatever the service assigned to the ref argument.
                return true;
            }
        }
        /// <summary>
        /// The file names must match the ones built by the loaders below from the same account and
        /// downDate, or those loaders find no file and return.
        /// </summary>
        public string DownLoad(string curAccname, string filepath, DateTime downDate,ref string errMsg)
        {
            // The same timestamp format is used by every loader, so one downDate ties the download
            // to all four imports.
            string downdate = downDate.ToString("yyyyMMddHHmmss");
            // Five entries: the archive path first, then the campaign, ad group, keyword and
            // creative report paths in that order.
            string[] url = new string[5];

            // Paths are joined with a plain "\\" concatenation, so filepath is used as given.
            url[0] = filepath + "\\download.zip";
            // The type labels passed here are the same ones each loader passes to
            // GetReportFileName.
            url[1] = filepath + "\\" + NorraTor.Common.Function.GetReportFileName(curAccname, "计划", downdate);
            url[2] = filepath + "\\" + NorraTor.Common.Function.GetReportFileName(curAccname, "单元", downdate);
            url[3] = filepath + "\\" + NorraTor.Common.Function.GetReportFileName(curAccname, "关键词", downdate);
            url[4] = filepath + "\\" + NorraTor.Common.Function.GetReportFileName(curAccname, "创意", downdate);


            // On failure errMsg is filled by GetAPIPro and "-1" is returned.
            RENTETIX.RENTETIX api = RENTETIXCache.GetAPIPro(curAccname, ref errMsg);
            // Unlike the other overload, errMsg is not cleared here, so failure messages are
            // appended to whatever text the caller passed in.
            if (api == null)
            {
                return "-1";
            }
            // The path array is passed by value here, unlike the ref array of the first overload.
            SEAPICommons.common.OperResult result = api.clService.GetAllStatusReportFile(url, DateTime.Now, DateTime.Now);
            //下载失败则不执行剩余操作，并提示用户
            if (result.Code != (SEAPICommons.common.Entity.AGSTATUS)0)
            {
                if (result.FailureCollection.Count > 0)
                {
                    foreach (OperFailure failure in result.FailureCollection)
                    {
                        errMsg += failure.FailureMessage + "\r\n";
                    }
                }

                // Returns "-1" on failure and "1" on success, as strings.
                return "-1";
            }

            // Callers compare against the strings "1" and "-1", not a bool.
            return "1";
        }

        #region 加载数据入库操作

        /// <summary>
        /// Reads the campaign report for the account and stamp, builds one PlanInfo per data row
        /// and writes them with a single AddPlanToDB call; a missing file returns without writing
        /// anything.
        /// </summary>
        public void PlanDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
             // accDBCommand is used further down, so this must run before any database call.
             createDBCommand();

            #region 读取本地准备导入的数据文件

            // Both indexes start at -1 and are set only if the header has matching column names.
            int negativeWordsInt = -1;
            int exactNegativeWordsInt = -1;
            string negativeWords = string.Empty;
            string exactNegativeWords = string.Empty;
            string[] negativeWordsArray = null;

            // The stamp includes seconds, so downloads a second apart produce different file
            // names.
            string downdate = downDate.ToString("yyyyMMddHHmmss");
            string fileName_plan = NorraTor.Common.Function.GetReportFileName(curAccname, "计划", downdate);

            // Nothing is imported when the file is absent; the caller gets no signal besides the
            // unchanged database.
            if (!File.Exists(filepath + "\\" + fileName_plan))
            {
                return;
            }

            // Report files are read as GB2312; another encoding would garble the Chinese names and
            // headers.
            using (StreamReader sr = new StreamReader(filepath + "\\" + fileName_plan,Encoding.GetEncoding("GB2312")))
            {
                // count only tells the header line apart from data lines; it is incremented once
                // and never again.
                string strLine = string.Empty;
                int count = 0;
                // Typed as OperateInfo so it can be passed to AddPlanToDB; PlanInfo objects are
                // added to it.
                List<OperateInfo> planInfoList = new List<OperateInfo>();
                while ((strLine = sr.ReadLine()) != null)
                {
                    // A plain comma split: quoted fields are not handled here, unlike the
                    // CSV-aware split in the creative loader.
                    string[] strArr = strLine.Split(',');

                    // The first line is the header, used only to find the negative keyword column
                    // positions.
                    if (count == 0)
                    {
                        // The header is read once; the indexes found here hold for every following
                        // row.
                        getNegativeIndex_plan(ref negativeWordsInt,ref exactNegativeWordsInt, strArr);
                        count++;
                    }
                    else
                    {
                        // Rows with 11 or fewer fields are skipped because field 11 holds the
                        // pause flag.
                        if (strArr.Length <= 11)
                        { continue; }
                        // Reset per row so a split result from the previous row is never reused.
                        negativeWordsArray = null;
                        
                        #region 获取行信息
                        long idTemp = 0;
                        // A non-numeric ID becomes 0 and is stored as "0".
                        if (!long.TryParse(strArr[0], out idTemp))
                            idTemp = 0;
                        string planNameTemp = strArr[1];
                        double budgetTemp = 0.0;
                        // Parsed with the current culture; "100.50" is stored as "100.5" after the
                        // round trip through double.
                        if (!double.TryParse(strArr[2], out budgetTemp))
                            budgetTemp = 0;
                        // bool.TryParse sets the out value to false on failure, which is why it is
                        // reset to true below; "True" or "false" parse, while "1" fails and counts
                        // as paused.
                        bool pauseTemp = true;

                        // A pause value that is missing or not a bool counts as paused.
                        if (!bool.TryParse(strArr[11], out pauseTemp))
                        {
                            pauseTemp = true;
                        }
                        #endregion

                        PlanInfo planInfo = new PlanInfo();
                        planInfo.AccName = curAccname;
                        // Stored from the parsed long, so leading zeros are dropped: "007" is
                        // stored as "7".
                        planInfo.ID = idTemp.ToString();
                        planInfo.Name = planNameTemp;
                        planInfo.Budget = budgetTemp.ToString();
                        // Pause is stored as the text "True" or "False".
                        planInfo.Pause = pauseTemp.ToString();

                        // If the header had no negative keyword column, the index stays -1 and
                        // this throws.
                        negativeWords = strArr[negativeWordsInt];
                        if (negativeWords.Contains("||"))
                        {
                            // The separator is "||", but Split takes single '|' characters;
                            // removing empty entries keeps "a||b" at 2 words.
                            negativeWordsArray = negativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                            // For example "a||b||c" gives 3 words.
                            planInfo.NegativeWordsCount = negativeWordsArray.Length;
                        }
                        else
                        {
                            // Without "||" the cell holds at most one word: empty gives 0, any
                            // text gives 1.
                            if (string.IsNullOrEmpty(negativeWords))
                            {
                                planInfo.NegativeWordsCount = 0;
                            }
                            else
                            {
                                // A cell like "a|b", with single bars only, has no "||" and
                                // therefore counts as 1.
                                planInfo.NegativeWordsCount = 1;
                            }                           
                        }
                        // The raw cell text is stored, not the split words.
                        planInfo.NegativeWords = negativeWords;
                        negativeWordsArray = null;

                        // The exact negative column index also comes from the header lookup.
                        exactNegativeWords = strArr[exactNegativeWordsInt];
                        if (exactNegativeWords.Contains("||"))
                        {
                            // The same array variable is reused for the exact negative words of
                            // this row.
                            negativeWordsArray = exactNegativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                            planInfo.ExactNegativeWordsCount = negativeWordsArray.Length;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(exactNegativeWords))
                            {
                                planInfo.ExactNegativeWordsCount = 0;
                            }
                            else
                            {
                                planInfo.ExactNegativeWordsCount = 1;
                            }
                        }
                        planInfo.ExactNegativeWords = exactNegativeWords;
                        // Only rows that reach here are counted for the update below.
                        planInfoList.Add(planInfo);
                    }
                }
                // Download info and the account name entry are updated only when at least one
                // campaign row was read.
                if(planInfoList.Count>0)
                {
                    // Runs only when the file had at least one usable row.
                    accDBCommand.UpdateDownLoadInfo(curAccname);
                    
                    // The key check keeps a repeated import of the same account from throwing on a
                    // duplicate key.
                    if (!AccTreeData.AccNameDic.ContainsKey(curAccname))
                    {
                        AccTreeData.AccNameDic.Add(curAccname, curAccname);
                    }
                }
                // Called even when the list is empty.
                accDBCommand.AddPlanToDB(planInfoList);
                // The list reference is cleared and a full collection forced once the rows have
                // been handed off.
                planInfoList = null;
                GC.Collect();
            }
            #endregion
        }

        /// <summary>
        /// Same flow as the campaign loader with ad group columns, but it neither updates download
        /// info nor the account name dictionary, and writes all rows in one AddUnitToDB call.
        /// </summary>
        public void UnitDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            // Must precede the AddUnitToDB call at the end.
            createDBCommand();
            #region 读取本地准备导入的数据文件

            int negativeWordsInt = -1;
            int exactNegativeWordsInt = -1;
            string negativeWords = string.Empty;
            string exactNegativeWords = string.Empty;
            string[] negativeWordsArray = null;

            string downdate = downDate.ToString("yyyyMMddHHmmss");
            // The "单元" label matches the second report path built by the download method.
            string fileName_unit = NorraTor.Common.Function.GetReportFileName(curAccname, "单元", downdate);

            if (!File.Exists(filepath + "\\" + fileName_unit))
            {
                return;
            }

            using (StreamReader sr = new StreamReader(filepath + "\\" + fileName_unit,Encoding.GetEncoding("GB2312")))
            {
                string strLine = string.Empty;
                int count = 0;
                List<OperateInfo> unitInfoList = new List<OperateInfo>();
                while ((strLine = sr.ReadLine()) != null)
                {
                    string[] strArr = strLine.Split(',');

                    if (count == 0)
                    {
                        // Ad group headers use their own column names, so a separate lookup is
                        // used.
                        getNegativeIndex_unit(ref negativeWordsInt, ref exactNegativeWordsInt, strArr);
                        count++;
                    }
                    else
                    {
                        // Rows with 6 or fewer fields are skipped because field 6 holds the pause
                        // flag.
                        if (strArr.Length <= 6)
                        { continue; }

                        // Reset per row, as in the campaign loader.
                        negativeWordsArray = null;

                        #region 获取行信息
                        long pidTemp = 0;
                        // Field 0 is stored as the parent ID and field 1 as the ad group's own ID;
                        // either falls back to 0 when not numeric.
                        if (!long.TryParse(strArr[0], out pidTemp))
                            pidTemp = 0;
                        long idTemp = 0;
                        if (!long.TryParse(strArr[1], out idTemp))
                            idTemp = 0;
                        string unitNameTemp = strArr[2];
                        double maxTemp = 0.0;
                        // Field 3 becomes MaxPrice; fields 4 and 5 are not read.
                        if (!double.TryParse(strArr[3], out maxTemp))
                            maxTemp = 0;
                        bool pauseTemp = true;

                        // Failed parsing leaves false, so the reset to true is needed for bad
                        // values to count as paused.
                        if (!bool.TryParse(strArr[6], out pauseTemp))
                        {
                            pauseTemp = true;
                        }
                        #endregion

                        UnitInfo unitInfo = new UnitInfo();
                        unitInfo.AccName = curAccname;
                        unitInfo.PID = pidTemp.ToString();
                        unitInfo.ID = idTemp.ToString();
                        unitInfo.Name = unitNameTemp;
                        unitInfo.MaxPrice = maxTemp.ToString();
                        unitInfo.Pause = pauseTemp.ToString();

                        // A header without the negative keyword column leaves the index at -1 and
                        // this lookup throws.
                        negativeWords = strArr[negativeWordsInt];
                        if (negativeWords.Contains("||"))
                        {
                            negativeWordsArray = negativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                            unitInfo.NegativeWordsCount = negativeWordsArray.Length;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(negativeWords))
                            {
                                unitInfo.NegativeWordsCount = 0;
                            }
                            else
                            {
                                unitInfo.NegativeWordsCount = 1;
                            }
                            
                        }
                        unitInfo.NegativeWords = negativeWords;
                        negativeWordsArray = null;

                        // Same counting rule for the exact negative words: "||" splits, otherwise
                        // empty gives 0 and any text 1.
                        exactNegativeWords = strArr[exactNegativeWordsInt];
                        if (exactNegativeWords.Contains("||"))
                        {
                            negativeWordsArray = exactNegativeWords.Split(new char[] { '|', '|' }, StringSplitOptions.RemoveEmptyEntries);
                            unitInfo.ExactNegativeWordsCount = negativeWordsArray.Length;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(exactNegativeWords))
                            {
                                unitInfo.ExactNegativeWordsCount = 0;
                            }
                            else
                            {
                                unitInfo.ExactNegativeWordsCount = 1;
                            }
                        }
                        unitInfo.ExactNegativeWords = exactNegativeWords;

                        unitInfoList.Add(unitInfo);
                    }
                }
                // Called even when no rows were read, with an empty list.
                accDBCommand.AddUnitToDB(unitInfoList,0);
                unitInfoList = null;
                GC.Collect();
            }
            #endregion
        }

        /// <summary>
        /// Reads the keyword report with fixed column positions (no header lookup) and writes
        /// KeyWordInfo rows to the database in batches.
        /// </summary>
        public void KeywordDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            // Must run before the first AddKeywordToDB call inside the loop.
            createDBCommand();

            #region 读取本地准备导入的数据文件
            string downdate = downDate.ToString("yyyyMMddHHmmss");
            string fileName_word = NorraTor.Common.Function.GetReportFileName(curAccname, "关键词", downdate);

            if (!File.Exists(filepath + "\\" + fileName_word))
            {
                return;
            }

            using (StreamReader sr = new StreamReader(filepath + "\\" + fileName_word,Encoding.GetEncoding("GB2312")))
            {
                string strLine = string.Empty;
                int count = 0;
                // Counts rows added since the last batch write, not rows in the whole file.
                int downloadCount = 0;
                List<OperateInfo> wordInfoList = new List<OperateInfo>();
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (count == 0)
                    {
                        count++;
                    }
                    else
                    {
                        // Plain comma split; a comma inside a field shifts every later column.
                        string[] strArr = strLine.Split(new char[] { ',' });

                        // Rows with 10 or fewer fields are skipped because field 10 (quality) is
                        // read below.
                        if (strArr.Length <= 10)
                        { continue; }
                        string negativeWords = "";

                        #region 获取行信息


                        // Field 0 is stored as PID and field 1 as UID; both fall back to 0.
                        long adgroupid = 0;
                        if (!long.TryParse(strArr[0], out adgroupid))
                            adgroupid = 0;
                        long accountid = 0;
                        if (!long.TryParse(strArr[1], out accountid))
                            accountid = 0;
                        long idTemp = 0;
                        if (!long.TryParse(strArr[2], out idTemp))
                            idTemp = 0;
                        string kWTemp = strArr[3];
                        int qianWangMatchType = -1;
                        // A match type that does not parse becomes 0, because TryParse overwrites
                        // the -1 default.
                        int.TryParse(strArr[7], out qianWangMatchType);
                        // The numeric code is turned into the match type text stored on the
                        // keyword.
                        string apiMatchType = seService.GetAGMatchType(qianWangMatchType);
                        double priceTemp = 0;
                        // Price comes from field 4, parsed with the current culture; field 6 is
                        // not read.
                        if (!double.TryParse(strArr[4], out priceTemp))
                            priceTemp = 0;
                        string urlTemp = strArr[5];
                        // The raw URL is kept in URL and the decoded form in RealURL.
                        string realUrl = NorraTor.Common.Function.DecodeURL(urlTemp);
                        bool pauseTemp = true;

                        // Field 8 holds the pause flag; failed parsing counts as paused.
                        if (!bool.TryParse(strArr[8], out pauseTemp))
                        { pauseTemp = true; }

                        //添加关键词质量列
                        float quality = 0;
                        // A quality that does not parse stays 0.
                        float.TryParse(strArr[10], out quality);
                        // Quality is cut to a whole number, so 7.9 is stored as 7.
                        int iQuality = (int)quality;
                        #endregion

                        KeyWordInfo kWInfo = new KeyWordInfo();
                        kWInfo.AccName = curAccname;
                        kWInfo.PID = adgroupid.ToString();
                        kWInfo.UID = accountid.ToString();
                        kWInfo.ID = idTemp.ToString();
                        kWInfo.Name = kWTemp;
                        kWInfo.MatchType = apiMatchType;
                        kWInfo.Price = priceTemp.ToString();
                        kWInfo.URL = urlTemp;
                        kWInfo.RealURL = realUrl;
                        kWInfo.Pause = pauseTemp.ToString();
                        // 搜狗质量改造：新增关键词质量列
                        kWInfo.Quality = iQuality.ToString();
                        // Field 9 holds the status text, mapped through the service.
                        kWInfo.Status = seService.GetKeywordStatus(strArr[9]);

                        wordInfoList.Add(kWInfo);
                        downloadCount += 1;
                        // Keywords are written in batches of 20000 so the whole file is never held
                        // in memory; the last part is written after the loop.
                        if (downloadCount == 20000)
                        {
                            // Each call gets at most 20000 rows; with 45000 rows there are writes
                            // of 20000 and 20000 here, then 5000 after the loop.
                            accDBCommand.AddKeywordToDB(wordInfoList,0);
                            downloadCount = 0;
                            wordInfoList = null;
                            GC.Collect();
                            // A fresh list is started so the rows already written are not sent
                            // again.
                            wordInfoList = new List<OperateInfo>();
                            GC.Collect();
                        }

                    }
                }
                // With exactly 40000 rows both writes happen inside the loop and this guard skips
                // an empty final write.
                if (wordInfoList.Count > 0)
                {
                    accDBCommand.AddKeywordToDB(wordInfoList,0);
                    wordInfoList = null;
                    GC.Collect();
                    wordInfoList = new List<OperateInfo>();
                    GC.Collect();
                }
            }
            #endregion
        }

        /// <summary>
        /// Reads the creative report, splitting each line with the CSV-aware splitter, and writes
        /// CreativeInfo rows in batches of 20000.
        /// </summary>
        public void CreativeDataToDataBase(DateTime downDate, string curAccname, string filepath)
        {
            // Must run before any AddCreativeToDB call.
            createDBCommand();

            #region 读取本地准备导入的数据文件

            string downdate = downDate.ToString("yyyyMMddHHmmss");
            string fileName_creative = NorraTor.Common.Function.GetReportFileName(curAccname, "创意", downdate);

            if (!File.Exists(filepath + "\\" + fileName_creative))
            {
                return;
            }

            using (StreamReader sr = new StreamReader(filepath + "\\" + fileName_creative,Encoding.GetEncoding("GB2312")))
            {
                string strLine = string.Empty;
                int count = 0;
                int downloadCount = 0;
                List<OperateInfo> creativeInfoList = new List<OperateInfo>();
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (count == 0)
                    {
                        count++;
                    }
                    else
                    {
                        // Creative text can contain commas, so this line is split with a CSV-aware
                        // splitter instead of a plain Split(',').
                        string[] strArr = NorraTor.Function.CLFunction.DevideCSVString(strLine);

                        // Rows with 12 or fewer fields are skipped because field 12 (status) is
                        // read below.
                        if (strArr.Length <= 12)
                        { continue; }
                        // Fields 0, 1 and 2 become PID, UID and ID, each falling back to 0.
                        long adgroupid = 0;
                        if (!long.TryParse(strArr[0], out adgroupid))
                            adgroupid = 0;
                        long accountid = 0;
                        if (!long.TryParse(strArr[1], out accountid))
                            accountid = 0;
                        long idTemp = 0;
                        if (!long.TryParse(strArr[2], out idTemp))
                            idTemp = 0;
                        // Field 3 is not read; fields 4 to 8 hold the title, two descriptions,
                        // destination URL and display URL; fields 9 and 10 are not read.
                        string creativeName = strArr[4];
                        string creativeDes1 = strArr[5];
                        string creativeDes2 = strArr[6];
                        string destinationUrl = strArr[7];
                        string displayUrl = strArr[8];
                        bool pauseTemp = true;
                        // Field 11 holds the pause flag; failed parsing counts as paused.
                        if (!bool.TryParse(strArr[11], out pauseTemp))
                        { pauseTemp = true; }

                        //搜狗创意改造 新增状态
                        string AGStatus = seService.GetCreativeStatus(strArr[12]); 

                        CreativeInfo creativeInfo = new CreativeInfo();
                        creativeInfo.AccName = curAccname;
                        creativeInfo.PID = adgroupid.ToString();
                        creativeInfo.UID = accountid.ToString();
                        creativeInfo.ID = idTemp.ToString();
                        // Surrounding ASCII and Chinese opening quote marks are removed from the
                        // creative text.
                        creativeInfo.Name = creativeName.Trim('"', '“');
                        // Trim removes those two characters from both ends, so a closing ” at the
                        // end of a value is kept.
                        creativeInfo.Description1 = creativeDes1.Trim('"', '“');
                        creativeInfo.Description2 = creativeDes2.Trim('"', '“');
                        // URLs are stored as read, without the decoding used in the keyword
                        // loader.
                        creativeInfo.DestinationUrl = destinationUrl;
                        creativeInfo.DisplayUrl = displayUrl;
                        creativeInfo.Pause = pauseTemp.ToString();
                        creativeInfo.Status = AGStatus;

                        creativeInfoList.Add(creativeInfo);
                        downloadCount += 1;
                        // Creatives are also written in batches of 20000, and the remainder is
                        // written after the loop.
                        if (downloadCount == 20000)
                        {
                            // Same batching as the keyword loader: 20000 rows per call, counter
                            // reset afterwards.
                            accDBCommand.AddCreativeToDB(creativeInfoList,0);
                            downloadCount = 0;
                            creativeInfoList = null;
                            GC.Collect();
                            creativeInfoList = new List<OperateInfo>();
                            GC.Collect();

                        }

                        #endregion
                    }
                }
                // Writes the remainder; skipped when the row count was an exact multiple of 20000.
                if (creativeInfoList.Count > 0)
                {
                    accDBCommand.AddCreativeToDB(creativeInfoList,0);
                    creativeInfoList = null;
                    GC.Collect();
                    creativeInfoList = new List<OperateInfo>();
                    GC.Collect();
                }
            }
      }
        #endregion
      #endregion


      #region 辅助判断
        /// <summary>
        /// Finds header columns by exact name; if a name appears twice the last match wins, and if
        /// it is missing the index stays unchanged, -1 as the loaders pass it.
        /// </summary>
        private void getNegativeIndex_plan(ref int negativeWords,ref int exactNegativeWords, string[] data)
        {
            // Cells are compared after ToLower without trimming, so a header cell with surrounding
            // spaces is not found.
            for (int i = 0; i < data.Length; i++)
            {
                // The else-if means one header cell can set at most one of the two indexes.
                if ("否定关键词列表" == data[i].ToLower())
                {
                    negativeWords = i;
                }
                else if ("精确否定关键词列表" == data[i].ToLower())
                {
                    exactNegativeWords = i;
                }
            }
        }
        /// <summary>
        /// Same header lookup as for campaigns, using the ad group column names.
        /// </summary>
        private void getNegativeIndex_unit(ref int negativeWords, ref int exactNegativeWords, string[] data)
        {
            // Same comparison rules as the campaign lookup: no trimming, last match wins, missing
            // names leave the index unchanged.
            for (int i = 0; i < data.Length; i++)
            {
                if ("推广组否定关键词" == data[i].ToLower())
                {
                    negativeWords = i;
                }
                else if ("推广组精确否定关键词" == data[i].ToLower())
                {
                    exactNegativeWords = i;
                }
            }
        }
      #endregion
  }
}
