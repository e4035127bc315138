/*
 * Checks how recently each account's reports were downloaded, and turns plan, unit, keyword and
 * creative names into IDs within one account. CheckAccNamesList scans the report file names from
 * AccTreeData. It raises each account's time in the caller's dictionary to its newest report, then
 * builds a warning text. The name lookups read the maps of the account chosen by CurName, so
 * CurName must be set before they are called. They rebuild child keys by joining IDs with "_". The
 * two table methods pass their arguments straight to AccTreeData.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorraTor.DataController
{
    /// <summary>
    /// 进行批量操作
    /// 批量操作是界面上对数据库中所有元素进行的批量操作
    /// </summary>
    public class BatchOperate
    {
        /// <summary>
        /// Selects the account entry in AccTreeData.AccountTreeData for every lookup. Only
        /// GetKeywordID and GetCreativeID check it for empty; GetPlanID and GetUnitID index with it
        /// directly.
        /// </summary>
        private string curName = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BatchOperate()
        {
        }

        /// <summary>
        /// 检测accNameDownTimeMap这个字典中下载时间是否距离现在有三天
        /// </summary>
        /// <param name="accNameDownTimeMap">需要检测的账户名查询字典</param>
        public string CheckAccNamesList(Dictionary<string, DateTime> accNameDownTimeMap)
        {
            // Gets one line per flagged account, so an empty result means no account needs
            // attention.
            string info = string.Empty;//返回信息

            // Fetched once and reused for every account rather than re-read inside the loop.
            string[] fileNames = AccTreeData.GetDownLoadFileNames();//获取所有报表文件的文件名

            // Taken once so every account is measured against the same instant.
            DateTime now = System.DateTime.Now;//获得当前时间
            // Keys are copied to a list because the loop writes new values into
            // accNameDownTimeMap, and this avoids enumerating the dictionary being written to.
            List<string> accNameList = accNameDownTimeMap.Keys.ToList<string>();
            DateTime fileDT;
            foreach (string accName in accNameList)
            {
                fileDT = DateTime.MinValue;
                // With no report files, the time the caller passed in decides the result on its
                // own.
                if (fileNames != null && fileNames.Length > 0)
                {
                    foreach (string fileName in fileNames)
                    {
                        // Only files that belong to this account under AccTreeData.FilePath are
                        // counted.
                        if (!NorraTor.Common.Function.IsCurAccNameReportFile(fileName, AccTreeData.FilePath, accName)) continue;//报表不是当前账户产生的
                        fileDT = AccTreeData.GetDownDateTime(fileName);
                        // The stored time is only ever raised, so the caller's value acts as a
                        // floor. The caller's dictionary is updated in place and afterwards holds
                        // the newest time found.
                        if (fileDT > accNameDownTimeMap[accName])
                        {
                            accNameDownTimeMap[accName] = fileDT;
                        }
                    }
                }
                //检测下载日期
                if (accNameDownTimeMap[accName] == DateTime.MinValue)
                {
                    info += string.Format("账户“{0}”从来没有进行过下载。\r\n", accName);
                    continue;
                }
                // TimeSpan.Days truncates to whole days. A download 2 days 23 hours ago gives 2
                // and is not flagged, while one 3 days 1 hour ago gives 3 and is. A time in the
                // future gives a negative count and is not flagged.
                if ((now - accNameDownTimeMap[accName]).Days >= 3)
                {
                    info += string.Format("账户“{0}”已超过3天没有更新。\r\n", accName);
                }
            }

            // The advice is appended once, and only when at least one account was flagged.
            if (!string.IsNullOrEmpty(info))
            {
                info += "\r\n建议您在“账户”功能中对上述账户进行下载，这样将会大大提高操作性能。";
            }
            return info;
        }

        /// <summary>
        /// 当前账户名
        /// </summary>
        public string CurName
        {
            get
            {
                return this.curName;
            }
            set
            {
                this.curName = value;
            }
        }

        /// <summary>
        /// 返回以指定的计划名称的计划ID
        /// </summary>
        /// <param name="planName">指定的计划名称</param>
        /// <returns>如果存在则返回计划ID，如果不存在，返回null</returns>
        public string GetPlanID(string planName)
        {
            // Scans the plans in order and compares names without regard to case under the current
            // culture. The first match found in the map's enumeration wins, so duplicate plan
            // names yield just one ID.
            Dictionary<string, NorraTor.Entity.PlanInfo> planMap = AccTreeData.AccountTreeData[curName].PlanMap;
            foreach (string planIDKey in planMap.Keys)
            {
                if (planMap[planIDKey].Name.Equals(planName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return planIDKey;
                }
            }
            // Null means no plan name matched.
            return null;
        }

        /// <summary>
        /// 返回以指定的计划名称与单元名称的单元ID
        /// </summary>
        /// <param name="planName">指定的计划名称</param>
        /// <param name="unitName">指定的单元名称</param>
        /// <returns>如果存在则返回单元ID，如果不存在返回null</returns>
        public string GetUnitID(string planName, string unitName)
        {
            string planID;
            string unitID = null;
            string unitIDKey = null;

            // unitMap is keyed by planID + "_" + unitID, while planUnitMap lists the bare unit IDs
            // under each plan ID.
            Dictionary<string, NorraTor.Entity.UnitInfo> unitMap = AccTreeData.AccountTreeData[curName].UnitMap;
            Dictionary<string, NorraTor.Entity.PlanInfo> planMap = AccTreeData.AccountTreeData[curName].PlanMap;
            Dictionary<string, List<string>> planUnitMap = AccTreeData.AccountTreeData[curName].PlanUnitMap;

            // The scan goes on past a matching plan that has no matching unit, so a later plan
            // with the same name can still supply the unit.
            foreach (string planIDKey in planMap.Keys)
            {
                if (planMap[planIDKey].Name.Equals(planName, StringComparison.CurrentCultureIgnoreCase))
                {
                    planID = planIDKey;
                    // Both planUnitMap[planID] and unitMap[unitIDKey] are indexed directly, which
                    // assumes every plan has a unit list and every listed unit has an entry.
                    for (int i = 0; i < planUnitMap[planID].Count; i++)
                    {
                        unitID = planUnitMap[planID][i].ToString();
                        // For example, plan "12" and unit "34" give the key "12_34".
                        unitIDKey = planID + "_" +unitID;
                        if (unitMap[unitIDKey].Name.Equals(unitName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Returns the bare unit ID, not the composite key.
                            return unitID;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 返回以指定的计划名称与单元名称与关键词名称的关键词ID
        /// </summary>
        /// <param name="planName">指定的计划名称</param>
        /// <param name="unitName">指定的单元名称</param>
        /// <param name="keywordName">指定的关键词名称</param>
        /// <returns>如果存在则返回关键词ID，如果不存在返回null</returns>
        public string GetKeywordID(string planName, string unitName, string keywordName)
        {
            // Returns an empty string here, but null when nothing matches, so callers must treat
            // both as not found.
            if (string.IsNullOrEmpty(curName)) return string.Empty;
            // An account with no keywords cannot match, so the walk is skipped.
            if (AccTreeData.AccountTreeData[curName].KeywordMap.Count == 0) return string.Empty;

            string planID;
            string unitID;
            string unitIDKey;
            string keywordID = null;
            string keywordIDKey = null;

            Dictionary<string, NorraTor.Entity.UnitInfo> unitMap = AccTreeData.AccountTreeData[curName].UnitMap;
            Dictionary<string, NorraTor.Entity.PlanInfo> planMap = AccTreeData.AccountTreeData[curName].PlanMap;
            Dictionary<string, NorraTor.Entity.KeyWordInfo> keywordMap = AccTreeData.AccountTreeData[curName].KeywordMap;
            // Read from UnitKeywordMap, which lists keyword IDs under the composite unit key.
            Dictionary<string, List<string>> keywordUnitMap = AccTreeData.AccountTreeData[curName].UnitKeywordMap;
            Dictionary<string, List<string>> planUnitMap = AccTreeData.AccountTreeData[curName].PlanUnitMap;

            foreach (string planIDKey in planMap.Keys)
            {
                if (planMap[planIDKey].Name.Equals(planName, StringComparison.CurrentCultureIgnoreCase))
                {
                    planID = planIDKey;
                    for (int i = 0; i < planUnitMap[planID].Count; i++)
                    {
                        unitID = planUnitMap[planID][i].ToString();
                        unitIDKey = planID + "_" + unitID;
                        if (unitMap[unitIDKey].Name.Equals(unitName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            for (int j = 0; j < keywordUnitMap[unitIDKey].Count; j++)
                            {
                                keywordID = keywordUnitMap[unitIDKey][j].ToString();
                                // For example, plan "12", unit "34" and keyword "56" give
                                // "12_34_56" as the keywordMap key.
                                keywordIDKey = unitIDKey + "_" + keywordID;
                                if (keywordMap[keywordIDKey].Name.Equals(keywordName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    return keywordID;
                                }
                            }
                        }
                    }
                }
            }
            // Null marks a failed search; the guards above return an empty string instead.
            return null;
        }

        /// <summary>
        /// 返回以指定的计划名称与单元名称与创意名称的创意ID
        /// </summary>
        /// <param name="planName">指定的计划名称</param>
        /// <param name="unitName">指定的单元名称</param>
        /// <param name="creativeName">指定的创意名称</param>
        /// <returns>如果存在则返回创意ID，如果不存在返回string.Empty</returns>
        public string GetCreativeID(string planName, string unitName, string creativeName)
        {
            // Unlike the other lookups, this method returns string.Empty for every kind of miss,
            // including a failed search.
            if (string.IsNullOrEmpty(curName)) return string.Empty;
            if (AccTreeData.AccountTreeData[curName].CreativeMap.Count == 0) return string.Empty;

            string planID;
            string unitID;
            string unitIDKey;
            string creativeID;
            string creativeIDKey;

            Dictionary<string, NorraTor.Entity.UnitInfo> unitMap = AccTreeData.AccountTreeData[curName].UnitMap;
            Dictionary<string, NorraTor.Entity.PlanInfo> planMap = AccTreeData.AccountTreeData[curName].PlanMap;
            Dictionary<string, NorraTor.Entity.CreativeInfo> creativeMap = AccTreeData.AccountTreeData[curName].CreativeMap;
            Dictionary<string, List<string>> creativeUnitMap = AccTreeData.AccountTreeData[curName].UnitCreativeMap;
            Dictionary<string, List<string>> planUnitMap = AccTreeData.AccountTreeData[curName].PlanUnitMap;

            foreach (string planIDKey in planMap.Keys)
            {
                if (planMap[planIDKey].Name.Equals(planName, StringComparison.CurrentCultureIgnoreCase))
                {
                    planID = planIDKey;
                    for (int i = 0; i < planUnitMap[planID].Count; i++)
                    {
                        unitID = planUnitMap[planID][i].ToString();
                        unitIDKey = planID + "_" + unitID;
                        if (unitMap[unitIDKey].Name.Equals(unitName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Follows the same walk as GetKeywordID, with creative IDs listed
                            // under the composite unit key "planID_unitID".
                            for (int j = 0; j < creativeUnitMap[unitIDKey].Count; j++)
                            {
                                // The list holds strings already, so no ToString call is needed.
                                creativeID = creativeUnitMap[unitIDKey][j];
                                creativeIDKey = unitIDKey + "_" + creativeID;
                                if (creativeMap[creativeIDKey].Name.Equals(creativeName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    return creativeID;
                                }
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据单元查询到此单元下的关键词
        /// </summary>
        /// <param name="accid">账户ID</param>
        /// <param name="planID">计划ID</param>
        /// <param name="unitID">单元ID</param> 
        /// <param name="tableNamesDic">历史报表表名字典</param>
        /// <returns>存放关键词ID的数据表</returns>
        public System.Data.DataTable GetKeywordIdByUnitId(int accid, long planID, long unitID, Dictionary<int, string> tableNamesDic)
        {
            // A pass-through: the arguments, including tableNamesDic, go to AccTreeData unchanged.
            return AccTreeData.GetKeywordIdByUnitId(accid, planID, unitID, tableNamesDic);
        }

        /// <summary>
        /// 根据单元查询到此单元下的创意
        /// </summary>
        /// <param name="accid">账户ID</param>
        /// <param name="planID">计划ID</param>
        /// <param name="unitID">单元ID</param> 
        /// <param name="tableNamesDic">历史报表表名字典</param>
        /// <returns>存放创意ID的数据表</returns>
        public System.Data.DataTable GetIdeaIdByUnitId(int accid, long planID, long unitID, Dictionary<int, string> tableNamesDic)
        {
            // A pass-through like GetKeywordIdByUnitId, but for creatives.
            return AccTreeData.GetIdeaIdByUnitId(accid, planID, unitID, tableNamesDic);
        }
    }
}
