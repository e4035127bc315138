/*
 * Checks an AGSchema's rules against keyword report figures and builds one DataTable. Each row is
 * a matching keyword with the values that met its conditions and the pause or bid change its rule
 * proposes. CheckSchma loads the report settings, then each rule runs its conditions over its
 * scope rows. checkCondition fetches report data once per account and time span into allReportData
 * and copies each keyword's row into allBaseData. checkScope compares one column with the
 * condition and records the hit in scopeValue. The per-condition keys are intersected or united
 * per rule, excuteKW reads each kept keyword's live state into bidAndpause, and checkSchma merges
 * both into dtAllData.
 */
using System;
using System.Collections.Generic;
using NorraTor.Entity;
using NorraTor.Common;
using System.Data;
using SEAPICommons.common;
using NorraTor.RENTETIX;
using NorraTor.DataController.Report;
using FennoRix.Entity;
using NorraTor.Common.Config;

namespace NorraTor.DataController.Condition
{
    public class AGCheckCondition:ProgressbarMethod
    {

        /// <summary>
        /// Service object for the account whose keyword excuteKW is looking up; it is reassigned on
        /// every loop pass.
        /// </summary>
        private RENTETIX.RENTETIX renteTix = null;

     
        /// <summary>
        /// Flattened report rows grouped under "accountName_spanLabel". Each group is fetched once,
        /// and no method here clears the cache, so later calls on the same instance reuse it.
        /// </summary>
        private Dictionary<string, Dictionary<string,List<string>>> allReportData = new Dictionary<string,Dictionary<string,List<string>>>() ;
        /// <summary>
        /// One flattened report row per "scope[5]_spanLabel" key; checkScope reads its positions by
        /// column index. Like allReportData, it is kept across calls.
        /// </summary>
        private Dictionary<string, List<string>> allBaseData = new Dictionary<string, List<string>>();
        /// <summary>
        /// Per result key "scope[5]_RuleKey", a one-row clone of dtCondition with the matched
        /// values, tip texts and the rule's operation.
        /// </summary>
        private Dictionary<string, DataTable> scopeValue = new Dictionary<string,DataTable>();
        /// <summary>
        /// Per result key, a one-row clone of dtOpr with the keyword's current and proposed pause
        /// state or bid.
        /// </summary>
        private Dictionary<string, DataTable> bidAndpause = new Dictionary<string, DataTable>();
        /// <summary>
        /// Fixed target names; initDataTable gives each one a value column and a "_Tip" column in
        /// dtCondition and dtAllData.
        /// </summary>
        private string[] conditionCol = new string[] { "展示", "点击", "消费", "CPC", "CTR", "质量度", "收益", "ROI", "平均排名", "出价" };
        private DataTable dtOpr = null;
        private DataTable dtAllData = null;
        private DataTable dtCondition;
        /// <summary>
        /// Targets that matched at least once; checkScope only adds to it and nothing here clears
        /// it.
        /// </summary>
        private List<string> allConditionCol = new List<string>();
        /// <summary>
        /// Custom field indexes; saveAGGroupData appends one value per entry, read from the report
        /// column "rev" plus that index.
        /// </summary>
        private List<int> customCols = new List<int>();
        BaseREVReport revReport = new BaseREVReport();

    
        /// <summary>
        /// Exposes the list checkScope fills; assigning a new list makes later matches go into it.
        /// </summary>
        public List<string> AllConditionCol
        {
            get { return allConditionCol; }
            set { allConditionCol = value; }
        }


        /// <summary>
        /// 检查SEChema通知
        /// </summary>
        /// <param name="agschema">通知实体</param>
        /// <returns>返回符合通知条件的帐户</returns>
        public DataTable CheckSchma(AGSchema agschema)
        {
            // The settings must be built first: they supply the column positions checkScope uses
            // and refill customCols, which shapes every flattened report row.
            ReportSettings rs=initReportSettings();
            return checkSchma(rs, agschema);
        }

        private DataTable checkSchma(ReportSettings reportSettings, AGSchema agschema)
        {
            // The tables are rebuilt and scopeValue and bidAndpause are cleared on every call, so
            // only keys from this call fill in rows.
            initDataTable();
            scopeValue.Clear();
            bidAndpause.Clear();
            // Null input or a schema without rules returns the freshly built, empty table.
            if (reportSettings == null || agschema == null || agschema.AllRules.Count == 0) return dtAllData;
            Dictionary<string,string[]> dataList=new Dictionary<string,string[]>();
            // Progress unit passed down as the divisor for the per-row step; e.g. 25 rules give
            // 0.25.
            float rulenum=agschema.AllRules.Count/100.0f;
            foreach (AGRule rule in agschema.AllRules)
            {
                string rulename = rule.Name;
                // Keys come back as "scope[5]_RuleKey", each mapped to its scope row array.
                Dictionary<string, string[]> temp = checkRule(reportSettings, rule, agschema.Scope, rulenum, rulename);
                foreach (string key in temp.Keys)
                {
                    DataRow dr = dtAllData.NewRow();
                    dr["rkey"] = key;
                    dr["accName"] = temp[key][0];
                    dr["plan"] = temp[key][1];
                    dr["unit"] = temp[key][2];
                    dr["keyWord"] = temp[key][3];
                    dr["matchType"] = temp[key][4];
                    // Every dtCondition column also exists in dtAllData, so each copied column
                    // name is found. Keys without match data keep empty cells.
                    if (scopeValue.ContainsKey(key))
                    {
                        foreach (DataColumn col in scopeValue[key].Columns)
                        {
                            dr[col.ColumnName] = scopeValue[key].Rows[0][col.ColumnName];
                        }
                    }
                    // The same copy for the one-row operation table, which exists only when the
                    // keyword was found through the account's service.
                    if (bidAndpause.ContainsKey(key))
                    {
                        foreach (DataColumn col1 in bidAndpause[key].Columns)
                        {
                            dr[col1.ColumnName] = bidAndpause[key].Rows[0][col1.ColumnName];
                        }    
                    }
                    dtAllData.Rows.Add(dr);
                }              
            }
            SetProgressBarValue(100);
            return dtAllData;
        }
        /// <summary>
        /// 检查单个规则
        /// </summary>
        /// <param name="reportSettings">报表设置</param>
        /// <param name="agrule">规则实体</param>
        /// <param name="schemaScopeList">范围列表</param>
        /// <returns>该规则下的所有条件的交集 如A规则中包含 1 2 3条件 则返回条件1,2,3的交集 </returns>
        private Dictionary<string,string[]> checkRule(ReportSettings reportSettings, AGRule agrule, List<string[]> schemaScopeList, float rulenum,string ruleName)
        {
            // A null rule or one without conditions yields no keys, and excuteKW is not reached.
            Dictionary<string, string[]> datalist = new Dictionary<string, string[]>();
            if (agrule == null || agrule.AllConditions == null || agrule.AllConditions.Count == 0) return datalist;
     
            Dictionary<int, Dictionary<string, string[]>> alldatalist = new Dictionary<int, Dictionary<string, string[]>>();
            float conditionnum = agrule.AllConditions.Count / (float)rulenum;
            List<string[]> scopelist = schemaScopeList;
            // A rule's own non-empty scope replaces the schema scope for all of its conditions.
            if (agrule.Scope != null && agrule.Scope.Count > 0)
            {
                scopelist = agrule.Scope;
            }
            for (int i = 0; i < agrule.AllConditions.Count; i++)
            {
                AGConditon condition = agrule.AllConditions[i];
                // rulenum is passed on as the progress divisor.
                Dictionary<string, string[]> dl = checkCondition(reportSettings, condition, scopelist, agrule, rulenum,ruleName);
                if (!alldatalist.ContainsKey(i))
                {
                    alldatalist.Add(i, dl);
                }
            }
            // ConditionType "0" intersects the per-condition key sets and "1" unites them. Any
            // other value leaves the result empty, so excuteKW gets an empty list and returns at
            // once.
            if (agrule.ConditionType == "0")
            {
                //与条件 （取交集）
                if (alldatalist.Count == 1) datalist =alldatalist[0];
                else
                {
                    // Example: condition keys {a,b} and {b,c} give {b}, holding the array from the
                    // first set.
                    Dictionary<string, string[]> sameData = getSameData(alldatalist[0], alldatalist[1]);
                    for (int i = 2; i < alldatalist.Count; i++)
                    {
                        sameData = getSameData(sameData, alldatalist[i]);
                    }
                    datalist = sameData;
                }
            }
            else if (agrule.ConditionType == "1")
            {
                //或条件 （取并集）
                foreach (int key in alldatalist.Keys)
                {
                    foreach (string key1 in alldatalist[key].Keys)
                    {
                        // On a duplicate key the array from the lowest condition index is kept.
                        if (!datalist.ContainsKey(key1))
                        {
                            datalist.Add(key1, alldatalist[key][key1]);
                        }
                    }                  
                }
            }
            List<string[]> list = getDistinctData(datalist);
            // Only keys that survived the combination get their live state looked up. The bid
            // string is BidType's sign followed by BidValue, e.g. type "0" and value 0.5 give
            // "^0.5".
            excuteKW(list, agrule.RuleKey,agrule.OprType,BidType(agrule.BidType)+agrule.BidValue);
            return datalist;
        }
        /// <summary>
        /// Maps bid type "0" to "^" and every other value, null included, to "-". The sign travels
        /// with the value to CLFunction.GetPrice.
        /// </summary>
        private string BidType(string type)
        {
            if (type == "0")
            {
                return "^";
            }
            return "-";
        }
        /// <summary>
        /// Key intersection that keeps data1's arrays; e.g. {a,b} with {b,c} gives {b} with data1's
        /// b.
        /// </summary>
        private Dictionary<string,string[]> getSameData(Dictionary<string, string[]> data1, Dictionary<string, string[]> data2)
        {
            Dictionary<string, string[]> dl = new Dictionary<string, string[]>();
            foreach (string key in data1.Keys)
            {
                if (data2.ContainsKey(key))
                {
                    if (!dl.ContainsKey(key))
                    {
                        dl.Add(key, data1[key]);
                    }
                }
            }
            return dl;
        }        
        /// <summary>
        /// Collects the dictionary's values; since keys are unique, each entry appears once.
        /// </summary>
        private List<string[]> getDistinctData(Dictionary<string,string[]> data)
        {
            List<string[]> list = new List<string[]>();
            foreach (string key in data.Keys)
            {
                list.Add(data[key]);
            }
            return list;
        }
        /// <summary>
        /// 获取条件检查后的key值
        /// </summary>
        /// <param name="reportSettings">报表设置</param>
        /// <param name="agcondition">条件参数</param>
        /// <param name="agscopeList">范围列表</param>
        /// <param name="conditionnum">进度条等分数</param>
        /// <returns></returns>
        private Dictionary<string,string[]> checkCondition(ReportSettings reportSettings, AGConditon agcondition, List<string[]> agscopeList, AGRule rule, float conditionnum, string ruleName)
        {
            Dictionary<string, string[]> dl = new Dictionary<string, string[]>();
            // A null condition or an empty scope gives an empty key set.
            if (agcondition==null || agscopeList == null || agscopeList.Count == 0) return dl;
        
            string strDetails = string.Empty;
            int dataCount = 0;
            DateTime startTime = DateTime.MinValue, endTime = DateTime.MinValue;
            // A time level outside 0–4 leaves both dates at DateTime.MinValue.
            getTime(agcondition.TimeLevel, ref startTime, ref endTime);
            // Per-row progress step; e.g. rulenum 0.25 with 2 scope rows gives (int)(2/0.25) = 8
            // per row.
            int num = (int)(agscopeList.Count / conditionnum);
            string strTime=startTime.Date.ToString("yyyy/MM/dd");
            // Levels 0 and 1 label the span by the start date alone; others use start, 至, end. The
            // label is part of every cache key, so different spans are fetched separately.
            if (agcondition.TimeLevel != "0" && agcondition.TimeLevel != "1")
            {
                strTime = strTime + "至" + endTime.Date.ToString("yyyy/MM/dd");
            }
            for (int j = 0; j < agscopeList.Count; j++)
            {
                SetProgressBarMsg("开始处理" + ruleName +agscopeList[j][3]);
                AddProgressBarValue(num);
                // key2 joins scope element 5 with the span label. It finds data only when it
                // equals a report key "src3_" plus list[0] built in saveAGGroupData.
                string key2 = agscopeList[j][5] + "_" + strTime;
                if (!allBaseData.ContainsKey(key2))
                {
                    // Report data is fetched at most once per account and span label.
                    if (!allReportData.ContainsKey(agscopeList[j][0]+"_"+strTime))
                    {                      
                        Dictionary<string, List<string>> rptData = null;
                        // customCols is refilled with the custom indexes on every uncached fetch,
                        // so every row that is saved later gets one column per custom field.
                        if (UserInfoHelper.GetInstance().Custom.CustomCols != null && UserInfoHelper.GetInstance().Custom.CustomCols.Count>0)
                        {
                            customCols.Clear();
                            for (int i = 0; i < UserInfoHelper.GetInstance().Custom.CustomCols.Count; i++)
                            {
                                customCols.Add(UserInfoHelper.GetInstance().Custom.CustomCols[i].RevIndex);
                            }
                        }
                        // Levels 0 and 1 request daily rows (type "5", empty label). Other levels
                        // request summed rows (type "8") whose first element is the span label.
                        if (agcondition.TimeLevel == "0" || agcondition.TimeLevel == "1")
                        {
                            int[] accids=new int[1];
                            accids[0]=(int)RENTETIXCache.GetAccID(agscopeList[j][0]);
                            rptData = getKeywordDailyReportData(accids, startTime.Date,
                                endTime.Date, "5", 0, ref strDetails, "", ref dataCount);
                        }
                        else
                        {
                            int[] accids = new int[1];
                            accids[0] = (int)RENTETIXCache.GetAccID(agscopeList[j][0]);
                            rptData = getKeywordDailyReportData(accids, startTime.Date,
                               endTime.Date, "8", 0, ref strDetails, strTime, ref dataCount);
                        }                        
                        // The result is cached even when empty, so the account is not fetched
                        // again for this span.
                        allReportData.Add(agscopeList[j][0] + "_" + strTime, rptData);
                    }
                    // Only this scope row's keyword is copied from the account's report into
                    // allBaseData.
                    if (allReportData[agscopeList[j][0] + "_" + strTime].ContainsKey(key2))
                    {
                        allBaseData.Add(key2, allReportData[agscopeList[j][0] + "_" + strTime][key2]);
                    }                   
                }
                // Keywords missing from the report are skipped and cannot match.
                if (!allBaseData.ContainsKey(key2)) continue;
                // A key already accepted for this condition is not checked again.
                if (!dl.ContainsKey(agscopeList[j][5]+"_"+rule.RuleKey))
                {
                    if (checkScope(reportSettings, agcondition, agscopeList, key2, j, rule))
                    {
                        dl.Add(agscopeList[j][5] + "_" + rule.RuleKey, agscopeList[j]);                         
                    }
                }
            }
            return dl;
        }
        //保存对应条件的结果值 并返回是否有该条件
        private bool checkScope(ReportSettings reportSettings, AGConditon agcondition, List<string[]> agscopeList, string key, int j, AGRule rule)
        {
            // colIndex yields one position, or for CTR two positions joined by "_" (clicks then
            // impressions).
            string colIndex1 = colIndex(reportSettings, agcondition.Target);
            string[] columnIndex = colIndex1.Split('_');
            string columnName = columnIndex.Length == 2 ? "CTR" :
                ColumnName(reportSettings, int.Parse(columnIndex[0]));

            float top = -1;
            float bottom = -1;
            object value = string.Empty;
            bool isClick = false;
            // For CTR, both figures are parsed and divided; e.g. 5 clicks over 200 impressions
            // give 0.025, and either being 0 gives 0.
            if (columnIndex.Length == 2)
            {
                top = float.Parse(allBaseData[key][int.Parse(columnIndex[0])]);
                bottom = float.Parse(allBaseData[key][int.Parse(columnIndex[1])]);
            }
            value = columnIndex.Length == 2 ? (object)(top == 0 || bottom == 0 ? 0 : top / bottom) :
                allBaseData[key][int.Parse(columnIndex[0])];
            // Other targets pass the raw string at their position; CheckValue compares it with
            // LogicSymbol against TargetValue as a float.
            isClick = Function.CLFunction.CheckValue(value, agcondition.LogicSymbol, agcondition.TargetValue, "float");
            if (isClick)
            {
                // One row per result key is shared by all conditions of the rule, so each matching
                // target fills its own column. Its tip is the time label, target, symbol and
                // target value joined together.
                if (!scopeValue.ContainsKey(agscopeList[j][5]+"_"+rule.RuleKey))
                {
                    DataTable dt = dtCondition.Clone();
                    DataRow dr = dt.NewRow();
                    dt.Rows.Add(dr);
                    scopeValue.Add(agscopeList[j][5] + "_" + rule.RuleKey, dt);
                }
                scopeValue[agscopeList[j][5] + "_" + rule.RuleKey].Rows[0][agcondition.Target] = value.ToString();                        
                scopeValue[agscopeList[j][5] + "_" + rule.RuleKey].Rows[0][agcondition.Target+"_Tip"] = getTimeName(agcondition.TimeLevel)+agcondition.Target + agcondition.LogicSymbol + agcondition.TargetValue;
                // Operation type and signed bid value are written on every hit; within one rule
                // they are always the same.
                scopeValue[agscopeList[j][5] + "_" + rule.RuleKey].Rows[0]["oprType"] = rule.OprType;
                scopeValue[agscopeList[j][5] + "_" + rule.RuleKey].Rows[0]["oprValue"] = BidType(rule.BidType) + rule.BidValue; 
                if (!allConditionCol.Contains(agcondition.Target))
                {
                    allConditionCol.Add(agcondition.Target);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 列表绑定值时的下标
        /// </summary>
        private string colIndex(ReportSettings reportSettings,string target)
        {
            string result = string.Empty;
            if (target == "CTR")
            {
                result = "点击_展示";
            }
            else
            {
                result = target;
            }
            string[] tassgetArr = result.Split('_');
            string target1 = string.Empty;
            if (tassgetArr.Length == 2)
            {
                for (int i = 0; i < tassgetArr.Length; i++)
                {
                    // ToUpper lets lower-case Latin names such as "cpc" match. Each index gets a
                    // trailing "_" that is trimmed on return.
                    target1 = target1 + ColumnIndex(reportSettings, tassgetArr[i].ToUpper()) + "_";

                }
            }
            else
            {
                target1 = ColumnIndex(reportSettings, tassgetArr[0].ToUpper()) + "_";
            }
            return target1.TrimEnd('_');
        }
        /// <summary>
        /// 客户系统报表的绑定列表下标
        /// </summary>
        private int ColumnIndex(ReportSettings reportSettings,string Target)
        {
            // Returns the index of the last visible column with that name, or 0 when none matches.
            int result = 0;
            foreach (Column col in reportSettings.VisibleColumns)
            {
                if (col.ColumnName == Target)
                {
                    result = col.ColumnIndex;
                }
            }
            return result;
        }
        private string ColumnName(ReportSettings reportSettings,int colindex)
        {
            // Reverse lookup; an unknown index gives an empty string.
            string result = string.Empty;
            foreach (Column col in reportSettings.VisibleColumns)
            {
                if (col.ColumnIndex == colindex)
                {
                    result = col.ColumnName;
                }
            }
            return result;
        }
        /// <summary>
        /// 换算出时间段
        /// </summary>
        private void getTime(string timeLevel, ref DateTime startTime, ref DateTime endTime)
        { 
            // Level 0 is today, 1 yesterday, 2 the last 7 days including today, 3 the last 14, 4
            // the last 3.
            if(timeLevel=="0")
            {
                startTime=endTime=DateTime.Now.Date;
            }
            else if(timeLevel=="1")
            {
                startTime=endTime=DateTime.Now.Date.AddDays(-1);
            }
            else if(timeLevel=="2")
            {
                startTime=DateTime.Now.Date.AddDays(-6);
                endTime=DateTime.Now.Date;
            }
            else if(timeLevel=="3")
            {
                startTime=DateTime.Now.Date.AddDays(-13);
                endTime=DateTime.Now.Date;
            }
            else if (timeLevel == "4")
            {
                startTime = DateTime.Now.Date.AddDays(-2);
                endTime = DateTime.Now.Date;
            }
        }
        /// <summary>
        /// Tip label: levels "0", "1" and "2" have their own text, and every other level, including
        /// 3 and 4, gets the last one.
        /// </summary>
        private string getTimeName(string timeLevelvlue)
        {
            if (timeLevelvlue == "0")
            {
                return "当前";
            }
            else if (timeLevelvlue == "1")
            {
                return "昨天";
            }
            else if (timeLevelvlue == "2")
            {
                return "最近7天";
            }
            return "最近一个月";
        }
        private void excuteKW(List<string[]> agscope,string ruleKey, string oprType, string bidValue)
        {
            if (agscope == null || agscope.Count == 0) return;
            string accName = string.Empty;
            string unit = string.Empty;
            string plan = string.Empty;
            string kw = string.Empty;
            // The service cache is cleared before any lookup in this call.
            RENTETIXCache.ClearAPIsCache();
            for (int i = 0; i < agscope.Count; i++)
            {
                // Empty arrays are skipped. Others supply account, two grouping names and keyword
                // from positions 0 to 3, and the key part from position 5.
                if (agscope[i].Length == 0) continue;
                string[] kwArr = new string[agscope[i].Length + 2];
                accName = agscope[i][0];
                unit = agscope[i][1];
                plan = agscope[i][2];
                kw = agscope[i][3];
                renteTix = RENTETIXCache.GetAPIPro(accName);
                              
                // Accounts without a service, and keywords the service does not return, get no
                // bidAndpause entry.
                if (renteTix == null) continue;
                SEKeyword sekeyword = renteTix.clService.GetKeywordByName(unit, plan, kw);

                if (sekeyword != null)
                {
                    string transOpr = string.Empty;
                    string transCur = string.Empty;
                    // Operation types "0" and "1" fill the pause columns; any other type targets
                    // the bid columns.
                    if (oprType == "0" || oprType == "1")
                    {
                        transOpr = "opause";
                        transCur = "curpause";                      
                    }
                    else 
                    {
                        transOpr = "obid";
                        transCur = "curbid";
                    }
                    string key = agscope[i][5] + "_" + ruleKey;
                    // The one-row table is created the first time a key is seen and then filled in
                    // place.
                    if (!bidAndpause.ContainsKey(key))
                    {                       
                        DataTable dt = dtOpr.Clone();
                        DataRow dr = dt.NewRow();
                        dt.Rows.Add(dr);
                        bidAndpause.Add(key, dt);                       
                    }
                    // Type "0" proposes 启用 and type "1" proposes 暂停, beside the keyword's current
                    // state.
                    if (oprType == "0")
                    {
                        bidAndpause[key].Rows[0][transOpr] = ((SEKeywordBaiduV2)sekeyword).Pause ? "暂停" : "启用";
                        bidAndpause[key].Rows[0][transCur] = "启用";
                    }
                    else if (oprType == "1")
                    {
                        bidAndpause[key].Rows[0][transOpr] = ((SEKeywordBaiduV2)sekeyword).Pause ? "暂停" : "启用";
                        bidAndpause[key].Rows[0][transCur] = "暂停";
                    }
                    else if (oprType == "2")
                    {
                        // Type "2" shows the current price with two decimals. Only when GetPrice
                        // accepts the signed value is the adjusted price written; otherwise curbid
                        // stays empty.
                        bidAndpause[key].Rows[0][transOpr] = ((SEKeywordBaiduV2)sekeyword).Price.ToString("F2");
                        double bid = ((SEKeywordBaiduV2)sekeyword).Price;
                        if (NorraTor.Function.CLFunction.GetPrice(bidValue.Trim(), ref bid))
                        {
                            bidAndpause[key].Rows[0][transCur] = bid.ToString("F2");
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 初始化客户报表Setting
        /// </summary>
        /// <returns></returns>
        private ReportSettings initReportSettings()
        {
            // Cleared so repeated calls do not add the custom indexes twice; initCustomColumns
            // adds them back.
            customCols.Clear();

            AGConditionReportConfig rptConfig = new AGConditionReportConfig();
            ReportSettings reportSettings = rptConfig.AllReportSettings["客户系统", "5","关键词"];

            initCustomColumns(reportSettings);

            return reportSettings;
        }

        /// <summary>
        /// 客户系统-客户自定义字段
        /// </summary>

        private void initCustomColumns(ReportSettings reportSettings)
        {
            // Each custom field becomes a clone of the template custom column, named after the
            // field and numbered by its position. Its RevIndex is added to customCols.
            if (UserInfoHelper.GetInstance().Custom.CustomCols != null 
                && UserInfoHelper.GetInstance().Custom.CustomCols.Count > 0)
            {
                ColumnCollection cols = new ColumnCollection();

                for (int i = 0; i < UserInfoHelper.GetInstance().Custom.CustomCols.Count; i++)
                {
                    Column col = reportSettings.CustomColumn.Clone();
                    col.IsCustomCol = false;
                    col.CustomColIndex = i;
                    col.ColumnName = UserInfoHelper.GetInstance().Custom.CustomCols[i].Name;
                    cols.Add(col);
                    customCols.Add(UserInfoHelper.GetInstance().Custom.CustomCols[i].RevIndex);
                }
                reportSettings.CustomColumns = cols;
            }
        }
        private void initDataTable()
        {
            // All three tables are new instances, so a DataTable returned by an earlier call is
            // untouched by later ones.
            dtOpr = new DataTable();
            dtCondition = new DataTable();
            dtAllData = new DataTable();
            dtOpr.Columns.Add("obid");
            dtOpr.Columns.Add("curbid");
            dtOpr.Columns.Add("opause");
            dtOpr.Columns.Add("curpause");
            dtAllData.Columns.Add("rkey");
            dtAllData.Columns.Add("accName");
            dtAllData.Columns.Add("plan");
            dtAllData.Columns.Add("unit");
            dtAllData.Columns.Add("keyword");
            dtAllData.Columns.Add("matchType");
            // dtCondition's columns are a subset of dtAllData's, which checkSchma relies on when
            // copying by name.
            for (int index = 0; index < conditionCol.Length; index++)
            {
                dtAllData.Columns.Add(conditionCol[index]);
                dtAllData.Columns.Add(conditionCol[index] + "_Tip");
                dtCondition.Columns.Add(conditionCol[index]);
                dtCondition.Columns.Add(conditionCol[index] + "_Tip");
            }
            if (UserInfoHelper.GetInstance().Custom.CustomCols != null)
            {
                for (int index = 0; index < UserInfoHelper.GetInstance().Custom.CustomCols.Count; index++)
                {
                    
                    dtAllData.Columns.Add(UserInfoHelper.GetInstance().Custom.CustomCols[index].Name);
                    dtAllData.Columns.Add(UserInfoHelper.GetInstance().Custom.CustomCols[index].Name + "_Tip");
                    dtCondition.Columns.Add(UserInfoHelper.GetInstance().Custom.CustomCols[index].Name);
                    dtCondition.Columns.Add(UserInfoHelper.GetInstance().Custom.CustomCols[index].Name + "_Tip");
                }
            }
            dtCondition.Columns.Add("oprType");
            dtCondition.Columns.Add("oprValue");
            dtAllData.Columns.Add("obid");
            dtAllData.Columns.Add("curbid");
            dtAllData.Columns.Add("opause");
            dtAllData.Columns.Add("curpause");
            dtAllData.Columns.Add("oprType");
            dtAllData.Columns.Add("oprValue");
           
        }
        /// <summary>
        /// 获得客户报表关键词数据
        /// </summary>
        /// <param name="accids">帐户ID</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">终点日期</param>
        /// <param name="rptType_SEReport">客户报表类型</param>
        /// <param name="valueProgress">进度</param>
        /// <param name="strDetails">服务端返回的消息</param>
        /// <param name="strTime">汇总数据的时间段</param>
        /// <param name="dataCount">返回的数据量</param>
        /// <returns>返回数据集</returns>
        private Dictionary<string, List<string>> getKeywordDailyReportData(int[] accids, DateTime startDate, DateTime endDate, string rptType_SEReport, int valueProgress, ref string strDetails,string strTime, ref int dataCount)
        {
            // Account ids are turned back into names for the report query. Type "5" asks for daily
            // rows and "8" for sums; any other type returns an empty dictionary.
            Dictionary<string, List<string>> allData = new Dictionary<string, List<string>>();
            List<string> accNames = new List<string>();
            for (int i = 0; i < accids.Length; i++)
            {
                accNames.Add(RENTETIXCache.GetAccName(accids[i]));
            }
            revReport = new BaseREVReport();
            DataTable dt = null;   
            
            if (rptType_SEReport == "5")
            {
                dt = revReport.GetKeywordReportData(accNames,
                 startDate, endDate, "daily", false);
            }
            else if (rptType_SEReport == "8")
            {
                dt = revReport.GetKeywordReportData(accNames,
                  startDate, endDate, "sum", false); 
            }
            if (dt != null)
            {
                // dataCount keeps a running total through ref, and the message reports that total.
                dataCount = dataCount + dt.Rows.Count;
                allData = saveAGGroupData(rptType_SEReport, dt,strTime);
                AddProgressBarValue(valueProgress);
                strDetails += string.Format(" 获取到{0}条数据！\r\n", dataCount);
            }
            return allData;
        }

        /// <summary>
        /// Converts the numeric match type into a Keyword.MATCH_TYPE name, then into Chinese text
        /// for the account's search engine.
        /// </summary>
        private string TransAGMatchType(string accname, int matchType)
        {
            int se = NorraTor.RENTETIX.RENTETIXCache.GetSE(accname);
            return MatchTypeService.TransMatchType_CN(se, ((Keyword.MATCH_TYPE)matchType).ToString());
        }


        /// <summary>
        /// Flattens each report row into a list whose order fixes the positions checkScope reads.
        /// The order is: time element, account, des1 to des3, match type, uname, impressions,
        /// clicks, position, cost, revenue, one value per custom index, CPC, ROI, creation date,
        /// pause text, status, qs, bid and the two URLs.
        /// </summary>
        private Dictionary<string, List<string>> saveAGGroupData(string rptType, DataTable rptData,string strTime)
        {
       
            Dictionary<string, List<string>> allData = new Dictionary<string, List<string>>(); 
            DateTime startDiff = DateTime.MinValue;
            DateTime endDiff = DateTime.MinValue;
            DateTime createDiff = DateTime.MinValue;
            int impDiff = -1;
            int clkDiff = -1;
            int matchType = 0;
            int pause = -1;
            int status = -1;
            double posCLD = -1;
            double customRev = -1;
            double cost = -1;
            double rev = -1;
            double qs = -1;
            double bid = -1;
            foreach (DataRow dr in rptData.Rows)
            {
                // Rows without src3 cannot form a key and are dropped.
                if (string.IsNullOrEmpty(dr["src3"].ToString())) continue;
                List<string> list = new List<string>();
                // A failed TryParse sets 0 or DateTime.MinValue, so an unreadable pause value
                // reads as 启用.
                DateTime.TryParse(dr["startdiff"].ToString(), out startDiff);
                DateTime.TryParse(dr["enddiff"].ToString(), out endDiff);
                int.TryParse(dr["sumimp"].ToString(), out impDiff);
                int.TryParse(dr["sumclick"].ToString(), out clkDiff);
                int.TryParse(dr["matchtype"].ToString(), out matchType);
                double.TryParse(dr["position"].ToString(), out posCLD);
                double.TryParse(dr["sumcost"].ToString(), out cost);
                double.TryParse(dr["orev"].ToString(), out rev);
                DateTime.TryParse(dr["createtime"].ToString(), out createDiff);
                int.TryParse(dr["pause"].ToString(), out pause);
                int.TryParse(dr["status"].ToString(), out status);
                double.TryParse(dr["qs"].ToString(), out qs);
                double.TryParse(dr["bid"].ToString(), out bid);

                // Summed reports use the span label as the time element so keys line up with
                // checkCondition; daily reports use GetTimeDiff's text.
                if (rptType == "8")
                {
                    list.Add(strTime);
                }
                else 
                {
                    list.Add(revReport.GetTimeDiff(rptType, startDiff, endDiff));
                }
                list.Add(dr["accname"].ToString());//帐户名
                list.Add(dr["des1"].ToString());
                list.Add(dr["des2"].ToString());
                list.Add(dr["des3"].ToString());
                list.Add(TransAGMatchType(dr["accname"].ToString(), matchType));//匹配模式
                list.Add(dr["uname"].ToString());
                // Counts and money values of 0 or below are written as "0".
                list.Add(impDiff > 0 ? impDiff.ToString(): "0");
                list.Add(clkDiff > 0 ? clkDiff.ToString() : "0");
                list.Add(posCLD.ToString());
                list.Add(cost > 0 ? cost.ToString() : "0");
                list.Add(rev > 0 ? rev.ToString() : "0");
                foreach(int colIndex in customCols)
                {                    
                    double.TryParse(dr["rev" + colIndex.ToString()].ToString(), out customRev);
                    list.Add(customRev > 0 ? customRev.ToString() : "0"); 
                }                
                // CPC is cost over clicks and ROI is revenue over cost, with two decimals. E.g.
                // cost 12.5 with 5 clicks gives 2.50, and revenue 30 with cost 12 gives 2.50; a
                // zero on either side gives "0".
                list.Add(cost>0 && clkDiff>0? ((float)(cost / clkDiff)).ToString("F2") : "0");
                list.Add(rev>0 && cost>0 ?((float)(rev / cost)).ToString("F2"): "0");
                list.Add(createDiff.ToString("yyyy/MM/dd"));
                list.Add(pause == 1 ? "暂停" : "启用");
                list.Add(NorraTor.Function.CLFunction.TransAGStatus(status.ToString()));
                list.Add(qs.ToString());
                list.Add(bid.ToString());
                list.Add(dr["kwurl"].ToString());
                list.Add(dr["kwtrackingurl"].ToString());

                // The key is src3 joined with the time element; on a duplicate the first row is
                // kept.
                if (!allData.ContainsKey(dr["src3"].ToString() + "_" + list[0]))
                {
                    allData.Add(dr["src3"].ToString() + "_" + list[0], list);
                }                
            }
            rptData = null;
            GC.Collect();         
            return allData;
        }
    }
}
