/*
 * Holds an in-memory tree of one account's plans, units, keywords and creatives, each in a
 * dictionary keyed by ID, plus three link maps: plan to unit IDs, unit to keyword IDs and unit to
 * creative IDs. The Add methods turn a string-array row into an entity, store it under its ID and
 * append that ID to its parent's link list. Rows must therefore arrive parent first: plans, then
 * units, then keywords and creatives. The Del methods walk the link maps downward to remove a plan
 * or unit with everything beneath it. The Clear methods empty keywords or creatives while leaving
 * units in place, and a CLService built in the constructor translates raw keyword codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using NorraTor.Entity;
using NorraTor.Interface;
using SEAPICommons.common;
using NorraTor.Common;

namespace NorraTor.DataController.AccData
{
    class AGAccData:IAccountTreeData
    {
        
        /// <summary>
        /// 服务
        /// </summary>
        private CLService seService = null;
        /// <summary>
        /// 关联账户名
        /// </summary>
        private string accName = string.Empty;
        /// <summary>
        /// SE
        /// </summary>
        private int se = -1;
        /// <summary>
        /// 选择
        /// </summary>
        private List<string> isSelected = new List<string>();
        /// <summary>
        /// 计划集合
        /// </summary>
        private Dictionary<string, PlanInfo> planMap = new Dictionary<string, PlanInfo>();
        /// <summary>
        /// 单元集合
        /// </summary>
        private Dictionary<string, UnitInfo> unitMap = new Dictionary<string, UnitInfo>();
        /// <summary>
        /// 关键字集合
        /// </summary>
        private Dictionary<string, KeyWordInfo> keywordMap = new Dictionary<string, KeyWordInfo>();
        /// <summary>
        /// 创意集合
        /// </summary>
        private Dictionary<string, CreativeInfo> creativeMap = new Dictionary<string, CreativeInfo>();
        /// <summary>
        /// 计划-单元集合
        /// </summary>
        private Dictionary<string, List<string>> planUnitMap = new Dictionary<string, List<string>>();
        /// <summary>
        /// 单元-关键字集合
        /// </summary>
        private Dictionary<string, List<string>> unitKeywordMap = new Dictionary<string, List<string>>();
        /// <summary>
        /// 单元-创意集合
        /// </summary>
        private Dictionary<string, List<string>> unitCreativeMap = new Dictionary<string, List<string>>();
        /// <summary>
        /// 数据更新时间
        /// </summary>
        private DateTime updateTime = DateTime.MinValue;
        /// <summary>
        /// 数据下载时间
        /// </summary>
        private DateTime downloadTime = DateTime.MinValue;
        /// <summary>
        /// 下载时间的固定值
        /// </summary>
        private string downDateFix = string.Empty;
        
        /// <summary>
        /// 初始化
        /// </summary>
        public AGAccData()
        {
            // The header is handed to CLService, and seService is read only by AddKeyWord, to
            // translate match-type and status codes.
            SEAuthHeader head = new SEAuthHeader();
            //SE编号为1
            head.Se = 1;
            
            seService = new CLService(head);
        }
        /// <summary>
        /// 帐户名
        /// </summary>
        public string AccName
        {
            get
            {
                return accName;
            }
            set
            {
                accName = value;
            }
        }
        /// <summary>
        /// SE
        /// </summary>
        public int SE
        {
            get
            {
                return 1;
            }
            set
            {
                se = value;
            }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get
            {
                return updateTime;
            }
            set
            {
                updateTime = value;
            }
        }
        /// <summary>
        /// 下载时间
        /// </summary>
        public DateTime DownLoadTime
        {
            get
            {
                return downloadTime;
            }
            set
            {
                downloadTime = value;
            }
        }
        /// <summary>
        /// 选择
        /// </summary>
        public List<string> IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
            }
        }
        /// <summary>
        /// 计划集合
        /// </summary>
        public Dictionary<string, PlanInfo> PlanMap
        {
            // Returns the live dictionary, not a copy, so a caller that adds or removes entries
            // changes this tree directly and bypasses the link maps.
            get
            {
                return planMap;
            }
            // Replaces the whole map without touching planUnitMap, so a caller that swaps maps
            // must keep the link maps in step itself.
            set
            {
                planMap = value;
            }
        }
        /// <summary>
        /// 单元集合
        /// </summary>
        public Dictionary<string, UnitInfo> UnitMap
        {
            get
            {
                return unitMap;
            }
            set
            {
                unitMap = value;
            }
        }
        /// <summary>
        /// 关键字集合
        /// </summary>
        public Dictionary<string, KeyWordInfo> KeywordMap
        {
            get
            {
                return keywordMap;
            }
            set
            {
                keywordMap = value;
            }
        }
        /// <summary>
        /// 创意集合
        /// </summary>
        public Dictionary<string, CreativeInfo> CreativeMap
        {
            get
            {
                return creativeMap;
            }
            set
            {
                creativeMap = value;
            }
        }
        /// <summary>
        /// 计划-单元集合
        /// </summary>
        public Dictionary<string, List<string>> PlanUnitMap
        {
            // The lists held here are the same objects AddUnit appends to and DelPlan walks, so
            // edits through this getter affect cascading deletes.
            get
            {
                return planUnitMap;
            }
            set
            {
                planUnitMap = value;
            }
        }
        /// <summary>
        /// 单元-关键字集合
        /// </summary>
        public Dictionary<string, List<string>> UnitKeywordMap
        {
            get
            {
                return unitKeywordMap;
            }
            set
            {
                unitKeywordMap = value;
            }
        }
        /// <summary>
        /// 单元-创意集合
        /// </summary>
        public Dictionary<string, List<string>> UnitCreativeMap
        {
            get
            {
                return unitCreativeMap;
            }
            set
            {
                unitCreativeMap = value;
            }
        }

        /// <summary>
        /// 根据url下载zip文件
        /// </summary>
        /// <param name="urls">报表下载url</param>
        /// <param name="errMsg">出现下载异常时存储异常对象</param>
        /// <param name="curAccname">生成的缓存文件名</param>
        /// <param name="downDate">下载指定日期的账户数据</param>
        /// <returns></returns>
        public bool DownLoad(ref string[] urls, ref string errMsg, string curAccname, DateTime downDate)
        {
            return false;
        }

        /// <summary>
        /// 根据url下载zip文件
        /// </summary>
        /// <param name="curAccname">生成的缓存文件名</param>
        /// <param name="filepath"></param>
        /// <param name="downDate">下载指定日期的账户数据</param>
        /// <param name="errMsg">出现下载异常时存储异常对象</param>
        /// <returns></returns>
        public string DownLoad(string curAccname,string filepath,DateTime downDate, ref string errMsg)
        {
            return null;
        }
        public void ClearCache()
        {
        }
        public void PlanDataToDataBase(DateTime downDate,string curAccname,string filepath)
        {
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
        /// 添加计划
        /// </summary>
        public PlanInfo AddPlan(object data)
        {           
            // data must be a string[] with at least 11 entries: 0 is the ID, 1 the name, 2 the
            // budget and 10 the pause flag, and the entries in between are not read. Any other
            // type makes planArr null, and the indexing below then throws.
            PlanInfo pi = new PlanInfo();
            string[] planArr = data as string[];
            pi.ID = planArr[0];
            pi.Name =planArr[1];
            pi.Budget = planArr[2];
            pi.Pause = planArr[10];

            // On a duplicate ID the first PlanInfo stays in planMap, but the freshly built object
            // is still returned to the caller.
            if (!planMap.ContainsKey(pi.ID))
            {
                planMap.Add(pi.ID, pi);
            }
            // This empty unit list is what lets AddUnit attach units to the plan; a unit whose
            // plan has not been added yet is stored in unitMap but linked to no plan.
            if (!planUnitMap.ContainsKey(pi.ID))
            {
                planUnitMap.Add(pi.ID, new List<string>());
            }
            return pi;
        }
        /// <summary>
        /// 添加单元
        /// </summary>
        public UnitInfo AddUnit(object data)
        {    
            // Row layout is 0 parent plan ID, 1 unit ID, 2 name, 3 max price and 6 pause flag, so
            // the array needs at least 7 entries.
            UnitInfo ui = new UnitInfo();
            string[] unitArr = data as string[];
            ui.PID = unitArr[0];
            ui.ID = unitArr[1];
            ui.Name = unitArr[2];
            ui.MaxPrice = unitArr[3];
            ui.Pause = unitArr[6];

            // The link is appended before the duplicate check. Adding the same unit row twice
            // therefore puts its ID twice in the plan's list, while unitMap keeps only the first
            // UnitInfo.
            if (planUnitMap.ContainsKey(ui.PID))
            {
                planUnitMap[ui.PID].Add(ui.ID);
            }
            if (!unitMap.ContainsKey(ui.ID))
            {
                unitMap.Add(ui.ID, ui);
            }
            // Empty keyword and creative lists are prepared so AddKeyWord and AddCreative can link
            // children. Lists that already exist are kept, so re-adding a unit does not drop its
            // children.
            if (!UnitKeywordMap.ContainsKey(ui.ID))
            {
                UnitKeywordMap.Add(ui.ID, new List<string>());
            }

            if (!UnitCreativeMap.ContainsKey(ui.ID))
            {
                UnitCreativeMap.Add(ui.ID, new List<string>());
            }
            return ui;
        }
        /// <summary>
        /// 添加关键词
        /// </summary>
        public KeyWordInfo AddKeyWord(object data)
        {
            // Row layout is 0 plan ID, 1 unit ID, 2 keyword ID, 3 text, 4 price, 5 URL, 6
            // match-type code, 7 pause flag, 8 status code and 9 quality, so at least 10 entries
            // are needed.
            KeyWordInfo kwi = new KeyWordInfo();
            string[] keywordArr = data as string[];
            kwi.PID = keywordArr[0];
            kwi.UID = keywordArr[1];
            kwi.ID = keywordArr[2];
            kwi.Name = keywordArr[3];
            kwi.Price = keywordArr[4];
            kwi.URL = keywordArr[5];
            int matchType =-1;
            // int.TryParse sets matchType to 0 when the text is not a number, overwriting the -1,
            // so a row holding "abc" here is translated as code 0.
            int.TryParse(keywordArr[6],out matchType);

            kwi.MatchType = seService.GetAGMatchType(matchType);
            kwi.Pause =keywordArr[7];

            int status = -1;

            // As with the match type, an unparseable status becomes 0 before GetAGStatus
            // translates it.
            int.TryParse(keywordArr[8],out status);
            kwi.Status = seService.GetAGStatus(status).ToString();
            kwi.Quality =keywordArr[9];
            // URL keeps the raw index-5 text, and RealURL holds the decoded form of that same
            // value.
            kwi.RealURL = NorraTor.Common.Function.DecodeURL(keywordArr[5]);

            // Linking requires the unit to be in UnitKeywordMap. Keywords of an unknown unit still
            // enter keywordMap, but DelUnit never reaches them.
            if (UnitKeywordMap.ContainsKey(kwi.UID))
            {
                UnitKeywordMap[kwi.UID].Add(kwi.ID);
            }

            if (!keywordMap.ContainsKey(kwi.ID))
            {
                keywordMap.Add(kwi.ID, kwi);
            }

            return kwi;
        }
        /// <summary>
        /// 添加创意
        /// </summary>
        public CreativeInfo AddCreative(object data)
        {
            // Row layout is 0 plan ID, 1 unit ID, 2 creative ID, 3 name, 4 and 5 the two
            // descriptions, 6 destination URL, 7 display URL and 8 pause flag, so at least 9
            // entries are needed.
            CreativeInfo ci = new CreativeInfo();
            string[] creativeArr = data as string[];

            ci.PID = creativeArr[0];
            ci.UID = creativeArr[1];
            ci.ID = creativeArr[2];
            ci.Name = creativeArr[3];
            ci.Description1 = creativeArr[4];
            ci.Description2 = creativeArr[5];
            ci.DestinationUrl = creativeArr[6];
            ci.DisplayUrl = creativeArr[7];
            ci.Pause = creativeArr[8];

            // As with keywords, the creative is linked only if its unit was added first; the link
            // is appended even when the creative ID is a duplicate.
            if (UnitCreativeMap.ContainsKey(ci.UID))
            {
                UnitCreativeMap[ci.UID].Add(ci.ID);
            }

            if (!CreativeMap.ContainsKey(ci.ID))
            {
                CreativeMap.Add(ci.ID, ci);
            }

            return ci;
        }
        /// <summary>
        /// 读取计划
        /// </summary>
        public void ReadPlan(DateTime downDate, string curAccname,string filepath)
        {
        }
        /// <summary>
        /// 读取单元
        /// </summary>
        public void ReadUnit(DateTime downDate, string curAccname,string filepath)
        {
        }
        /// <summary>
        /// 读取关键字
        /// </summary>
        public void ReadKeywordByAccount(string curAccname, DateTime downDate,string filepath)
        {
        }
        /// <summary>
        /// 读取创意
        /// </summary>
        public void ReadCreativeByAccount(string curAccname, DateTime downDate,string filepath)
        {
        }

        /// <summary>
        /// 读取关键字
        /// </summary>
        public void ReadKeywordByPlan(string curAccname, string planID, DateTime downDate, string filepath)
        {
           
        }
        /// <summary>
        /// 读取创意
        /// </summary>
        public void ReadCreativeByPlan(string curAccname, string planID, DateTime downDate, string filepath)
        {
            
        }

        /// <summary>
        /// 读取关键字
        /// </summary>
        public void ReadKeywordByUnit(string curAccname, string unitID, DateTime downDate, string filepath)
        {

        }
        /// <summary>
        /// 读取创意
        /// </summary>
        public void ReadCreativeByUnit(string curAccname, string unitID, DateTime downDate, string filepath)
        {
        }
        /// <summary>
        /// 删除指定ID对应计划
        /// </summary>
        public void DelPlan(string id)
        {
            // Dictionary.Remove on a missing key is a no-op, so deleting an unknown plan changes
            // nothing.
            planMap.Remove(id);

            if (planUnitMap.ContainsKey(id))
            {
                // Each listed unit is deleted with its keywords and creatives before the plan's
                // list is dropped. A unit ID listed twice is simply deleted twice, and the second
                // call finds nothing to remove.
                foreach (string uid in planUnitMap[id])
                {
                    DelUnit(uid);
                }
                planUnitMap.Remove(id);
            }
        }
        /// <summary>
        /// 删除指定ID对应单元
        /// </summary>
        public void DelUnit(string id)
        {
            unitMap.Remove(id);

            string kwid = string.Empty;

            if (unitKeywordMap.ContainsKey(id))
            {
                // DelKeyword removes only from keywordMap, so the unit's list is not changed while
                // being enumerated; the list itself is removed after the loop.
                foreach (string kwID in unitKeywordMap[id])
                {
                    kwid = kwID;
                    DelKeyword(kwid);
                }
                unitKeywordMap.Remove(id);
            }

            if (unitCreativeMap.ContainsKey(id))
            {
                // The same pattern applies to creatives: each creative entity is removed, then the
                // unit's creative list goes.
                foreach (string cid in unitCreativeMap[id])
                {
                    kwid = cid;
                    DelCreative(kwid);
                }

                unitCreativeMap.Remove(id);
            }
        }
        /// <summary>
        /// 删除指定ID对应关键词
        /// </summary>
        public void DelKeyword(string id)
        {
            keywordMap.Remove(id);
        }
        /// <summary>
        /// 删除指定ID对应创意
        /// </summary>
        public void DelCreative(string id)
        {
            creativeMap.Remove(id);
        }
        /// <summary>
        /// 清空关键词
        /// </summary>
        public void ClearKeyword()
        {
            // Clearing removes both the links and the entities. Units keep their entries in
            // unitMap and keep their keyword lists, now empty.
            foreach (List<string> kwList in unitKeywordMap.Values)
            {
                kwList.Clear();
            }
            keywordMap.Clear();
        }
        /// <summary>
        /// 清空创意
        /// </summary>
        public void ClearCreative()
        {
            // Mirrors ClearKeyword: each unit's creative list is emptied in place and its key
            // kept, so creatives added later for those units still link.
            foreach (List<string> cList in unitCreativeMap.Values)
            {
                cList.Clear();
            }
            creativeMap.Clear();
        }
    }
}
