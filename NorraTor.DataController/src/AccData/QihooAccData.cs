/*
 * Loads one account's downloaded report file into the local database. DownLoad gets report file
 * URLs from the account's cached API object. PlanDataToDataBase then reads the saved CSV and sorts
 * each row into a plan, unit, negative-keyword, keyword or creative record by which columns are
 * filled. Plans and units are indexed by name so later rows can take their parent IDs and a unit's
 * price, so parents must come before their children in the file. Records go through accDBCommand
 * in batches, with queued plans and units written before each child batch.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using NorraTor.Entity;
using NorraTor.Interface;
using NorraTor.DDL;
using NorraTor.Function;
using NorraTor.RENTETIX;
using SEAPICommons.API.qihoo;
using SEAPICommons.common;
using SEAPICommons.common.Entity;

namespace NorraTor.DataController.AccData
{
    class QihooAccData : BaseAccData, IAccountTreeData
    {
        private QihooAPIInfoService seService = null;
        private int se = -1;
         public QihooAccData()
        {
            seService = new QihooAPIInfoService();
        }

        #region IAccountTreeData 成员

         public int SE
         {
             get
             {
                 return 10;
             }
             set
             {
                 se = value;
             }
         }

         /// <summary>
         /// Fills urls through the ref parameter from the API object cached under the trimmed
         /// account name. Returns false when no API object is found, with errMsg left as the cache
         /// lookup set it. Also returns false when the call does not report AGSTATUS.SUCCESS, after
         /// appending each failure message and a CRLF to errMsg.
         /// </summary>
         public bool DownLoad(ref string[] urls, ref string errMsg, string curAccname, DateTime downDate)
         {
             errMsg = string.Empty;
             NorraTor.RENTETIX.RENTETIX apiPro = NorraTor.RENTETIX.RENTETIXCache.GetAPIPro(curAccname.Trim(), ref errMsg);
             if (apiPro == null)
             {
                 return false;
             }
             OperResult result = apiPro.clService.GetAllStatusReportFile(ref urls, DateTime.Now, DateTime.Now);
             if (result.Code != AGSTATUS.SUCCESS)
             {
                 if (result.FailureCollection.Count > 0)
                 {
                     foreach (OperFailure failure in result.FailureCollection)
                     {
                         errMsg = errMsg + failure.FailureMessage + "\r\n";
                     }
                 }
                 return false;
             }
             return true;
         }

         public string DownLoad(string curAccname, string filepath, DateTime downDate, ref string errMsg)
         {
             return null;
         }
         /// <summary>
         /// All record levels for the account are read from the one saved file by GetAccountData.
         /// </summary>
         public void PlanDataToDataBase(DateTime downDate, string curAccname, string filepath)
         {
             GetAccountData(downDate, curAccname, filepath);
         }

         public void UnitDataToDataBase(DateTime downDate, string curAccname, string filepath)
         {
 
         }

         public void KeywordDataToDataBase(DateTime downDate, string curAccname, string filepath)
         {
 
         }

         public void CreativeDataToDataBase(DateTime downDate, string curAccname, string filepath)
         {

         }
         /// <summary>
         /// 获取下载的账户统计信息，并经过转换后存到本地缓存数据库中
         /// </summary>
         /// <param name="downDate"></param>
         /// <param name="curAccname"></param>
         /// <param name="filepath"></param>
        private void GetAccountData(DateTime downDate, string curAccname, string filepath)
        {
            // The file name is the trimmed account name, the literal Qihoo and the download time
            // to the second, joined by underscores and ending in .csv. It is looked for inside
            // filepath after a backslash.
            string dateStr = downDate.ToString("yyyyMMddHHmmss");
            string xmlFile = curAccname.Trim() + "_" + "Qihoo" + "_" + dateStr.Trim() + ".csv";
            // A missing file ends the import with nothing written and nothing logged.
            if (!File.Exists(filepath + @"\" + xmlFile))
            {
                //下载后的文件不存在
                return;
            }
            try
            {
                // createDBCommand runs before the file is opened and before any accDBCommand call
                // in this method.
                createDBCommand();
                using (StreamReader sr = new StreamReader(filepath + @"\" + xmlFile, Encoding.GetEncoding("GB2312")))
                {
                    string[] arrStr = null;
                    string line = null;
                    string planName = null;
                    string unitName = null;
                    string oldUnitName = null;
                    int num = 0;
                    // done stays true until the first plan row, which triggers the one-time
                    // download bookkeeping.
                    bool done = true;
                    List<OperateInfo> planList = new List<OperateInfo>();
                    List<OperateInfo> unitList = new List<OperateInfo>();
                    List<OperateInfo> keywordList = new List<OperateInfo>();
                    List<OperateInfo> creativeList = new List<OperateInfo>();

                    // Keyed by account_plan and account_plan_unit names. A keyword or creative
                    // whose plan or unit appears later in the file, or not at all, gets a null ID.
                    Dictionary<string, string> acc_planNameAndplanIDDic = new Dictionary<string, string>();
                    Dictionary<string, UnitInfo> acc_plan_unitNameAndunitDic = new Dictionary<string, UnitInfo>();
                    // Maps region names to numeric IDs, used to convert each plan's region target.
                    Dictionary<string, int> regionAndidDic = GetAllRegionData();

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Rows are read by fixed column positions, so a row with too few fields
                        // throws and the catch below ends the whole import.
                        arrStr = CLFunction.DevideCSVString(line);
                        if (num == 0)
                        {
                            num++;
                            continue;
                        }
                        // A filled budget (4) and plan status (5) mark a plan row. This test comes
                        // first, so any row with both is a plan whatever else it holds.
                        if (!string.IsNullOrEmpty(arrStr[4].Trim()) && !string.IsNullOrEmpty(arrStr[5].Trim()))
                        {
                            //计划数据
                            PlanInfo plan = TransPlanData(curAccname, arrStr, regionAndidDic);
                            planName = plan.AccName + "_" + plan.Name;
                            // Only the first plan with a given name is indexed, but every plan row
                            // is queued for writing; units below follow the same rule.
                            if (!acc_planNameAndplanIDDic.ContainsKey(planName))
                            {
                                acc_planNameAndplanIDDic.Add(planName, plan.ID);
                            }
                            planList.Add(plan);
                            // Runs on the first plan row only: records the download for the
                            // account and adds its name to AccTreeData.AccNameDic if absent. A
                            // file with no plan rows does neither.
                            if (done)
                            {
                                accDBCommand.UpdateDownLoadInfo(curAccname);
                                if (!AccTreeData.AccNameDic.ContainsKey(curAccname))
                                {
                                    AccTreeData.AccNameDic.Add(curAccname, curAccname);
                                }
                                done = false;
                            }
                            continue;
                        }
                        // Rows with a unit name (6) and unit price (7) are unit-level or below.
                        // The tests below run in order and the first match wins. Non-plan rows
                        // lacking either column are ignored.
                        if (!string.IsNullOrEmpty(arrStr[6].Trim()) && !string.IsNullOrEmpty(arrStr[7].Trim()))
                        {                            
                            if (!string.IsNullOrEmpty(arrStr[8].Trim()))
                            {
                                //推广组数据
                                UnitInfo unit = TransUnitData(curAccname, arrStr, planList, acc_planNameAndplanIDDic);
                                unitName = unit.AccName+"_"+unit.PlanName+"_"+unit.Name;
                                if (!acc_plan_unitNameAndunitDic.ContainsKey(unitName))
                                {
                                    acc_plan_unitNameAndunitDic.Add(unitName, unit);
                                }
                                unitList.Add(unit);
                                continue;
                            }
                            else if (!string.IsNullOrEmpty(arrStr[10].Trim()) && !string.IsNullOrEmpty(arrStr[13].Trim()))
                            {
                                //否定关键词--推广组数据
                                UnitInfo unit = TransUnitData(curAccname, arrStr, planList, acc_planNameAndplanIDDic);
                                unitName = unit.AccName + "_" + unit.PlanName + "_" + unit.Name;
                                // A negative-keyword row (filled 10 and 13, empty unit status 8)
                                // is not stored itself. Its words are merged into the already-read
                                // unit of the same name, and the row is dropped if no such unit
                                // was indexed.
                                if (acc_plan_unitNameAndunitDic.ContainsKey(unitName))
                                {
                                    // Only units still in unitList are updated; a unit already
                                    // written by an earlier batch keeps the words it was written
                                    // with.
                                    foreach (UnitInfo oldUnit in unitList)
                                    {
                                        oldUnitName = oldUnit.AccName + "_" + oldUnit.PlanName + "_" + oldUnit.Name;
                                        if (oldUnitName == unitName)
                                        {
                                            //去重
                                            if (!string.IsNullOrEmpty(unit.NegativeWords))
                                            {
                                                if (string.IsNullOrEmpty(oldUnit.NegativeWords))
                                                {
                                                    oldUnit.NegativeWords = unit.NegativeWords;
                                                }
                                                else
                                                {
                                                    // Words accumulate with a pipe separator, e.g.
                                                    // existing "a" plus "b" gives "a|b"; exact words
                                                    // below work the same way.
                                                    oldUnit.NegativeWords = oldUnit.NegativeWords + "|" + unit.NegativeWords;
                                                }
                                            }
                                            if (!string.IsNullOrEmpty(unit.ExactNegativeWords))
                                            {
                                                if (string.IsNullOrEmpty(oldUnit.ExactNegativeWords))
                                                {
                                                    oldUnit.ExactNegativeWords = unit.ExactNegativeWords;
                                                }
                                                else
                                                {
                                                    oldUnit.ExactNegativeWords = oldUnit.ExactNegativeWords + "|" + unit.ExactNegativeWords;
                                                }
                                            }
                                        }
                                    }
                                }                                
                                continue;
                            }
                            else if (!string.IsNullOrEmpty(arrStr[9].Trim()))
                            {
                                //关键字数据
                                KeyWordInfo kw = TransKeywordData(curAccname, arrStr, acc_planNameAndplanIDDic, acc_plan_unitNameAndunitDic);
                                // A keyword row has a keyword in column 9. Because the
                                // negative-keyword test runs first, a row that also fills 10 and
                                // 13 with an empty 8 is taken as negative words instead.
                                keywordList.Add(kw);
                                // At 20000 queued keywords, the queued plans and units are written
                                // first, then the keyword batch, and all three lists are emptied.
                                // Later rows still find parents through the dictionaries.
                                if (keywordList.Count == 20000)
                                {
                                   AddPlanAndUnit(planList, unitList);
                                   accDBCommand.AddKeywordToDB(keywordList, 0);
                                   keywordList.Clear();
                                }
                                continue;
                            }
                            else if (!string.IsNullOrEmpty(arrStr[14].Trim()))
                            {
                                //创意数据
                                CreativeInfo ci = TransCreativeData(curAccname, arrStr, acc_planNameAndplanIDDic, acc_plan_unitNameAndunitDic);
                                // Creatives (title in column 14) are batched like keywords, with
                                // the same 20000 limit.
                                creativeList.Add(ci);
                                if (creativeList.Count == 20000)
                                {
                                   AddPlanAndUnit(planList, unitList);
                                   accDBCommand.AddCreativeToDB(creativeList, 0);
                                   creativeList.Clear();
                                }
                                continue;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    // After the last line, leftover plans and units are written before the
                    // leftover keywords and creatives.
                    AddPlanAndUnit(planList, unitList);
                    if (keywordList.Count > 0)
                    {
                        accDBCommand.AddKeywordToDB(keywordList, 0);
                        keywordList.Clear();
                    }
                    if (creativeList.Count > 0)
                    {
                        accDBCommand.AddCreativeToDB(creativeList, 0);
                        creativeList.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller sees a normal return, and
                // records queued but not yet written are not saved.
                CLLog.Error(ex.Message,ex);
            }
        }

        /// <summary>
        /// Plans are written before units. Each non-empty list is written and then emptied; an
        /// empty list makes no call.
        /// </summary>
        private void AddPlanAndUnit(List<OperateInfo> planList, List<OperateInfo> unitList)
        {
            if (planList.Count > 0)
            {
                accDBCommand.AddPlanToDB(planList);
                planList.Clear();
            }
            if (unitList.Count > 0)
            {
                accDBCommand.AddUnitToDB(unitList, 0);
                unitList.Clear();
            }
        }

        #endregion
        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private PlanInfo TransPlanData(string accName, string[] data, Dictionary<string,int> regionAndidDic)
        {
            // Reads ID 0, name 3, budget 4, status 5, region target 19, schedule 20, and start and
            // end times 21 and 22.
            DateTime t = DateTime.MinValue;
             PlanInfo plan = new PlanInfo();
             plan.AccName = accName;
             plan.ID = data[0].Trim();
             plan.Name = data[3].Trim();
             plan.Budget = data[4].Trim();
             // Only the exact status 暂停 gives "true"; every other value gives "false".
             plan.Pause = data[5].Trim() == "暂停" ? "true" : "false";//原系统返回暂停状态和推广中状态
             plan.RegionTarget = TransChsRegionToNum(data[19].Trim(), regionAndidDic);
             plan.Schedule = data[20].Trim();
             // t is reused for both dates. TryParse sets it to DateTime.MinValue when a column
             // does not parse, so such a time is stored as MinValue.
             DateTime.TryParse(data[21].Trim().ToString(), out t);
             plan.BeginTime = t;
             DateTime.TryParse(data[22].Trim().ToString(), out t);
             plan.EndTime = t;
             return plan;
        }

        /// <summary>
        /// Reads unit name 6, max price 7 and status 8. Negative words come from column 13 and are
        /// placed by the match type in 10. PID is null when the plan has not been read yet.
        /// </summary>
        private UnitInfo TransUnitData(string accName, string[] data, List<OperateInfo> planList, Dictionary<string, string> acc_planNameAndplanIDDic)
        {
            string oldMatchTypeChs = null;
            UnitInfo unit = new UnitInfo();
            unit.AccName = accName;
            unit.PlanName = data[3].Trim();
            unit.ID = data[0].Trim();
            unit.Name = data[6].Trim();
            unit.MaxPrice = data[7].Trim();
            unit.Pause = data[8].Trim() == "暂停" ? "true" : "false";//原系统返回暂停状态和推广中状态
            oldMatchTypeChs = data[10].Trim();
            if (!string.IsNullOrEmpty(oldMatchTypeChs))
            {
                if (oldMatchTypeChs == "精确")//否定关键词类型的名字和关键词匹配类型一致，但功能不一样
                {
                    unit.ExactNegativeWords = data[13].Trim();
                }
                else
                {
                    unit.NegativeWords = data[13].Trim();
                }
            }
            unit.PID = GetPlanID(unit.AccName, unit.PlanName, acc_planNameAndplanIDDic);
            return unit;
        }
        /// <summary>
        /// Reads keyword 9, match type 10, price 11 and status 12; column 18 fills both URL and
        /// RealURL. Parent IDs come from the dictionaries.
        /// </summary>
        private KeyWordInfo TransKeywordData(string accName, string[] data, Dictionary<string, string> acc_planNameAndplanIDDic, Dictionary<string, UnitInfo> acc_plan_unitNameAndunitDic)
        {
            string maxPrice = null;
            KeyWordInfo kw = new KeyWordInfo();
            kw.AccName = accName;
            kw.PlanName = data[3].Trim();
            kw.UnitName = data[6].Trim();
            kw.ID = data[0].Trim();
            kw.Name = data[9].Trim();
            kw.MatchType = GetMatchType(data[10]);
            kw.Price = data[11].Trim();
            kw.Pause = data[12] == "暂停" ? "true" : "false";//原系统返回字段值和下面的值相同
            kw.Status = data[12].Trim();
            kw.URL = kw.RealURL = data[18].Trim();
            kw.PID = GetPlanID(kw.AccName, kw.PlanName, acc_planNameAndplanIDDic);
            kw.UID = GetUnitID(kw.AccName, kw.PlanName, kw.UnitName, acc_plan_unitNameAndunitDic,ref maxPrice);
            // An empty keyword price falls back to the unit's MaxPrice. If the unit is not
            // indexed, maxPrice stays null and so does Price.
            if (string.IsNullOrEmpty(kw.Price))
            {
                kw.Price = maxPrice;
            }
            return kw;
        }
        /// <summary>
        /// Reads title 14, description 15, status 16, display URL 17 and destination URL 18, with
        /// parent IDs from the dictionaries.
        /// </summary>
        private CreativeInfo TransCreativeData(string accName, string[] data, Dictionary<string, string> acc_planNameAndplanIDDic, Dictionary<string, UnitInfo> acc_plan_unitNameAndunitDic)
        {
            string maxPrice = null;
            CreativeInfo ci = new CreativeInfo();
            ci.AccName = accName;
            ci.PlanName = data[3].Trim();
            ci.UnitName = data[6].Trim();
            ci.ID = data[0].Trim();
            ci.Name = data[14].Trim().Replace("\"\"", "\"");//原系统将两双引号间的双引号显示为两双引号
            ci.Description1 = data[15].Trim().Replace("\"\"", "\"");//原系统将两双引号间的双引号显示为两双引号
            ci.DisplayUrl = data[17].Trim();//取得的是展现URL
            ci.DestinationUrl = data[18].Trim();//取得的是目标URL
            ci.Pause = data[16].Trim() == "暂停" ? "true" : "false";//原系统返回字段值和下面的值相同
            ci.Status = data[16].Trim();
            ci.PID = GetPlanID(ci.AccName, ci.PlanName, acc_planNameAndplanIDDic);
            ci.UID = GetUnitID(ci.AccName, ci.PlanName, ci.UnitName, acc_plan_unitNameAndunitDic,ref maxPrice);
            return ci;
        }

        private string GetPlanID(string accName, string planName, Dictionary<string, string> acc_planNameAndplanIDDic)
        {
            string planKey = accName + "_" + planName;
            if (acc_planNameAndplanIDDic.ContainsKey(planKey))
            {
                return acc_planNameAndplanIDDic[planKey];
            }
            return null;
        }
        /// <summary>
        /// Returns the unit ID under account_plan_unit and sets maxPrice to that unit's MaxPrice.
        /// For an unknown unit it returns null and leaves maxPrice unchanged.
        /// </summary>
        private string GetUnitID(string accName, string planName, string unitName, 
                               Dictionary<string, UnitInfo> acc_plan_unitNameAndunitDic , ref string maxPrice)
        {
            UnitInfo ui = null;
            string unitKey = accName + "_" + planName + "_" + unitName;
            if (acc_plan_unitNameAndunitDic.ContainsKey(unitKey))
            {
                ui = acc_plan_unitNameAndunitDic[unitKey];
                maxPrice = ui.MaxPrice;
                return ui.ID;
            }
            return null;
        }
        /// <summary>
        /// Maps the three Chinese match-type names to EXACT, PHRASE and BROAD by exact comparison;
        /// anything else, padded text included, gives an empty string.
        /// </summary>
        private string GetMatchType(string matchType)
        {
            switch (matchType)
            {
                case "精确":
                    return "EXACT";
                case "短语":
                    return "PHRASE";
                case "广泛":
                    return "BROAD";
                default:
                    return "";
            }
        }
        /// <summary>
        /// 全国 gives "0". Otherwise groups split on '|' and names split on ';' are mapped to IDs,
        /// skipping unknown names, and rejoined with the same separators. With A=1, B=2 and C=3,
        /// "A;B|C" builds "1;2|", then "1;2|3|", and returns "1;2|3".
        /// </summary>
        private string TransChsRegionToNum(string regionStr, Dictionary<string, int> regionAndidDic)
        {
            string numRegion = null;
            string[] regionStrArr = null;
            string[] regionAndProid = null;
            if (regionStr == "全国")
            {
                numRegion = "0";
            }
            else
            {
                regionStrArr = regionStr.Split('|');
                foreach (string chsRegion in regionStrArr)
                {
                    regionAndProid = chsRegion.Split(';');
                    foreach (string perRegionPro in regionAndProid)
                    {
                        if (regionAndidDic.ContainsKey(perRegionPro))
                        {
                            numRegion += regionAndidDic[perRegionPro] + ";";
                        }
                    }
                    // If no known names have been added yet, numRegion is still null here and is
                    // treated as empty; an empty regionStr gives an empty result.
                    numRegion = (numRegion ?? string.Empty).TrimEnd(';');
                    // A group with no known names leaves an empty slot, so "A|X|C" with X unknown
                    // gives "1||3".
                    numRegion += "|";
                }
            }
            return numRegion.TrimEnd('|');
        }
        /// <summary>
        /// Reads the embedded resource NorraTor.RES.KR.region360.txt, one tab-separated line per
        /// region with the ID first and the name second.
        /// </summary>
        private Dictionary<string, int> GetAllRegionData()
        {
            string line = null;
            string regionStr = null;
            string[] regionAndProid = null;
            int provinceID = -1;
            Dictionary<string, int> region_id = new Dictionary<string, int>();
            NorraTor.RES.ResClass r = new NorraTor.RES.ResClass();
            Stream stream = r.GetType().Assembly.GetManifestResourceStream("NorraTor.RES.KR.region360.txt");
            StreamReader sr = new StreamReader(stream);
            while ((line = sr.ReadLine()) != null)
            {
                regionAndProid = line.Split('\t');
                // An ID that does not parse is stored as 0, since TryParse sets provinceID to 0 on
                // failure. The first line for a name wins.
                int.TryParse(regionAndProid[0].ToString(), out provinceID);
                regionStr = regionAndProid[1];
                if (!region_id.ContainsKey(regionStr))
                {
                    region_id.Add(regionStr, provinceID);
                }
            }
            return region_id;
        }
    }
}
