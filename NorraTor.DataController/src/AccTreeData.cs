/*
 * Keeps a static, per-account in-memory tree of plans, units, keywords and creatives next to a
 * local database reached through an AGAccDBCommand, and offers pass-through queries that return
 * DataTables. The cache is built lazily by the AccountTreeData getter or rebuilt by ResetAccData:
 * initAccData creates one IAccountTreeData per listed account and, when at least one listed
 * account exists in the database, loads plans and units for the first listed account. The write
 * methods hand each change to the command object first and then mirror it into the cache through
 * AddPlan, AddUnit, DelPlan and the related methods, but only for accounts recorded in accNameDic.
 * All fields are static and shared across the process. accountTreeData must already hold an entry
 * for an account before any cache method indexes it, or the indexer throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System;
using System.Data;
using NorraTor.Common;
using NorraTor.DataController.AccData;
using NorraTor.Entity;
using NorraTor.Interface;
using NorraTor.Common.Config;
using System.IO;
using NorraTor.Function;

namespace NorraTor.DataController
{
    /// <summary>
    /// Static-only holder; it is never instantiated, and callers reach the cache and the database
    /// wrappers through its static members.
    /// </summary>
    public class AccTreeData
    {
        /// <summary>
        /// Built once, when the type is first used, from the current user's DataPath. It ends in a
        /// backslash, so GetDownLoadFileNames and GetDownDateTime can use it directly as a
        /// directory and as a prefix.
        /// </summary>
        private static string filepath=UserInfoHelper.GetInstance().Custom.AppInfo.DataPath+"\\BatchData\\local\\";

        /// <summary>
        /// Maps an account name to that account's tree of maps: PlanMap, PlanUnitMap, UnitMap,
        /// UnitKeywordMap, UnitCreativeMap, KeywordMap and CreativeMap. It is null until
        /// initAccData runs, and null again right after ResetAccData clears it.
        /// </summary>
        private static Dictionary<string, IAccountTreeData> accountTreeData = null;

        /// <summary>
        /// Used only as a loop temporary inside initAccData. After a build it still refers to the
        /// last tree object created.
        /// </summary>
        private static IAccountTreeData iAccTreeData = null;
        /// <summary>
        /// Set to true by initAccData when none of the listed accounts exists in the database.
        /// initAccData never sets it back to false; only ResetAccData or the public setter do that.
        /// </summary>
        private static bool isNotNullValue = false;
        /// <summary>
        /// Created lazily by createDBCommand. Almost every public method calls createDBCommand
        /// first, so the methods work no matter which of them is called first.
        /// </summary>
        private static AGAccDBCommand accDBCommand = null;

        /// <summary>
        /// Holds only the account names that exist in the database; each key maps to itself. The
        /// ToDB methods use it as a gate, so a change for any other account reaches the command
        /// object but not the in-memory tree.
        /// </summary>
        private static Dictionary<string, string> accNameDic = null;
        /// <summary>
        /// With the default value of 1, initAccData leaves paused accounts out of the tree.
        /// </summary>
        private static int productID = 1;
        /// <summary>
        /// The getter builds the cache on first access. The setter replaces the dictionary as it
        /// is, without touching accNameDic, so the two can drift apart.
        /// </summary>
        public static Dictionary<string, IAccountTreeData> AccountTreeData
        {
            get
            {
                if (accountTreeData == null)
                {
                    initAccData();
                }
                return accountTreeData;
            }
            set { AccTreeData.accountTreeData = value; }
        }
        /// <summary>
        /// Empties the dictionary in place instead of setting it to null. Because the field is then
        /// not null, the AccountTreeData getter will not rebuild it.
        /// </summary>
        public static void Clear()
        {
             accountTreeData.Clear();
        }
        /// <summary>
        /// Order matters here. The fields are cleared first so that initAccData starts from
        /// nothing, and createDBCommand makes a fresh command. initAccData then rebuilds both
        /// dictionaries, and DelDataToDic runs last against the new command.
        /// </summary>
        public static void ResetAccData()
        {
            accNameDic = null;
            accountTreeData = null;
            IsNotNullValue = false;
            accDBCommand = null;
            createDBCommand();
            initAccData();
             DelDataToDic();
        }
        public static bool IsNotNullValue
        {
            set { AccTreeData.isNotNullValue = value; }
            get { return AccTreeData.isNotNullValue; }
        }

        public static string FilePath
        {
            get { return AccTreeData.filepath; }
        }


        public static Dictionary<string, string> AccNameDic
        {
            get { return AccTreeData.accNameDic; }
            set { AccTreeData.accNameDic = value; }
        }

        /// <summary>
        /// Write-only. It has an effect only before the next initAccData, because the value is read
        /// only there.
        /// </summary>
        public static int ProductID
        {
            set { AccTreeData.productID = value; }
        }

        /// <summary>
        /// Step 1 counts the listed accounts that are absent from the database and records the
        /// others in accNameDic. If every account is absent, cnt equals Count; an empty list gives
        /// 0 == 0. In that case only empty trees are created. Otherwise the trees are created and
        /// the first account's plans and units are loaded from the database. For example, with
        /// three accounts of which one is in the database, cnt is 2, not 3, so the loading branch
        /// runs.
        /// </summary>
        private static void initAccData()
        {
            accNameDic = new Dictionary<string, string>();

            // A new dictionary is assigned on every call, so an earlier cache is always discarded,
            // not merged.
            accountTreeData = new Dictionary<string, IAccountTreeData>();
            accountTreeData.Clear();
            createDBCommand();
            int cnt = 0;

            //1. compare,get the accnames which dosen't exist in db
            foreach (ZallaBexInfo accInfo in UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
            {
                // Names absent from the database are left out of accNameDic. For those names, the
                // later Add and Update methods skip the cache.
                if (!accDBCommand.AccnameIsExistInDB(accInfo.Accname))
                {
                    cnt++;
                    continue;
                }
                // The check keeps a name that is listed twice from making Dictionary.Add throw.
                if (!accNameDic.ContainsKey(accInfo.Accname))
                {
                    accNameDic.Add(accInfo.Accname, accInfo.Accname);
                }

            }

            //2. traverse all accname in clouddb ,construct object and add to dictionary or not
            if (cnt == UserInfoHelper.GetInstance().Account.CurUserAccountInfo.Count)
            {
                isNotNullValue = true;
            }

            // Both branches create the same tree objects. Only the else branch also reads rows
            // from the database.
            if (isNotNullValue)
            {
                if (UserInfoHelper.GetInstance().Account.CurUserAccountInfo != null)
                {
                    foreach (ZallaBexInfo accInfo in UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
                    {
                        if (accInfo.IsPaused && productID == 1)//简化版拦截处理
                        {
                            continue;
                        }

                        // The factory picks the tree implementation from SE. When it returns null
                        // for an SE, that account gets no entry at all, so later cache calls for
                        // it throw KeyNotFoundException.
                        iAccTreeData = AccDataFactory.GetInstance().CreateAccountTreeData(accInfo.SE);

                        if (iAccTreeData == null)
                            continue;

                        iAccTreeData.AccName = accInfo.Accname;
                        iAccTreeData.SE = accInfo.SE;

                        // When a name is listed more than once, the first tree object is kept.
                        if (!accountTreeData.ContainsKey(accInfo.Accname))
                            accountTreeData.Add(accInfo.Accname, iAccTreeData);
                    }
                }
            }
            else
            {
                if (UserInfoHelper.GetInstance().Account.CurUserAccountInfo != null)
                {
                    foreach (ZallaBexInfo accInfo in UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
                    {
                        if (accInfo.IsPaused && productID == 1)//简化版拦截处理
                        {
                            continue;
                        }

                        iAccTreeData = AccDataFactory.GetInstance().CreateAccountTreeData(accInfo.SE);

                        if (iAccTreeData == null)
                            continue;

                        iAccTreeData.AccName = accInfo.Accname;
                        iAccTreeData.SE = accInfo.SE;

                        if (!accountTreeData.ContainsKey(accInfo.Accname))
                            accountTreeData.Add(accInfo.Accname, iAccTreeData);
                    }
                }

                //必须放在for循环之外，不然仅插入一条账户数据
                if (accountTreeData.ContainsKey(UserInfoHelper.GetInstance().Account.CurUserAccountInfo[0].Accname))
                {
                    DBToPlanDataByAccount(UserInfoHelper.GetInstance().Account.CurUserAccountInfo[0].Accname);
                    DBToUnitDataByAccount(UserInfoHelper.GetInstance().Account.CurUserAccountInfo[0].Accname);
                }
                // The build ends with this call, whose only effect is to make sure accDBCommand is
                // set.
                CloseDB();

            }
        }

        /// <summary>
        /// Returns the full paths of the files in filepath that Function.IsCurAccNameReportFile
        /// matches to a non-paused account. Paused accounts are skipped here whatever productID is.
        /// A file that matches several accounts is listed once. Directory.GetFiles throws if the
        /// folder does not exist.
        /// </summary>
        public static string[] GetDownLoadFileNames()
        {
            List<string> fileNames = new List<string>();

            string[] totalFileNames = Directory.GetFiles(filepath);

            List<ZallaBexInfo> accNameList = UserInfoHelper.GetInstance().Account.CurUserAccountInfo;

            if (UserInfoHelper.GetInstance().Account.CurUserAccountInfo != null)
            {
                for (int i = 0; i < accNameList.Count; i++)
                {
                    if (accNameList[i].IsPaused)
                    {
                        continue;
                    }
                    foreach (string fileName in totalFileNames)
                    {
                        if (NorraTor.Common.Function.IsCurAccNameReportFile(fileName, filepath, accNameList[i].Accname))
                        {
                            if (!fileNames.Contains(fileName))
                            {
                                fileNames.Add(fileName);
                            }
                        }
                    }
                }
            }

            if (fileNames.Count == 0)
            {
                // When nothing matches, the result is null, not an empty array, so callers must
                // check for null.
                return null;
            }
            return fileNames.ToArray();
        }

        /// <summary>
        /// Reads a timestamp from the last underscore-separated part of the file name, which has
        /// its extension removed. A last part of at most 8 characters, for example yyyyMMdd, gets
        /// "000000" appended and becomes yyyyMMddHHmmss. The 14 characters are then rebuilt as
        /// "yyyy-MM-dd HH:mm:ss" and parsed.
        /// </summary>
        public static DateTime GetDownDateTime(string fileName)
        {
            DateTime dt = DateTime.MinValue;

            // GetFileNameWithoutExtension has already removed the directory part here, so the
            // prefix check below only matches when the bare name itself starts with filepath.
            fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            if (fileName.StartsWith(filepath))
            {
                fileName = fileName.Substring(filepath.Length, fileName.Length - filepath.Length);
            }
             string[] strs = fileName.Split('_');

            // Padding brings an 8-character date up to 14 characters. A last part shorter than 14
            // characters after this step, for example 5 characters padded to 11, makes the
            // Substring calls below throw ArgumentOutOfRangeException.
            if (strs[strs.Length - 1].Length <= 8)
            {
                strs[strs.Length - 1] = strs[strs.Length - 1] + "000000";
            }
            // When parsing fails, TryParse sets dt to DateTime.MinValue, so callers get MinValue
            // rather than an exception.
            DateTime.TryParse(strs[strs.Length - 1].Substring(0, 4) + "-" + strs[strs.Length - 1].Substring(4, 2) + "-" + strs[strs.Length - 1].Substring(6, 2) + " " + strs[strs.Length - 1].Substring(8, 2) + ":" + strs[strs.Length - 1].Substring(10, 2) + ":" + strs[strs.Length - 1].Substring(12, 2), out dt);

            return dt;
        }
        /// <summary>
        /// Lazy, check-then-create setup with no locking. Calling it again keeps the existing
        /// command object.
        /// </summary>
        private static void createDBCommand()
        {
            if (accDBCommand == null)
            {
                accDBCommand = new AGAccDBCommand();
            }
        }

        /// <summary>
        /// Does nothing for accounts that are not in accNameDic. The level value is passed through
        /// to the command unchanged.
        /// </summary>
        public static void InitDataFromDB(string curAccname, int level)
        {
            if (!accNameDic.ContainsKey(curAccname)) return;
            createDBCommand();
            accDBCommand.InitDataFromDB(curAccname,level);
        }

        public static void DelDataToDic()
        {
            createDBCommand();
            accDBCommand.delDataToDic();
        }

        /// <summary>
        /// Each element of planList must actually be a PlanInfo, or the foreach cast throws
        /// InvalidCastException. That happens after the command has already received the whole
        /// list. The cache is then updated through AddPlan for accounts that are known in the
        /// database.
        /// </summary>
        public static void AddPlanToDB(List<OperateInfo> planList)
        {
            if (planList.Count <= 0) return;
            createDBCommand();
            accDBCommand.AddPlanToDB(planList);
            foreach (PlanInfo plan in planList)
            {
                if (!accNameDic.ContainsKey(plan.AccName)) continue;
                AddPlan(plan.AccName, plan);
            }
        }

        /// <summary>
        /// The elements must be UnitInfo instances. AddUnit also creates a default plan when the
        /// unit's plan is not cached yet.
        /// </summary>
        public static void AddUnitToDB(List<OperateInfo> unitList)
        {
            if (unitList.Count <= 0) return;
            createDBCommand();
            accDBCommand.AddUnitToDB(unitList, 1);

            foreach (UnitInfo unit in unitList)
            {
                if (!accNameDic.ContainsKey(unit.AccName)) continue;
                AddUnit(unit.AccName, unit);
            }
        }

        /// <summary>
        /// For each keyword, a plan and a unit with default budget, price and pause are merged into
        /// the cache. A plan or unit that is already cached keeps its budget, price and pause. The
        /// keyword itself is not added to KeywordMap here.
        /// </summary>
        public static void AddKeywordToDB(List<OperateInfo> keywordList)
        {
            if (keywordList.Count <= 0) return;
            createDBCommand();
            accDBCommand.AddKeywordToDB(keywordList, 1);
            // The elements must be KeyWordInfo instances. A PlanInfo and a UnitInfo are built from
            // each keyword's PID, UID and names, and each one is added only when its key is
            // missing from the cache. The unit key is PID + "_" + UID, for example "12_34".
            foreach (KeyWordInfo keyword in keywordList)
            {
                if (!accNameDic.ContainsKey(keyword.AccName)) continue;
                PlanInfo plan = new PlanInfo();
                plan.AccName = keyword.AccName;
                plan.ID = keyword.PID;
                plan.Name = keyword.PlanName;
                plan.Budget = BaiduDefaultSettings.planBudget.ToString();
                plan.Pause = BaiduDefaultSettings.planPause.ToString();
                if (!accountTreeData[plan.AccName].PlanMap.ContainsKey(plan.ID))
                    AddPlan(plan.AccName, plan);

                UnitInfo unit = new UnitInfo();
                unit.AccName = keyword.AccName;
                unit.PID = keyword.PID;
                unit.PlanName = keyword.PlanName;
                unit.ID = keyword.UID;
                unit.Name = keyword.UnitName;
                unit.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString();
                unit.Pause = BaiduDefaultSettings.planPause.ToString();
                if (!accountTreeData[unit.AccName].UnitMap.ContainsKey(unit.PID + "_" + unit.ID))
                    AddUnit(unit.AccName, unit);

            }
        }

        /// <summary>
        /// Mirrors AddKeywordToDB for creatives. Each CreativeInfo supplies PID, UID and names for
        /// a default plan and unit, and these are added only when missing. The creative itself does
        /// not go into CreativeMap here.
        /// </summary>
        public static void AddCreativeToDB(List<OperateInfo> creativeList)
        {
            if (creativeList.Count <= 0) return;
            createDBCommand();
            accDBCommand.AddCreativeToDB(creativeList, 1);
            foreach (CreativeInfo creative in creativeList)
            {
                if (!accNameDic.ContainsKey(creative.AccName)) continue;
                PlanInfo plan = new PlanInfo();
                plan.AccName = creative.AccName;
                plan.ID = creative.PID;
                plan.Name = creative.PlanName;
                plan.Budget = BaiduDefaultSettings.planBudget.ToString();
                plan.Pause = BaiduDefaultSettings.planPause.ToString();
                if (!accountTreeData[plan.AccName].PlanMap.ContainsKey(plan.ID))
                    AddPlan(plan.AccName, plan);

                UnitInfo unit = new UnitInfo();
                unit.AccName = creative.AccName;
                unit.PID = creative.PID;
                unit.PlanName = creative.PlanName;
                unit.ID = creative.UID;
                unit.Name = creative.UnitName;
                unit.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString(); ;
                unit.Pause = BaiduDefaultSettings.planPause.ToString();
                if (!accountTreeData[unit.AccName].UnitMap.ContainsKey(unit.PID + "_" + unit.ID))
                    AddUnit(unit.AccName, unit);
            }
        }

        /// <summary>
        /// The change goes only to the command object; the cache is left as it is.
        /// </summary>
        public static void UpdatePlanNWToDB(List<OperateInfo> planList)
        {
            if (planList.Count <= 0) return;
            createDBCommand();
            accDBCommand.UpdatePlanNWToDB(planList);
        }
        public static void UpdateUnitNWToDB(List<OperateInfo> unitList)
        {
            if (unitList.Count <= 0) return;
            createDBCommand();
            accDBCommand.UpdateUnitNWToDB(unitList);
        }

        /// <summary>
        /// Unlike the NW variant above, this one also mirrors each plan into the cache. AddPlan
        /// overwrites Budget and Pause on a cached plan and keeps its Name.
        /// </summary>
        public static void UpdatePlanToDB(List<OperateInfo> planList)
        {
            if (planList.Count <= 0) return;
            createDBCommand();
            accDBCommand.UpdatePlanToDB(planList);
            foreach (PlanInfo plan in planList)
            {
                if (!accNameDic.ContainsKey(plan.AccName)) continue;
                AddPlan(plan.AccName, plan);
            }
        }

        /// <summary>
        /// AddUnit changes only Pause on a unit that is already cached, so a new MaxPrice or Name
        /// reaches the command object but not UnitMap.
        /// </summary>
        public static void UpdateUnitToDB(List<OperateInfo> unitList)
        {
            if (unitList.Count <= 0) return;
            createDBCommand();
            accDBCommand.UpdateUnitToDB(unitList);

            foreach (UnitInfo unit in unitList)
            {
                if (!accNameDic.ContainsKey(unit.AccName)) continue;
                AddUnit(unit.AccName, unit);
            }
        }

        /// <summary>
        /// Same cache effect as AddKeywordToDB: defaults only fill in a plan or unit that is not
        /// cached yet, and KeywordMap is not touched.
        /// </summary>
        public static void UpdateKeywordToDB(List<OperateInfo> keywordList)
        {
            if (keywordList.Count <= 0) return;
            createDBCommand();
            accDBCommand.UpdateKeywordToDB(keywordList);
            foreach (KeyWordInfo keyword in keywordList)
            {
                if (!accNameDic.ContainsKey(keyword.AccName)) continue;
                PlanInfo plan = new PlanInfo();
                plan.AccName = keyword.AccName;
                plan.ID = keyword.PID;
                plan.Name = keyword.PlanName;
                plan.Budget = BaiduDefaultSettings.planBudget.ToString();
                plan.Pause = BaiduDefaultSettings.planPause.ToString();
                if (!accountTreeData[plan.AccName].PlanMap.ContainsKey(plan.ID))
                    AddPlan(plan.AccName, plan);

                UnitInfo unit = new UnitInfo();
                unit.AccName = keyword.AccName;
                unit.PID = keyword.PID;
                unit.PlanName = keyword.PlanName;
                unit.ID = keyword.UID;
                unit.Name = keyword.UnitName;
                unit.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString();
                unit.Pause = BaiduDefaultSettings.planPause.ToString();
                if (!accountTreeData[unit.AccName].UnitMap.ContainsKey(unit.PID + "_" + unit.ID))
                    AddUnit(unit.AccName, unit);

            }
        }

        /// <summary>
        /// Returns without doing anything when accname is null or empty, or when either ID is zero
        /// or negative. price and status are passed through without checks, and the cache is not
        /// updated.
        /// </summary>
        public static void UpdateKeywordPriceStatusToDB(string accname, long src2, long src3, double price,string status)
        {
            if ( string.IsNullOrEmpty(accname) ||  src2 <= 0 || src3 <= 0)
                return;
            createDBCommand();
            accDBCommand.UpdateKeywordPriceStatusToDB(accname, src2, src3, price,status);
        }

        /// <summary>
        /// The cache is not updated, so CreativeMap keeps its old values until it is loaded again.
        /// </summary>
        public static void UpdateCreativeToDB(List<OperateInfo> creativeList)
        {
            if (creativeList.Count <= 0) return;
            createDBCommand();
            accDBCommand.UpdateCreativeToDB(creativeList);
        }

        /// <summary>
        /// DelPlan runs after the command call and removes the plan from the cache together with
        /// every unit, keyword and creative listed under it.
        /// </summary>
        public static void DeletePlanToDB(string curAccname, string planID)
        {
            if (!accNameDic.ContainsKey(curAccname)) return;
            createDBCommand();
            accDBCommand.DeletePlanToDB(curAccname, planID);
            DelPlan(curAccname, planID);
        }
        public static void DeleteUnitToDB(string curAccname, string planID, string unitID)
        {
            if (!accNameDic.ContainsKey(curAccname)) return;
            createDBCommand();
            accDBCommand.DeleteUnitToDB(curAccname, planID, unitID);
            DelUnit(curAccname, planID, unitID);
        }

        /// <summary>
        /// Only the command object is updated. KeywordMap and UnitKeywordMap keep the keyword.
        /// </summary>
        public static void DeleteKeywordToDB(string curAccname, string planID, string unitID, string keyWordID)
        {
            if (!accNameDic.ContainsKey(curAccname)) return;
            createDBCommand();
            accDBCommand.DeleteKeywordToDB(curAccname, planID, unitID, keyWordID);
        }

        public static void DeleteCreativeToDB(string curAccname, string planID, string unitID, string creativeID)
        {
            if (!accNameDic.ContainsKey(curAccname)) return;
            createDBCommand();
            accDBCommand.DeleteCreativeToDB(curAccname, planID, unitID, creativeID);
        }

        /// <summary>
        /// Returns the command's table as it is, with no conversion and no cache update. The
        /// DataTable wrappers that follow work the same way.
        /// </summary>
        public static System.Data.DataTable DBToPlanByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToPlanDataByAccount(curAccname);
            return dt;
        }

        public static System.Data.DataTable DBToUnitByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToUnitDataByAccount(curAccname);
            return dt;
        }
        public static System.Data.DataTable DBToUnitByPlan(string curAccname,string planID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToUnitByPlan(curAccname, planID);
            return dt;
        }

        public static System.Data.DataTable  DBToPlanIDAndName(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.GetPlanIDAndNameByAccName(curAccname);
            return dt;
        }
        public static System.Data.DataTable DBToUnitIDAndNameByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToUnitIDAndNameByAccount(curAccname);
            return dt;
        }
        public static System.Data.DataTable DBToUnitIDAndNameByPlan(string curAccname,string planID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToUnitIDAndNameByPlan(curAccname,planID);
            return dt;
        }
      
        public static System.Data.DataTable DBToKeywordByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordDataByAccount(curAccname);
            return dt;
        }
         public static System.Data.DataTable DBToKeywordNameByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordNameByAccount(curAccname);
            return dt;
        }

        public static System.Data.DataTable DBToKeywordByPlan(string curAccname,string planID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordByPlan(curAccname, planID);
            return dt;
        }
        public static System.Data.DataTable DBToKeywordByUnit(string curAccname, string planID, string unitID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordByUnit(curAccname, planID, unitID);
            return dt;
        }

        public static System.Data.DataTable DBToCreativeByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToCreativeDataByAccount(curAccname);
            return dt;
        }
        public static System.Data.DataTable DBToCreativeByPlan(string curAccname,string planID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToCreativeByPlan(curAccname, planID);
            return dt;
        }
        public static System.Data.DataTable DBToCreativeByUnit(string curAccname, string planID, string unitID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToCreativeByUnit(curAccname, planID, unitID);
            return dt;
        }
        public static System.Data.DataTable DBToCurrentCreativeData(string curAccname, string creativeID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToCurrentCreativeData(curAccname, creativeID);
            return dt;
        }
        /// <summary>
        /// Turns rows into an ID-to-name map using column src1 for the ID and des1 for the name.
        /// When src1 cannot be parsed as a long, TryParse sets id to 0. Duplicate IDs keep the
        /// first name, so two unparsable rows both map to 0 with the first row's name.
        /// </summary>
        public static Dictionary<long,string> GetPlanIDAndNameByAccName(string curAccname)
        {
            Dictionary<long,string> result=new Dictionary<long,string>();
            createDBCommand();
            DataTable dt = accDBCommand.GetPlanIDAndNameByAccName(curAccname);
            if (dt != null)
            {
                long id = 0;
                string name = "";
                foreach (DataRow dr in dt.Rows)
                {
                    long.TryParse(dr["src1"].ToString(), out id);
                    name = dr["des1"].ToString();
                    if (!result.ContainsKey(id))
                    {
                        result.Add(id, name);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Same conversion as GetPlanIDAndNameByAccName, but it reads the unit columns src2 and
        /// des2 from the rows the command returns for one plan.
        /// </summary>
        public static Dictionary<long, string> DBToUnitIDAndNameByPlanID(string curAccname,string planID)
        {
            Dictionary<long, string> result = new Dictionary<long, string>();
            createDBCommand();
            DataTable dt = accDBCommand.DBToUnitIDAndNameByPlan(curAccname, planID);
            if (dt != null)
            {
                long id = 0;
                string name = "";
                foreach (DataRow dr in dt.Rows)
                {
                    long.TryParse(dr["src2"].ToString(), out id);
                    name = dr["des2"].ToString();
                    if (!result.ContainsKey(id))
                    {
                        result.Add(id, name);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Loads each plan row into the cache through AddPlan. The numeric pause column becomes the
        /// text "true" only when it parses to 1; 0, other numbers and text that cannot be parsed
        /// all become "false". Budget is kept as the column's text.
        /// </summary>
        public static void DBToPlanDataByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToPlanDataByAccount(curAccname);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                PlanInfo plan;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    plan = new PlanInfo();
                    plan.AccName = curAccname;
                    plan.ID = dr["src1"].ToString();
                    plan.Name = dr["des1"].ToString();
                    plan.Budget = dr["budget"].ToString();

                    // _paused is reset before each parse, but TryParse writes 0 on failure anyway,
                    // so a bad value always gives "false".
                    int.TryParse(dr["pause"].ToString(), out _paused);
                    plan.Pause = _paused == 1 ? "true" : "false";

                    AddPlan(curAccname, plan);
                }
            }
        }


        /// <summary>
        /// src1 is the plan ID and src2 the unit ID, so AddUnit builds the key "src1_src2". No
        /// PlanName is set, so a plan created here by default has an empty or null name.
        /// </summary>
        public static void DBToUnitDataByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToUnitDataByAccount(curAccname);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                UnitInfo unit;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    unit = new UnitInfo();
                    unit.AccName = curAccname;
                    unit.PID = dr["src1"].ToString();
                    unit.ID = dr["src2"].ToString();
                    unit.Name = dr["des2"].ToString();
                    unit.MaxPrice = dr["maxPrice"].ToString();

                    int.TryParse(dr["pause"].ToString(), out _paused);
                    unit.Pause = _paused == 1 ? "true" : "false";

                    AddUnit(curAccname, unit);
                }
            }

        }

        /// <summary>
        /// Fills KeywordMap and UnitKeywordMap with every keyword of the account. Missing plans and
        /// units are created with default values on the way, and for keywords already cached
        /// AddKeyWord only overwrites MatchType, Price, URL and Pause when they are non-empty.
        /// </summary>
        public static void DBToKeywordDataByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordDataByAccount(curAccname);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                KeyWordInfo keyword;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    keyword = new KeyWordInfo();
                    keyword.AccName = curAccname;
                    keyword.PID = dr["src1"].ToString();
                    keyword.UID = dr["src2"].ToString();
                    keyword.ID = dr["src3"].ToString();
                    keyword.Name = dr["des3"].ToString();
                    keyword.MatchType = dr["matchType"].ToString();
                    keyword.Price = dr["price"].ToString();
                    keyword.URL = dr["trackingUrl"].ToString();
                    keyword.RealURL = dr["url"].ToString();
                    int.TryParse(dr["pause"].ToString(), out _paused);
                    keyword.Pause = _paused == 1 ? "true" : "false";

                    keyword.Quality = dr["quality"].ToString();

                    keyword.Status = dr["status"].ToString();
                    AddKeyWord(curAccname, keyword);
                }
            }
        }


        /// <summary>
        /// Unlike the plan and unit variants below, this loader also copies the status column into
        /// each creative.
        /// </summary>
        public static void DBToCreativeDataByAccount(string curAccname)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToCreativeDataByAccount(curAccname);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                CreativeInfo creative;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    creative = new CreativeInfo();
                    creative.AccName = curAccname;
                    creative.PID = dr["src1"].ToString();
                    creative.UID = dr["src2"].ToString();
                    creative.ID = dr["src3"].ToString();
                    creative.Name = dr["des3"].ToString();
                    creative.Description1 = dr["des4"].ToString();
                    creative.Description2 = dr["des5"].ToString();
                    creative.DestinationUrl = dr["url"].ToString();
                    creative.DisplayUrl = dr["displayUrl"].ToString();
                    int.TryParse(dr["pause"].ToString(), out _paused);
                    creative.Pause = _paused == 1 ? "true" : "false";

                    creative.Status = dr["status"].ToString();
                    AddCreative(curAccname, creative);
                }
            }
        }


        /// <summary>
        /// The same row mapping as DBToKeywordDataByAccount, limited to the rows the command
        /// returns for planID.
        /// </summary>
        public static void DBToKeywordDataByPlan(string curAccname, string planID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordDataByPlan(curAccname, planID);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                KeyWordInfo keyword;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    keyword = new KeyWordInfo();
                    keyword.AccName = curAccname;
                    keyword.PID = dr["src1"].ToString();
                    keyword.UID = dr["src2"].ToString();
                    keyword.ID = dr["src3"].ToString();
                    keyword.Name = dr["des3"].ToString();
                    keyword.MatchType = dr["matchType"].ToString();
                    keyword.Price = dr["price"].ToString();
                    keyword.URL = dr["trackingUrl"].ToString();
                    keyword.RealURL = dr["url"].ToString();
                    int.TryParse(dr["pause"].ToString(), out _paused);
                    keyword.Pause = _paused == 1 ? "true" : "false";

                    keyword.Quality = dr["quality"].ToString();

                    keyword.Status = dr["status"].ToString();
                    AddKeyWord(curAccname, keyword);
                }
            }
        }


        /// <summary>
        /// Status is not read here, so a creative first cached through this loader has no Status,
        /// and an existing one keeps its old Status.
        /// </summary>
        public static void DBToCreativeDataByPlan(string curAccname, string planID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToCreativeDataByPlan(curAccname, planID);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                CreativeInfo creative;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    creative = new CreativeInfo();
                    creative.AccName = curAccname;
                    creative.PID = dr["src1"].ToString();
                    creative.UID = dr["src2"].ToString();
                    creative.ID = dr["src3"].ToString();
                    creative.Name = dr["des3"].ToString();
                    creative.Description1 = dr["des4"].ToString();
                    creative.Description2 = dr["des5"].ToString();
                    creative.DestinationUrl = dr["url"].ToString();
                    creative.DisplayUrl = dr["displayUrl"].ToString();
                    int.TryParse(dr["pause"].ToString(), out _paused);
                    creative.Pause = _paused == 1 ? "true" : "false";

                    AddCreative(curAccname, creative);
                }
            }
        }

        /// <summary>
        /// Only the account and unitID are passed to the command, with no plan ID. Each row's src1
        /// still supplies PID for the cache keys.
        /// </summary>
        public static void DBToKeywordDataByUnit(string curAccname, string unitID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordDataByUnit(curAccname, unitID);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                KeyWordInfo keyword;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    keyword = new KeyWordInfo();
                    keyword.AccName = curAccname;
                    keyword.PID = dr["src1"].ToString();
                    keyword.UID = dr["src2"].ToString();
                    keyword.ID = dr["src3"].ToString();
                    keyword.Name = dr["des3"].ToString();
                    keyword.MatchType = dr["matchType"].ToString();
                    keyword.Price = dr["price"].ToString();
                    keyword.URL = dr["trackingUrl"].ToString();
                    keyword.RealURL = dr["url"].ToString();
                    int.TryParse(dr["pause"].ToString(), out _paused);
                    keyword.Pause = _paused == 1 ? "true" : "false";

                    keyword.Quality = dr["quality"].ToString();

                    keyword.Status = dr["status"].ToString();
                    AddKeyWord(curAccname, keyword);
                }
            }
        }


        /// <summary>
        /// As in DBToCreativeDataByPlan, Status is not copied.
        /// </summary>
        public static void DBToCreativeDataByUnit(string curAccname, string unitID)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToCreativeDataByUnit(curAccname, unitID);

            if (dt != null && dt.Rows.Count > 0)
            {
                int _paused = 0;
                CreativeInfo creative;
                foreach (DataRow dr in dt.Rows)
                {
                    _paused = 0;
                    creative = new CreativeInfo();
                    creative.AccName = curAccname;
                    creative.PID = dr["src1"].ToString();
                    creative.UID = dr["src2"].ToString();
                    creative.ID = dr["src3"].ToString();
                    creative.Name = dr["des3"].ToString();
                    creative.Description1 = dr["des4"].ToString();
                    creative.Description2 = dr["des5"].ToString();
                    creative.DestinationUrl = dr["url"].ToString();
                    creative.DisplayUrl = dr["displayUrl"].ToString();
                    int.TryParse(dr["pause"].ToString(), out _paused);
                    creative.Pause = _paused == 1 ? "true" : "false";

                    AddCreative(curAccname, creative);
                }
            }
        }

        /// <summary>
        /// Unlike the other wrappers, it does not call createDBCommand. Any exception is logged
        /// through CLLog and reported as false, so false can mean either "absent" or "lookup
        /// failed".
        /// </summary>
        public static bool AccnameIsExistInDB(string curAccname)
        {
            bool isExist;
            try
            {
                isExist = accDBCommand.AccnameIsExistInDB(curAccname);
                return isExist;
            }
            catch (Exception e)
            {
                CLLog.Error("AccnameIsExistInDB()", e);
            }
            return false;
        }


        /// <summary>
        /// Stores a copy and returns the argument, so changes the caller later makes to the
        /// returned object do not reach the cache. Pause must be non-null, because ToLower runs on
        /// it in both branches.
        /// </summary>
        public static PlanInfo AddPlan(string curAccname, PlanInfo plan)
        {
            if (plan == null)
                return null;
            if (!accountTreeData[curAccname].PlanMap.ContainsKey(plan.ID))
            {
                PlanInfo p = new PlanInfo();
                p.AccName = plan.AccName;
                p.Budget = plan.Budget;
                p.ID = plan.ID;
                p.Name = plan.Name;
                // "true" in any letter case, or the literal 暂停, becomes "true"; every other value
                // becomes "false", so the cache only ever holds those two strings.
                if (plan.Pause.ToLower() == "true" || plan.Pause.ToLower() == "暂停")
                {
                    p.Pause = "true";
                }
                else
                {
                    p.Pause = "false";
                }
                accountTreeData[curAccname].PlanMap.Add(plan.ID, p);
            }
            else
            {
                // For a plan that is already cached, only Budget and Pause are refreshed; Name and
                // AccName keep their first values.
                accountTreeData[curAccname].PlanMap[plan.ID].Budget = plan.Budget;
                if (plan.Pause.ToLower() == "true" || plan.Pause.ToLower() == "暂停")
                {
                    accountTreeData[curAccname].PlanMap[plan.ID].Pause = "true";
                }
                else
                {
                    accountTreeData[curAccname].PlanMap[plan.ID].Pause = "false";
                }

            }

            // Every cached plan has a unit-ID list, which ClearUnitCache and AddUnit rely on when
            // they index PlanUnitMap by plan ID.
            if (!accountTreeData[curAccname].PlanUnitMap.ContainsKey(plan.ID))
            {
                accountTreeData[curAccname].PlanUnitMap.Add(plan.ID, new List<string>());
            }
            return plan;
        }

        /// <summary>
        /// Adds or refreshes a unit under the key PID + "_" + ID, for example PID "12" and ID "34"
        /// give "12_34". The parent plan is created first when it is missing. The unit ID is listed
        /// under its plan, and empty keyword and creative lists are set up for the unit key.
        /// </summary>
        public static UnitInfo AddUnit(string curAccname, UnitInfo unit)
        {
            if (unit == null)
                return null;

            string unitKey = unit.PID + "_" + unit.ID;
            if (!accountTreeData[curAccname].PlanMap.ContainsKey(unit.PID))
            {
                PlanInfo p = new PlanInfo();
                p.AccName = unit.AccName;
                p.ID = unit.PID;
                p.Name = unit.PlanName;
                p.Budget = BaiduDefaultSettings.planBudget.ToString();
                p.Pause = BaiduDefaultSettings.planPause.ToString();
                // The default plan is filed under unit.AccName, not curAccname, so the two are
                // expected to be the same.
                AddPlan(p.AccName, p);
            }
            // The ContainsKey guard is normally met, because AddPlan has just made sure the list
            // exists. The Contains check keeps the list free of duplicates.
            if (accountTreeData[curAccname].PlanUnitMap.ContainsKey(unit.PID) && !accountTreeData[curAccname].PlanUnitMap[unit.PID].Contains(unit.ID))
            {
                accountTreeData[curAccname].PlanUnitMap[unit.PID].Add(unit.ID);
            }
            if (!accountTreeData[curAccname].UnitMap.ContainsKey(unitKey))
            {
                UnitInfo u = new UnitInfo();
                u.AccName = unit.AccName;
                u.PID = unit.PID;
                u.ID = unit.ID;
                u.MaxPrice = unit.MaxPrice;
                u.Name = unit.Name;
                if (unit.Pause.ToLower() == "true" || unit.Pause.ToLower() == "暂停")
                {
                    u.Pause = "true";
                }
                else
                {
                    u.Pause = "false";
                }
                u.PlanName = unit.PlanName;
                accountTreeData[curAccname].UnitMap.Add(unitKey, u);
            }
            else
            {
                // For a unit that is already cached, only Pause is refreshed; MaxPrice, Name and
                // PlanName keep their cached values.
                if (unit.Pause.ToLower() == "true" || unit.Pause.ToLower() == "暂停")
                {
                    accountTreeData[curAccname].UnitMap[unitKey].Pause = "true";
                }
                else
                {
                    accountTreeData[curAccname].UnitMap[unitKey].Pause = "false";
                }
            }

            // These lists are what DelUnit walks to delete child keywords and creatives, so every
            // cached unit has both of them.
            if (!accountTreeData[curAccname].UnitKeywordMap.ContainsKey(unitKey))
            {
                accountTreeData[curAccname].UnitKeywordMap.Add(unitKey, new List<string>());
            }

            if (!accountTreeData[curAccname].UnitCreativeMap.ContainsKey(unitKey))
            {
                accountTreeData[curAccname].UnitCreativeMap.Add(unitKey, new List<string>());
            }



            return unit;
        }

        /// <summary>
        /// Adds a keyword and creates any missing plan and unit with default values. For an
        /// existing keyword every non-empty field among MatchType, Price, URL and Pause is
        /// applied. For example, a keyword carrying both MatchType and Price updates both.
        /// </summary>
        public static KeyWordInfo AddKeyWord(string curAccname, KeyWordInfo keyword)
        {
            if (keyword == null)
                return null;

            // Keywords are keyed by plan, unit and keyword ID, for example "12_34_56", so the same
            // keyword ID under another unit is a separate entry.
            string keyKey = keyword.PID + "_" + keyword.UID + "_" + keyword.ID;
            string unitKey = keyword.PID + "_" + keyword.UID;
            if (!accountTreeData[curAccname].PlanMap.ContainsKey(keyword.PID))
            {
                PlanInfo p = new PlanInfo();
                p.AccName = keyword.AccName;
                p.ID = keyword.PID;
                p.Name = keyword.PlanName;
                p.Budget = BaiduDefaultSettings.planBudget.ToString();
                p.Pause = BaiduDefaultSettings.planPause.ToString();
                AddPlan(p.AccName, p);
            }
            if (!accountTreeData[curAccname].UnitMap.ContainsKey(unitKey))
            {
                UnitInfo u = new UnitInfo();
                u.AccName = keyword.AccName;
                u.PID = keyword.PID;
                u.PlanName = keyword.PlanName;
                u.ID = keyword.UID;
                u.Name = keyword.UnitName;
                u.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString();
                u.Pause = BaiduDefaultSettings.planPause.ToString();
                AddUnit(u.AccName, u);

            }
            // Records the keyword ID under its unit so that DelUnit can find it. On the
            // new-keyword path Pause must be non-null, because ToLower runs on it without a check.
            if (accountTreeData[curAccname].UnitKeywordMap.ContainsKey(unitKey) && !accountTreeData[curAccname].UnitKeywordMap[unitKey].Contains(keyword.ID))
            {
                accountTreeData[curAccname].UnitKeywordMap[unitKey].Add(keyword.ID);
            }
            if (!accountTreeData[curAccname].KeywordMap.ContainsKey(keyKey))
            {
                KeyWordInfo k = new KeyWordInfo();
                k.AccName = keyword.AccName;
                k.Bid = keyword.Bid;
                k.CustomInfo = keyword.CustomInfo;
                k.ID = keyword.ID;
                k.MatchType = keyword.MatchType;
                k.Name = keyword.Name;
                if (keyword.Pause.ToLower() == "true" || keyword.Pause.ToLower() == "暂停")
                {
                    k.Pause = "true";
                }
                else
                {
                    k.Pause = "false";
                }
                k.PID = keyword.PID;
                k.PlanName = keyword.PlanName;
                k.Price = keyword.Price;
                k.Quality = keyword.Quality;
                k.RealURL = keyword.RealURL;
                k.Status = keyword.Status;
                k.UID = keyword.UID;
                k.UnitName = keyword.UnitName;
                k.URL = keyword.URL;
                accountTreeData[curAccname].KeywordMap.Add(keyKey, k);
            }
            else
            {
                // Empty or null fields in the update leave the cached values in place. Name,
                // Quality, Status and RealURL are never changed on this path.
                if (!string.IsNullOrEmpty(keyword.MatchType))
                {
                    accountTreeData[curAccname].KeywordMap[keyKey].MatchType = keyword.MatchType;
                }
                if (!string.IsNullOrEmpty(keyword.Price))
                {
                    accountTreeData[curAccname].KeywordMap[keyKey].Price = keyword.Price;
                }
                if (!string.IsNullOrEmpty(keyword.URL))
                {
                    accountTreeData[curAccname].KeywordMap[keyKey].URL = keyword.URL;

                }
                if (!string.IsNullOrEmpty(keyword.Pause))
                {
                    if (keyword.Pause.ToLower() == "true" || keyword.Pause.ToLower() == "暂停")
                    {
                        accountTreeData[curAccname].KeywordMap[keyKey].Pause = "true";
                    }
                    else
                    {
                        accountTreeData[curAccname].KeywordMap[keyKey].Pause = "false";
                    }
                }
            }
            return keyword;
        }

        /// <summary>
        /// Works like AddKeyWord under the key PID_UID_ID. For a creative that is already cached,
        /// though, Name, both descriptions, both URLs and Pause are overwritten even when they are
        /// empty, and Status is kept. Pause must be non-null on both paths.
        /// </summary>
        public static CreativeInfo AddCreative(string curAccname, CreativeInfo creative)
        {
            if (creative == null)
                return null;

            string creativeKey = creative.PID + "_" + creative.UID + "_" + creative.ID;
            string unitKey = creative.PID + "_" + creative.UID;
            if (!accountTreeData[curAccname].PlanMap.ContainsKey(creative.PID))
            {
                PlanInfo p = new PlanInfo();
                p.AccName = creative.AccName;
                p.ID = creative.PID;
                p.Name = creative.PlanName;
                p.Budget = BaiduDefaultSettings.planBudget.ToString();
                p.Pause = BaiduDefaultSettings.planPause.ToString();
                AddPlan(p.AccName, p);
            }
            if (!accountTreeData[curAccname].UnitMap.ContainsKey(unitKey))
            {
                UnitInfo u = new UnitInfo();
                u.AccName = creative.AccName;
                u.PID = creative.PID;
                u.PlanName = creative.PlanName;
                u.ID = creative.UID;
                u.Name = creative.UnitName;
                u.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString();
                u.Pause = BaiduDefaultSettings.planPause.ToString();
                AddUnit(u.AccName, u);

            }
            // Lists the creative under its unit key for DelUnit. The guard holds once AddUnit has
            // run for that unit.
            if (accountTreeData[curAccname].UnitCreativeMap.ContainsKey(unitKey) && !accountTreeData[curAccname].UnitCreativeMap[unitKey].Contains(creative.ID))
            {
                accountTreeData[curAccname].UnitCreativeMap[unitKey].Add(creative.ID);
            }
            if (!accountTreeData[curAccname].CreativeMap.ContainsKey(creativeKey))
            {
                CreativeInfo c = new CreativeInfo();
                c.AccName = creative.AccName;
                c.Description1 = creative.Description1;
                c.Description2 = creative.Description2;
                c.DestinationUrl = creative.DestinationUrl;
                c.DisplayUrl = creative.DisplayUrl;
                c.ID = creative.ID;
                c.Name = creative.Name;
                if (creative.Pause.ToLower() == "true" || creative.Pause.ToLower() == "暂停")
                {
                    c.Pause = "true";
                }
                else
                {
                    c.Pause = "false";
                }
                c.PID = creative.PID;
                c.PlanName = creative.PlanName;
                c.UID = creative.UID;
                c.UnitName = creative.UnitName;
                c.Status = creative.Status;

                accountTreeData[curAccname].CreativeMap.Add(creativeKey, c);
            }
            else
            {
                accountTreeData[curAccname].CreativeMap[creativeKey].Name = creative.Name;
                accountTreeData[curAccname].CreativeMap[creativeKey].Description1 = creative.Description1;
                accountTreeData[curAccname].CreativeMap[creativeKey].Description2 = creative.Description2;
                accountTreeData[curAccname].CreativeMap[creativeKey].DestinationUrl = creative.DestinationUrl;
                accountTreeData[curAccname].CreativeMap[creativeKey].DisplayUrl = creative.DisplayUrl;
                if (creative.Pause.ToLower() == "true" || creative.Pause.ToLower() == "暂停")
                {
                    accountTreeData[curAccname].CreativeMap[creativeKey].Pause = "true";
                }
                else
                {
                    accountTreeData[curAccname].CreativeMap[creativeKey].Pause = "false";
                }
            }
            return creative;
        }

        /// <summary>
        /// Removes the plan and then each unit listed under it. DelUnit does not change
        /// PlanUnitMap, so enumerating the list while units are deleted is allowed. Finally the
        /// plan's list is dropped. An ID that is not cached is ignored, because Dictionary.Remove
        /// simply returns false.
        /// </summary>
        public static void DelPlan(string curAccname, string id)
        {
            accountTreeData[curAccname].PlanMap.Remove(id);

            if (accountTreeData[curAccname].PlanUnitMap.ContainsKey(id))
            {
                foreach (string uID in accountTreeData[curAccname].PlanUnitMap[id])
                {
                    DelUnit(curAccname, id, uID);
                }
                accountTreeData[curAccname].PlanUnitMap.Remove(id);
            }
        }

        /// <summary>
        /// Cascades from the unit to each keyword and creative ID recorded under PID_ID, then drops
        /// both lists. The unit ID stays in its plan's PlanUnitMap list.
        /// </summary>
        public static void DelUnit(string curAccname, string planID, string id)
        {
            string unitKey = planID + "_" + id;
            accountTreeData[curAccname].UnitMap.Remove(unitKey);
            string keyKey;
            if (accountTreeData[curAccname].UnitKeywordMap.ContainsKey(unitKey))
            {
                foreach (string kID in accountTreeData[curAccname].UnitKeywordMap[unitKey])
                {
                    keyKey = kID;
                    DelKeyword(curAccname, planID, id, keyKey);
                }
                accountTreeData[curAccname].UnitKeywordMap.Remove(unitKey);
            }

            if (accountTreeData[curAccname].UnitCreativeMap.ContainsKey(unitKey))
            {
                foreach (string cID in accountTreeData[curAccname].UnitCreativeMap[unitKey])
                {
                    keyKey = cID;
                    DelCreative(curAccname, planID, id, keyKey);
                }
                accountTreeData[curAccname].UnitCreativeMap.Remove(unitKey);
            }
        }

        /// <summary>
        /// Removes only the KeywordMap entry. The ID stays in the unit's UnitKeywordMap list, and a
        /// missing key is ignored.
        /// </summary>
        public static void DelKeyword(string curAccname, string planID, string unitID, string id)
        {
            string keyKey = planID + "_" + unitID + "_" + id;
            accountTreeData[curAccname].KeywordMap.Remove(keyKey);
        }

        /// <summary>
        /// Removes only the CreativeMap entry, leaving the ID in UnitCreativeMap.
        /// </summary>
        public static void DelCreative(string curAccname, string planID, string unitID, string id)
        {
            string keyKey = planID + "_" + unitID + "_" + id;
            accountTreeData[curAccname].CreativeMap.Remove(keyKey);
        }


        /// <summary>
        /// 清理计划缓存
        /// </summary>
        public static void ClearPlanCache(string curAccname)
        {

            // Units, keywords and creatives stay cached. Only the plans and their unit-ID lists
            // go.
            accountTreeData[curAccname].PlanMap.Clear();
            accountTreeData[curAccname].PlanUnitMap.Clear();
        }

        /// <summary>
        /// 清理单元缓存
        /// </summary>
        public static void ClearUnitCache(string curAccname)
        {
            // Every plan in PlanMap must have a PlanUnitMap entry, or the indexer throws. AddPlan
            // sets one up for each plan it adds. The lists are emptied but their keys stay, so
            // later AddUnit calls can append to them again.
            foreach (string pID in accountTreeData[curAccname].PlanMap.Keys)
            {
                accountTreeData[curAccname].PlanUnitMap[pID].Clear();
            }

            accountTreeData[curAccname].UnitMap.Clear();
            string unitKey = null;
            // The unit keys stay in UnitKeywordMap and UnitCreativeMap with empty lists, while
            // KeywordMap and CreativeMap keep their entries.
            foreach (string uID in accountTreeData[curAccname].UnitKeywordMap.Keys)
            {
                unitKey = uID;
                accountTreeData[curAccname].UnitKeywordMap[unitKey].Clear();
            }
            foreach (string uID in accountTreeData[curAccname].UnitCreativeMap.Keys)
            {
                unitKey = uID;
                accountTreeData[curAccname].UnitCreativeMap[unitKey].Clear();
            }
        }

        /// <summary>
        /// 清理关键词缓存
        /// </summary>
        public static void ClearKeywordCache(string curAccname)
        {
            // Only the list contents change while the keys are enumerated, which is why the
            // foreach over Keys does not throw.
            foreach (string uID in accountTreeData[curAccname].UnitKeywordMap.Keys)
            {
                accountTreeData[curAccname].UnitKeywordMap[uID].Clear();
            }
            accountTreeData[curAccname].KeywordMap.Clear();
        }
        /// <summary>
        /// 清理创意缓存
        /// </summary>
        public static void ClearCreativeCache(string curAccname)
        {
            foreach (string uID in accountTreeData[curAccname].UnitCreativeMap.Keys)
            {
                accountTreeData[curAccname].UnitCreativeMap[uID].Clear();
            }
            accountTreeData[curAccname].CreativeMap.Clear();
        }

        /// <summary>
        /// Its only effect is to make sure accDBCommand is set, through createDBCommand.
        /// </summary>
        public static void CloseDB()
        {
            createDBCommand();
        }

        /// <summary>
        /// Affects only the command's stored rows. The in-memory tree for curAccname is not cleared
        /// here.
        /// </summary>
        public static void DeleteAccnameAllRowsData(string curAccname)
        {
            createDBCommand();
            accDBCommand.DeleteAccnameAllRowsData(curAccname);
        }

        public static void DeleteAccnamePlanData(string curAccname)
        {
            createDBCommand();
            accDBCommand.DeleteAccnamePlanData(curAccname);
        }

        public static System.Data.DataTable DBToPlanByAccount(string curAccname, string searchKey)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToPlanDataByAccount(curAccname, searchKey);
            return dt;
        }

        public static System.Data.DataTable DBToUnitByAccount(string curAccname, string searchKey)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToUnitDataByAccount(curAccname, searchKey);
            return dt;
        }

        /// <summary>
        /// accIndex is passed by ref, so the command can change the caller's variable. id is passed
        /// through unchanged.
        /// </summary>
        public static System.Data.DataTable DBToKeywordByAccount(List<string> accNames, int id, ref int accIndex, string searchKey)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordDataByAccount(accNames, id, ref accIndex, searchKey);
            return dt;
        }

        /// <summary>
        /// Returns the command's count for the same accNames and searchKey that the paged
        /// DBToKeywordByAccount overload takes.
        /// </summary>
        public static int getDBToKeywordDataCnt(List<string> accNames, string searchKey)
        {
            createDBCommand();
            int result = accDBCommand.getDBToKeywordDataCnt(accNames, searchKey);
            return result;
        }

        public static System.Data.DataTable DBToKeywordByAccount(string curAccname, string searchKey)
        {
            createDBCommand();
            DataTable dt = accDBCommand.DBToKeywordDataByAccount(curAccname, searchKey);
            return dt;
        }

        /// <summary>
        /// Passes the numeric account and IDs and the table-name map straight to the command, and
        /// returns its table without using the cache.
        /// </summary>
        public static DataTable GetKeywordIdByUnitId(int accid,long planID,long unitID,Dictionary<int,string> tableNamesDic)
        {
            createDBCommand();
            return accDBCommand.GetKeywordIdByUnitId(accid, planID, unitID, tableNamesDic);
        }

        public static DataTable GetIdeaIdByUnitId(int accid, long planID, long unitID, Dictionary<int, string> tableNamesDic)
        {
            createDBCommand();
            return accDBCommand.GetIdeaIdByUnitId(accid, planID, unitID, tableNamesDic);
        }
    }
}
