/*
 * Keeps a local SQLite copy of account trees (plans, units, keywords and creatives) and answers
 * queries on it. Callers first fill the in-memory key sets with InitDataFromDB. The Add methods
 * then build batches of parameterised INSERTs, skip rows whose composite key is already in a set,
 * record each new key, and commit the batch through sqlite.Transaction. With flag 1, keyword and
 * creative inserts queue placeholder parents and commit them first, so rows reach the database in
 * plan, unit, child order. Update methods touch only rows whose keys are in the sets, while
 * deletes and queries go straight to the per-account tables. A paged keyword reader walks several
 * accounts with an id cursor and a caller-held accIndex.
 */
using System.Collections.Generic;
using System.Data;
using NorraTor.Common;
using NorraTor.Common.Config;
using System;
using NorraTor.Entity;
using NorraTor.DataController.AccData;
using System.Data.SQLite;
using NorraTor.Function;

namespace NorraTor.DataController.AccData
{
    /// <summary>
    /// Local store of the account tree. There is one row set per account: AD1 holds plans, AD2
    /// units, AD3 keywords, Idea creatives, and AD0 marks accounts that have been downloaded. The
    /// four dictionaries act as in-memory sets of rows already stored, so inserts can skip
    /// duplicates without querying the database.
    /// </summary>
    internal class AGAccDBCommand
    {
        /// <summary>
        /// The one connection this class works through. It is set once in the constructor and never
        /// replaced, so every batch, query and delete below runs against the same opened database
        /// until CloseDB is called.
        /// </summary>
        private SQLite.SQLite sqlite = null;
        /// <summary>
        /// Keys are built from the raw ID strings, not the parsed numbers. The plan key is
        /// accid_planid, for example 42_1001. Units add _unitid, and keywords and creatives add
        /// _unitid_itemid.
        /// </summary>
        Dictionary<string, string> planIDDic = new Dictionary<string, string>();
        /// <summary>
        /// Unit keys such as 42_1001_2002. They are filled by initUnitIDData and addUnit, and read
        /// by every method that must decide whether a unit is already stored before inserting or
        /// updating it.
        /// </summary>
        Dictionary<string, string> unitIDDic = new Dictionary<string, string>();
        /// <summary>
        /// Keyword keys such as 42_1001_2002_3003. addKeyword adds to this set, and
        /// UpdateKeywordToDB uses it to choose between a partial UPDATE and an insert.
        /// </summary>
        Dictionary<string, string> keywordIDDic = new Dictionary<string, string>();
        /// <summary>
        /// Creative keys, built the same way as keyword keys but filled from the Idea table and by
        /// addCreative.
        /// </summary>
        Dictionary<string, string> creativeIDDic = new Dictionary<string, string>();
        /// <summary>
        /// Opens the encrypted data database with the fixed password. Every method below uses this
        /// connection.
        /// </summary>
        public AGAccDBCommand()
        {
            // The wrapper is created here and kept in the field, so the same instance serves every
            // later call.
            this.sqlite = new NorraTor.DataController.SQLite.SQLite();
            // No try block surrounds this call, so an exception thrown while opening propagates to
            // whoever constructs the object.
            this.sqlite.OpenDB(NorraTor.Common.Const.DB_AGDATA, NorraTor.Common.Const.DB_PASSWORD);
        }

        /// <summary>
        /// Loads the ID sets for one account. level 1 loads plans; 2 loads plans and units; 3 adds
        /// keywords; 4 adds creatives but not keywords. Any other level loads nothing. An unknown
        /// account name (id below 0) is ignored.
        /// </summary>
        public void InitDataFromDB(string curAccname, int level)
        {
            // Every key and per-account table name below is built from this numeric id, so one
            // account name always maps to the same key prefix.
            int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
            if (accid < 0) return;
            // Loading only adds to the sets: existing keys stay and repeats are skipped, so
            // calling this twice for the same account leaves each set as it was after the first
            // call.
            switch(level)
            {
                case 1:
                    initPlanIDData(accid);
                    break;
                case 2:
                    initPlanIDData(accid);
                    initUnitIDData(accid);
                    break;
                case 3:
                    initPlanIDData(accid);
                    initUnitIDData(accid);
                    initKWIDData(accid);
                    break;
                case 4:
                    initPlanIDData(accid);
                    initUnitIDData(accid);
                    initCreativeIDData(accid);
                    break;
            }
        }

        /// <summary>
        /// Reads only src1 from the plan table and turns each row into a key. A NULL src1 converts
        /// to an empty string, which gives a key such as 42_.
        /// </summary>
        private void initPlanIDData(int accid)
        {
            if (accid < 0) return;
            // For an account whose table does not exist yet, getDataTableName creates it when the
            // config splits by account, so this SELECT then sees an empty table rather than a
            // missing one.
            string tableName = getDataTableName(accid, "AD1");
            string sql = string.Format("SELECT src1 FROM {0}", tableName);
            DataTable dt = sqlite.GetDataTable(sql);
            string key = string.Empty;

            // A null or empty result leaves the set unchanged, so an account with no stored plans
            // simply gets no plan keys.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // This must match the key format used by the Add and Update methods, or stored
                    // rows will look missing and be inserted again.
                    key = accid + "_" + dr["src1"].ToString();
                    // The check keeps Dictionary.Add from throwing on a repeated key, for example
                    // when two stored rows share one src1 or the account is loaded again.
                    if (!planIDDic.ContainsKey(key))
                    {
                        planIDDic.Add(key, key);
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads unit keys from src1 (plan) and src2 (unit) of the unit table for one account.
        /// </summary>
        private void initUnitIDData(int accid)
        {
            if (accid < 0) return;
            string tableName = getDataTableName(accid, "AD2");
            string sql = string.Format("SELECT src1,src2 FROM {0}", tableName);
            DataTable dt = sqlite.GetDataTable(sql);
            string key = string.Empty;
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Keys rebuilt here come from the stored numbers, so they equal the
                    // insert-time keys only when the raw ID strings were already in plain numeric
                    // form. An ID sent as 007 is keyed 42_1001_007 on insert but 42_1001_7 after a
                    // reload.
                    key = accid + "_" + dr["src1"].ToString() + "_" + dr["src2"].ToString();
                    if (!unitIDDic.ContainsKey(key))
                    {
                        unitIDDic.Add(key, key);
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads keyword keys from the plan, unit and keyword ID columns, using the same three-part
        /// suffix that AddKeywordToDB builds.
        /// </summary>
        private void initKWIDData(int accid)
        {
            if (accid < 0) return;
            string tableName = getDataTableName(accid, "AD3");
            string sql = string.Format("SELECT src1,src2,src3 FROM {0}", tableName);
            DataTable dt = sqlite.GetDataTable(sql);
            string key = string.Empty;
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // For example, a row with src1 1001, src2 2002 and src3 3003 in account 42
                    // gives 42_1001_2002_3003.
                    key = accid + "_" + dr["src1"].ToString() + "_" + dr["src2"].ToString() + "_" + dr["src3"].ToString();
                    if (!keywordIDDic.ContainsKey(key))
                    {
                        keywordIDDic.Add(key, key);
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads creative keys from the Idea table, with the same layout as keyword keys.
        /// </summary>
        private void initCreativeIDData(int accid)
        {
            if (accid < 0) return;
            string tableName = getDataTableName(accid, "Idea");
            string sql = string.Format("SELECT src1,src2,src3 FROM {0}", tableName);
            DataTable dt = sqlite.GetDataTable(sql);
            string key = string.Empty;
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A keyword and a creative can share the same key text because they live in
                    // separate sets.
                    key = accid + "_" + dr["src1"].ToString() + "_" + dr["src2"].ToString() + "_" + dr["src3"].ToString();
                    if (!creativeIDDic.ContainsKey(key))
                    {
                        creativeIDDic.Add(key, key);
                    }
                }
            }
        }
        
        /// <summary>
        /// Replaces all four ID sets with empty ones. Afterwards every row looks new until
        /// InitDataFromDB is run again.
        /// </summary>
        public void delDataToDic()
        {
            #region 释放数据
            // Clear empties the old instances before the references are dropped.
            planIDDic.Clear();
            unitIDDic.Clear();
            keywordIDDic.Clear();
            creativeIDDic.Clear();
            planIDDic = null;
            unitIDDic = null;
            keywordIDDic = null;
            creativeIDDic = null;
            // This forces a full garbage collection while the old dictionaries are unreferenced.
            GC.Collect();
            // Fresh instances replace the nulls because the Add, Update and init methods call
            // ContainsKey and Add on these fields with no null check.
            planIDDic = new Dictionary<string, string>();
            unitIDDic = new Dictionary<string, string>();
            keywordIDDic = new Dictionary<string, string>();
            creativeIDDic = new Dictionary<string, string>();
            GC.Collect();
            #endregion
        }
        #region 缓存数据表名
        /// <summary>
        /// Caches the resolved table name per account for the length of one batch, so
        /// getDataTableName and its table-creation step run once per account rather than once per
        /// row.
        /// </summary>
        private string getTableName(Dictionary<int, string> dicTableNames, int accid, string baseTableName)
        {
            // getTableName keeps one name per account id for as long as the caller keeps the
            // dictionary.
            string tableName;
            // Each batch method creates a fresh dictionary, so the cache lasts one call.
            // GetKeywordIdByUnitId and GetIdeaIdByUnitId let the caller pass its own dictionary
            // and keep names across calls.
            if (!dicTableNames.ContainsKey(accid))
            {
                tableName = getDataTableName(accid, baseTableName);
                dicTableNames.Add(accid, tableName);
            }
            else
            {
                // A cached name skips getDataTableName, and with it the config lookup and the
                // CreateAGTable call.
                tableName = dicTableNames[accid];
            }
            return tableName;
        }

        #endregion
        #region 添加数据到数据库
        /// <summary>
        /// Resolves the physical table for an account. When the config splits the table by account,
        /// the name becomes base_accid (for example AD3_42), and CreateAGTable is called every
        /// time. Any lookup through this method can therefore create the table as a side effect.
        /// </summary>
        private string getDataTableName(int accid, string baseName)
        {
            // The config entry for baseName in the AG data database decides whether each account
            // gets its own table.
            AGDataTable tableConfig = NorraTor.Common.UserInfoHelper.GetInstance().Custom.DBConfig.GetAGTableConfig(NorraTor.Common.Const.DB_AGDATA, baseName);
            // When the table is not split, every account shares the base table and rows carry
            // their account only in the accid column. The query methods below then run SELECTs
            // with no accid filter.
            if (tableConfig.BranchedByAccid)
            {
                string newTableName = baseName + "_"  + accid.ToString();
                // The open sqlite connection is passed in, so the table is created in the same
                // database that this class reads and writes.
                NorraTor.Common.UserInfoHelper.GetInstance().Custom.DBConfig.CreateAGTable(NorraTor.Common.Const.DB_AGDATA, newTableName, sqlite, tableConfig);
                return newTableName;
            }
            // The unsplit case returns the base name unchanged, for example AD1.
            return baseName;
        }
        
        /// <summary>
        /// Inserts plans that are not yet in planIDDic, all in one transaction. Rows for accounts
        /// missing from AccNameDic or without an id are skipped. Errors are logged and not
        /// rethrown, so callers cannot tell whether anything was written.
        /// </summary>
        public void AddPlanToDB(List<OperateInfo> planList)
        {
            // A null list throws here, before the try block, so that exception reaches the caller
            // instead of being logged.
            if (planList.Count <= 0) return;

            // These locals are reused for every row. Each is reassigned before it is read, so no
            // value carries over from one plan to the next.
            int accid = -1;
            int pause = -1;
            int negativeWordsCount = -1;
            int exactNegativeWordsCount = -1;
            int device = -1;
            long planid = -1;
            double budget = -1;
            double priceratio=-1;
            string des1 = null;
            string tableName = null;
            string negativeWords = null;
            string exactNegativeWords = null;
            string regionTarget = null;
            string sql = null;
            string accid_planId = null;
            string schedule = null;

            DateTime beginTime = DateTime.MinValue;
            DateTime endTime = DateTime.MinValue;

            // Cache of account id to resolved table name for this one call. See getTableName.
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            // sqls and sqlparas are always appended together, so the parameter array at index i
            // belongs to the statement at index i.
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();

            SQLiteParameter[] sqlpar = null;

            try
            {
                // The foreach casts each OperateInfo to PlanInfo. An item of another type throws
                // InvalidCastException, which the catch logs, and since Transaction runs after the
                // loop, no statement of the batch is executed.
                foreach (PlanInfo planInfo in planList)
                {
                    // Accounts absent from AccTreeData.AccNameDic are skipped even when GetAccID
                    // knows them.
                    if (!AccTreeData.AccNameDic.ContainsKey(planInfo.AccName))
                    {
                        continue;
                    }
                    accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(planInfo.AccName);
                    if (accid < 0)
                    {
                        continue;
                    }

                    // The table is resolved, and created if needed, before the duplicate check, so
                    // an account whose plans are all already stored still gets its table.
                    tableName = getTableName(dicTableNames, accid, "AD1");
                    // An ID that does not parse is stored as 0, but the dictionary key still uses
                    // the original string.
                    if (!long.TryParse(planInfo.ID, out planid))
                    {
                        planid = 0;
                    }

                    des1 = planInfo.Name;
                    
                    // A budget that does not parse becomes 0 and is later stored as NULL by the
                    // budget check below.
                    if (!double.TryParse(planInfo.Budget, out budget))
                    {
                        budget = 0;
                    }
                    pause = 0;
                    // A Pause value of "true" (any case) or "暂停" means paused (1). Anything else
                    // means active (0). Pause must not be null, because ToLower would throw.
                    if (planInfo.Pause.ToLower() == "true" || planInfo.Pause.ToLower() == "暂停")
                    {
                        pause = 1;
                    }
                    else
                    {
                        pause = 0;
                    }
                    
                    negativeWords = planInfo.NegativeWords;
                    exactNegativeWords = planInfo.ExactNegativeWords;
                    // The counts are copied as given and are not checked against the word lists.
                    negativeWordsCount = planInfo.NegativeWordsCount;
                    exactNegativeWordsCount = planInfo.ExactNegativeWordsCount;
                    regionTarget = planInfo.RegionTarget;

                    schedule = planInfo.Schedule;
                    beginTime = planInfo.BeginTime;
                    endTime = planInfo.EndTime;
                    device = planInfo.Device;
                    priceratio = planInfo.PriceRatio;

                    // The raw ID text is used, so account 42 with ID "1001" gives 42_1001. This
                    // matches what initPlanIDData rebuilds only when the text is plain digits.
                    accid_planId = accid + "_" + planInfo.ID;
                    if (!planIDDic.ContainsKey(accid_planId))
                    {
                        // Only the table name is concatenated into the statement. Every row value
                        // travels as a named parameter.
                        sql = "INSERT INTO " + tableName + " (cid ,accid ,src1,des1,budget,pause,negativeWords,exactNegativeWords,negativeWordsCount,exactNegativeWordsCount,regionTarget,schedule,beginTime,endTime,device,priceRatio)" +
                            " VALUES (@cid ,@accid ,@src1,@des1,@budget,@pause,@negativeWords,@exactNegativeWords,@negativeWordsCount,@exactNegativeWordsCount,@regionTarget,@schedule,@beginTime,@endTime,@device,@priceRatio)";
                        
                        sqls.Add(sql);
                        // Sixteen parameters, one for each column in the INSERT list, with the
                        // same names as the placeholders.
                        sqlpar = new SQLiteParameter[16];
                        // Every row is stamped with the current user's CID.
                        sqlpar[0] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
                        sqlpar[1] = new SQLiteParameter("accid", accid);
                        // src1 holds the parsed number, so an ID that failed to parse is written
                        // as 0.
                        sqlpar[2] = new SQLiteParameter("src1", planid);
                        sqlpar[3] = new SQLiteParameter("des1", des1);
                        // A zero or negative budget, including one that failed to parse, is stored
                        // as NULL instead of a number.
                        if (budget <= 0)
                        {
                            sqlpar[4] = new SQLiteParameter("budget", null);
                        }
                        else
                        {
                            sqlpar[4] = new SQLiteParameter("budget", budget);
                        }

                        sqlpar[5] = new SQLiteParameter("pause", pause);
                        sqlpar[6] = new SQLiteParameter("negativeWords", negativeWords);

                        sqlpar[7] = new SQLiteParameter("exactNegativeWords", exactNegativeWords);
                        sqlpar[8] = new SQLiteParameter("negativeWordsCount", negativeWordsCount);
                        sqlpar[9] = new SQLiteParameter("exactNegativeWordsCount", exactNegativeWordsCount);
                        sqlpar[10] = new SQLiteParameter("regionTarget", regionTarget);
                        sqlpar[11] = new SQLiteParameter("schedule", schedule);
                        // Dates are written as sortable text (yyyy-MM-ddTHH:mm:ss).
                        // DateTime.MinValue comes out as 0001-01-01T00:00:00.
                        sqlpar[12] = new SQLiteParameter("beginTime", beginTime.ToString("s"));
                        sqlpar[13] = new SQLiteParameter("endTime", endTime.ToString("s"));
                        // device and priceRatio are written as the PlanInfo carries them, with no
                        // range check.
                        sqlpar[14] = new SQLiteParameter("device", device);
                        sqlpar[15] = new SQLiteParameter("priceRatio", priceratio);

                        sqlparas.Add(sqlpar);
                        // The key is recorded before the transaction runs. If the transaction
                        // fails, the set still says the row exists until the next reload.
                        planIDDic.Add(accid_planId, accid_planId);
                    }
                }
                // An empty batch still calls Transaction, with empty arrays.
                sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error(ex.Message, ex);
            }
            finally
            {
                // Setting locals to null only drops these references. planList = null does not
                // empty the caller's list.
                dicTableNames = null;
                planList = null;
                sqls = null;
                sqlparas = null;
                // A full collection is forced after every batch, including the nested AddPlanToDB
                // calls made from the unit, keyword and creative methods.
                GC.Collect();
            }
        }

        /// <summary>
        /// Inserts units that are not yet stored. With flag 1, a unit whose plan is unknown is
        /// inserted anyway, and a placeholder plan with the default budget and pause is queued for
        /// it. With any other flag, units of unknown plans are skipped.
        /// </summary>
        public void AddUnitToDB(List<OperateInfo> unitList, int flag)
        {
            // As with plans, a null list throws before the try block.
            if (unitList.Count <= 0) return;

            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            // Collects placeholder plans for flag 1. They are committed in one call after the
            // loop.
            List<OperateInfo> planList = new List<OperateInfo>();
            try
            {
                int accid;
                long src1, src2;
                string des2;
                double maxPrice;
                int pause;
                string negativeWords, exactNegativeWords;
                int negativeWordsCount, exactNegativeWordsCount;
                string accid_planid, accid_planid_unitid;
                PlanInfo planInfo;

                // Each item is cast to UnitInfo, and a wrong type throws InvalidCastException into
                // the catch, which means the whole batch is dropped.
                foreach (UnitInfo unitInfo in unitList)
                {
                    if (!AccTreeData.AccNameDic.ContainsKey(unitInfo.AccName))
                    {
                        continue;
                    }
                    accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(unitInfo.AccName);
                    if (accid < 0)
                    {
                        continue;
                    }
                    // AD2 is the unit table, split per account when the config says so.
                    tableName = getTableName(dicTableNames, accid, "AD2");

                    src1 = 0;
                    // PID is the parent plan ID and becomes column src1. ID is the unit's own ID
                    // and becomes src2.
                    if (!long.TryParse(unitInfo.PID, out src1))
                    {
                        src1 = 0;
                    }

                    src2 = 0;
                    if (!long.TryParse(unitInfo.ID, out src2))
                    {
                        src2 = 0;
                    }

                    des2 = unitInfo.Name;
                    maxPrice = 0;

                    // A max price that does not parse becomes 0, which addUnit stores as NULL.
                    if (!double.TryParse(unitInfo.MaxPrice, out maxPrice))
                    {
                        maxPrice = 0;
                    }

                    pause = 0;
                    if (unitInfo.Pause.ToLower() == "true" || unitInfo.Pause.ToLower() == "暂停")
                    {
                        pause = 1;
                    }
                    else
                    {
                        pause = 0;
                    }

                    negativeWords = unitInfo.NegativeWords;
                    exactNegativeWords = unitInfo.ExactNegativeWords;
                    negativeWordsCount = unitInfo.NegativeWordsCount;
                    exactNegativeWordsCount = unitInfo.ExactNegativeWordsCount;
                    
                    // For account 42, plan "1001" and unit "2002", the keys are 42_1001 and
                    // 42_1001_2002.
                    accid_planid = accid + "_" + unitInfo.PID;
                    accid_planid_unitid = accid + "_" + unitInfo.PID + "_" + unitInfo.ID;

                    // Placeholder plans carry only account, ID and name. All other plan columns
                    // use the defaults from BaiduDefaultSettings.
                    if (!planIDDic.ContainsKey(accid_planid) && flag == 1)
                    {
                        // One placeholder is queued for each unit of an unknown plan, so two units
                        // of the same plan queue two PlanInfo entries. AddPlanToDB keeps only the
                        // first, because it adds the plan key as soon as the first is queued.
                        planInfo = new PlanInfo();
                        planInfo.AccName = unitInfo.AccName;
                        planInfo.ID = unitInfo.PID;
                        planInfo.Name = unitInfo.PlanName;
                        // AddPlanToDB parses these strings back, so the defaults need text forms
                        // it accepts: a number for the budget, and true or 暂停 for a paused plan.
                        planInfo.Budget = BaiduDefaultSettings.planBudget.ToString();
                        planInfo.Pause = BaiduDefaultSettings.planPause.ToString();
                        planList.Add(planInfo);
                        #region 添加单元信息
                        // addUnit records the unit key right away, before its plan has been
                        // written.
                        addUnit(tableName, sqls, sqlparas, accid_planid_unitid, accid, src1, src2, des2, maxPrice, pause, negativeWords, exactNegativeWords,
                            negativeWordsCount, exactNegativeWordsCount);

                        #endregion
                    }

                    // After addUnit the unit key is already present, so this branch does not add
                    // the same unit a second time.
                    if (planIDDic.ContainsKey(accid_planid))
                    {
                        if (!unitIDDic.ContainsKey(accid_planid_unitid))
                        {

                            #region 添加单元信息
                            addUnit(tableName, sqls, sqlparas, accid_planid_unitid, accid, src1, src2, des2, maxPrice, pause, negativeWords, exactNegativeWords,
                            negativeWordsCount, exactNegativeWordsCount);

                            #endregion
                        }
                    }

                }
                // Parent plans are written in their own transaction before this method's units are
                // committed.
                if (flag == 1)
                {
                    AddPlanToDB(planList);
                }
                // The unit batch commits even if AddPlanToDB failed, because that method logs its
                // errors and returns normally.
                sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("AddUnitToDB()时发生错误！", ex);
            }
            finally
            {
                dicTableNames = null;
                planList = null;
                unitList = null;
                sqls = null;
                sqlparas = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Queues one unit insert and records its key. A maxPrice of zero or less is stored as
        /// NULL.
        /// </summary>
        private void addUnit(string tableName, List<string> sqls, List<SQLiteParameter[]> pars, string accid_planid_unitid, int accid, long src1, long src2, string des2, double maxPrice, int pause, string negativeWords, string exactNegativeWords,
                            int negativeWordsCount, int exactNegativeWordsCount)
        {
            // Eleven columns, each bound through the parameter with the matching name.
            string sql = "INSERT INTO " + tableName + " (cid ,accid ,src1,src2,des2,maxPrice,pause,negativeWords,exactNegativeWords,negativeWordsCount,exactNegativeWordsCount)" +
                " VALUES (@cid ,@accid ,@src1,@src2,@des2,@maxPrice,@pause,@negativeWords,@exactNegativeWords,@negativeWordsCount,@exactNegativeWordsCount)";
            sqls.Add(sql);
            SQLiteParameter[] par = new SQLiteParameter[11];
            // Like plan rows, unit rows carry the current user's CID.
            par[0] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
            par[1] = new SQLiteParameter("accid", accid);
            par[2] = new SQLiteParameter("src1", src1);
            par[3] = new SQLiteParameter("src2", src2);
            par[4] = new SQLiteParameter("des2", des2);
            if (maxPrice <= 0)
            {
                par[5] = new SQLiteParameter("maxPrice", null);
            }
            else
            {
                par[5] = new SQLiteParameter("maxPrice", maxPrice);
            }
            par[6] = new SQLiteParameter("pause", pause);
            par[7] = new SQLiteParameter("negativeWords", negativeWords);
            par[8] = new SQLiteParameter("exactNegativeWords", exactNegativeWords);
            par[9] = new SQLiteParameter("negativeWordsCount", negativeWordsCount);
            par[10] = new SQLiteParameter("exactNegativeWordsCount", exactNegativeWordsCount);
            pars.Add(par);
            // Callers check unitIDDic before calling, because Dictionary.Add throws
            // ArgumentException on a key that is already present.
            unitIDDic.Add(accid_planid_unitid, accid_planid_unitid);
        }

        /// <summary>
        /// Inserts keywords that are not yet stored. With flag 1, missing plans and units are
        /// created as placeholders with default settings. Parents are committed first (plans, then
        /// units), then the keywords.
        /// </summary>
        public void AddKeywordToDB(List<OperateInfo> keywordList, int flag)
        {
            // A null list throws here, outside the try block.
            if (keywordList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            // Placeholder plans and units collected during the loop. They are only written after
            // it, through AddPlanToDB and AddUnitToDB.
            List<OperateInfo> planList = new List<OperateInfo>();
            List<OperateInfo> unitList = new List<OperateInfo>();
            try
            {
                int accid;
                string ukey; 
                long src1, src2, src3;
                string des3, matchType;
                double price;
                string url, trackingUrl, mobileDestinationUrl;
                int pause;
                int quality;
                int mobilequality;
                string status;
                string accid_planid_unitid_keywordID, accid_planid, accid_planid_unitid;
                PlanInfo planInfo;
                UnitInfo unitInfo;
                // Each item is cast to KeyWordInfo. A wrong type ends the loop in the catch, and
                // nothing from this batch or its placeholder lists is written.
                foreach (KeyWordInfo keyWordInfo in keywordList)
                {
                    if (!AccTreeData.AccNameDic.ContainsKey(keyWordInfo.AccName))
                    {
                        continue;
                    }
                    accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(keyWordInfo.AccName);
                    if (accid < 0)
                    {
                        continue;
                    }
                    tableName = getTableName(dicTableNames, accid, "AD3");
                    // ukey is always empty here and is passed through to addKeyword unchanged.
                    ukey = string.Empty;

                    src1 = 0;
                    if (!long.TryParse(keyWordInfo.PID, out src1))
                    {
                        src1 = 0;
                    } 
                    
                    src2 = 0;
                    // UID is the parent unit ID and becomes src2. ID is the keyword's own ID and
                    // becomes src3.
                    if (!long.TryParse(keyWordInfo.UID, out src2))
                    {
                        src2 = 0;
                    }

                    src3 = 0;
                    if (!long.TryParse(keyWordInfo.ID, out src3))
                    {
                        src3 = 0;
                    }
                    des3 = keyWordInfo.Name;
                    matchType = keyWordInfo.MatchType;
                    price = 0;
                    // A price that does not parse becomes 0, which addKeyword stores as NULL.
                    if (!double.TryParse(keyWordInfo.Price, out price))
                    {
                        price = 0;
                    }
                    url = keyWordInfo.URL;
                    trackingUrl = keyWordInfo.RealURL;
                    // When no tracking URL is given, the destination URL is decoded and used in
                    // its place.
                    if (string.IsNullOrEmpty(trackingUrl))
                    {
                        trackingUrl = NorraTor.Common.Function.DecodeURL(url);
                    }
                    mobileDestinationUrl = keyWordInfo.MobileDestinationUrl;
                    pause = 0;
                    // A null Pause throws NullReferenceException here, and the catch drops the
                    // whole batch.
                    if (keyWordInfo.Pause.ToLower() == "true" || keyWordInfo.Pause.ToLower() == "暂停")
                    {
                        pause = 1;
                    }
                    else
                    {
                        pause = 0;
                    }
                    quality = -1;
                    // TryParse sets quality to 0 when Quality does not parse, so the -1 set above
                    // never reaches the database.
                    int.TryParse(keyWordInfo.Quality, out quality);
                    mobilequality = keyWordInfo.Mobilequality;
                    status = keyWordInfo.Status;

                    accid_planid = accid + "_" + keyWordInfo.PID;
                    accid_planid_unitid = accid + "_" + keyWordInfo.PID + "_" + keyWordInfo.UID;
                    // For example, account 42, plan 1001, unit 2002 and keyword 3003 give
                    // 42_1001_2002_3003.
                    accid_planid_unitid_keywordID = accid + "_" + keyWordInfo.PID + "_" + keyWordInfo.UID + "_" + keyWordInfo.ID;
                    // One placeholder plan is queued per keyword of an unknown plan. AddPlanToDB
                    // later collapses repeats through planIDDic.
                    if (!planIDDic.ContainsKey(accid_planid) && flag == 1)
                    {
                        planInfo = new PlanInfo();
                        planInfo.AccName = keyWordInfo.AccName;
                        planInfo.ID = keyWordInfo.PID;
                        planInfo.Name = keyWordInfo.PlanName;
                        planInfo.Budget = BaiduDefaultSettings.planBudget.ToString();
                        planInfo.Pause = BaiduDefaultSettings.planPause.ToString();
                        planList.Add(planInfo);
                    }
                    // Placeholder units use the default max price and the default plan pause
                    // setting.
                    if (!unitIDDic.ContainsKey(accid_planid_unitid) && flag == 1)
                    {
                        unitInfo = new UnitInfo();
                        unitInfo.AccName = keyWordInfo.AccName;
                        unitInfo.PID = keyWordInfo.PID;
                        unitInfo.PlanName = keyWordInfo.PlanName;
                        unitInfo.ID = keyWordInfo.UID;
                        unitInfo.Name = keyWordInfo.UnitName;
                        unitInfo.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString();
                        unitInfo.Pause = BaiduDefaultSettings.planPause.ToString();
                        unitList.Add(unitInfo);


                        // Inside this branch the keyword is queued while its unit key is still
                        // missing from unitIDDic. That key is added only when AddUnitToDB runs
                        // after the loop.
                        if (!keywordIDDic.ContainsKey(accid_planid_unitid_keywordID))
                        {
                            addKeyword(tableName, sqls, sqlparas, accid_planid_unitid_keywordID, ukey, accid, src1, src2, src3, des3, matchType, price, trackingUrl, url, pause, quality, status, mobileDestinationUrl, mobilequality);
                        }
                    }
                    // For a unit that was unknown when the loop started, this test stays false for
                    // every keyword in the loop, so those keywords come only from the branch
                    // above. With a flag other than 1, keywords of unknown units are skipped.
                    if (unitIDDic.ContainsKey(accid_planid_unitid))
                    {
                        if (!keywordIDDic.ContainsKey(accid_planid_unitid_keywordID))
                        {
                            addKeyword(tableName, sqls, sqlparas, accid_planid_unitid_keywordID, ukey, accid, src1, src2, src3, des3, matchType, price, trackingUrl, url, pause, quality, status, mobileDestinationUrl, mobilequality);
                        }
                    }

                }
                // Repeated placeholder units for the same unit collapse in AddUnitToDB, because
                // addUnit records the first key and later copies find it in unitIDDic.
                if (flag == 1)
                {
                    AddPlanToDB(planList);
                    // flag 1 is passed on so that AddUnitToDB also creates any plan it still
                    // cannot find.
                    AddUnitToDB(unitList, 1);
                }
                // Keywords commit last, after their placeholder plans and units have been through
                // their own transactions.
                sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("AddKeywordToDB()时发生错误！", ex);
            }
            finally
            {
                dicTableNames = null;
                planList = null;
                unitList = null;
                keywordList = null;
                sqls = null;
                sqlparas = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Queues one keyword insert and records its key. A price of zero or less is stored as
        /// NULL.
        /// </summary>
        private void addKeyword(string tableName, List<string> sqls, List<SQLiteParameter[]> pars, string accid_planid_unitid_keywordID, string ukey, int accid, long src1, long src2, long src3, string des3, string matchType, double price, string url, string trackingUrl, int pause, int quality, string status, string mobileDestinationUrl, int mobilequality)
        {
            // Fifteen columns are listed. The parameter array below is filled by name to match
            // them.
            string sql = "INSERT INTO " + tableName + " (cid, accid, src1, src2, src3, des3, matchType, price, url, trackingUrl,mobileDestinationUrl, pause, quality,mobilequality ,status)  VALUES (@cid, @accid, @src1, @src2, @src3, @des3, @matchType, @price, @url, @trackingUrl,@mobileDestinationUrl, @pause, @quality,@mobilequality ,@status)";
            sqls.Add(sql);
            SQLiteParameter[] par = new SQLiteParameter[16];
            par[0] = new SQLiteParameter("ukey", ukey);
            par[1] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
            par[2] = new SQLiteParameter("accid", accid);
            par[3] = new SQLiteParameter("src1", src1);
            par[4] = new SQLiteParameter("src2", src2);
            par[5] = new SQLiteParameter("src3", src3);
            par[6] = new SQLiteParameter("des3", des3);
            par[7] = new SQLiteParameter("matchType", matchType);
            // Zero, negative or unparsed prices are stored as NULL rather than as a number.
            if (price <= 0)
            {
                par[8] = new SQLiteParameter("price", null);
            }
            else
            {
                par[8] = new SQLiteParameter("price", price);
            }
            par[9] = new SQLiteParameter("url", url);
            par[10] = new SQLiteParameter("trackingUrl", trackingUrl);
            par[11] = new SQLiteParameter("mobileDestinationUrl", mobileDestinationUrl);
            par[12] = new SQLiteParameter("pause", pause);
            par[13] = new SQLiteParameter("quality", quality);
            par[14] = new SQLiteParameter("mobilequality", mobilequality);
            par[15] = new SQLiteParameter("status", status);
            pars.Add(par);
            // The key is recorded when the insert is queued, not when the transaction commits.
            keywordIDDic.Add(accid_planid_unitid_keywordID, accid_planid_unitid_keywordID);
        }

        /// <summary>
        /// Inserts creatives that are not yet stored. The parent handling is the same as for
        /// keywords: with flag 1, placeholder plans and units are committed ahead of the creatives.
        /// </summary>
        public void AddCreativeToDB(List<OperateInfo> creativeList, int flag)
        {
            // A null list throws before the try block, as in the other Add methods.
            if (creativeList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            List<OperateInfo> planList = new List<OperateInfo>();
            List<OperateInfo> unitList = new List<OperateInfo>();
            try
            {
                int accid;
                string ukey;
                long src1, src2, src3;
                string des3, des4, des5, url, displayUrl, mobileDestinationUrl, mobileDisplayUrl;
                int pause;
                string status;
                string accid_planid_unitid_creativeID, accid_planid, accid_planid_unitid;
                PlanInfo planInfo;
                UnitInfo unitInfo;
                // Each item is cast to CreativeInfo. A wrong type ends the loop in the catch and
                // the batch is not written.
                foreach (CreativeInfo crtInfo in creativeList)
                {
                    if (!AccTreeData.AccNameDic.ContainsKey(crtInfo.AccName))
                    {
                        continue;
                    }
                    accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(crtInfo.AccName);
                    if (accid < 0)
                    {
                        continue;
                    }
                    // Idea is the creative table, named Idea_accid when split.
                    tableName = getTableName(dicTableNames, accid, "Idea");
                    ukey = string.Empty;

                    src1 = 0;
                    if (!long.TryParse(crtInfo.PID, out src1))
                    {
                        src1 = 0;
                    }
                    src2 = 0;
                    // UID is the parent unit ID (src2), and ID is the creative's own ID (src3).
                    if (!long.TryParse(crtInfo.UID, out src2))
                    {
                        src2 = 0;
                    }
                    src3 = 0;
                    if (!long.TryParse(crtInfo.ID, out src3))
                    {
                        src3 = 0;
                    }

                    des3 = crtInfo.Name;
                    // Description1 and Description2 are stored in des4 and des5. The creative's
                    // Name goes into des3.
                    des4 = crtInfo.Description1;
                    des5 = crtInfo.Description2;
                    url = crtInfo.DestinationUrl;
                    displayUrl = crtInfo.DisplayUrl;
                    mobileDestinationUrl = crtInfo.MobileDestinationUrl;
                    mobileDisplayUrl = crtInfo.MobileDisplayUrl;
                    pause = 0;
                    // As in the other methods, only true (any case) or 暂停 marks the creative
                    // paused.
                    if (crtInfo.Pause.ToLower() == "true" || crtInfo.Pause.ToLower() == "暂停")
                    {
                        pause = 1;
                    }
                    else
                    {
                        pause = 0;
                    }
                    // Status text is stored as given.
                    status = crtInfo.Status;
                    accid_planid = accid + "_" + crtInfo.PID;
                    accid_planid_unitid = accid + "_" + crtInfo.PID + "_" + crtInfo.UID;
                    accid_planid_unitid_creativeID = accid + "_" + crtInfo.PID + "_" + crtInfo.UID + "_" + crtInfo.ID;
                    // One placeholder plan per creative of an unknown plan. AddPlanToDB drops the
                    // repeats.
                    if (!planIDDic.ContainsKey(accid_planid) && flag == 1)
                    {
                        planInfo = new PlanInfo();
                        planInfo.AccName = crtInfo.AccName;
                        planInfo.ID = crtInfo.PID;
                        planInfo.Name = crtInfo.PlanName;
                        planInfo.Budget = BaiduDefaultSettings.planBudget.ToString();
                        planInfo.Pause = BaiduDefaultSettings.planPause.ToString();
                        planList.Add(planInfo);
                    }
                    if (!unitIDDic.ContainsKey(accid_planid_unitid) && flag == 1)
                    {
                        unitInfo = new UnitInfo();
                        unitInfo.AccName = crtInfo.AccName;
                        unitInfo.PID = crtInfo.PID;
                        unitInfo.PlanName = crtInfo.PlanName;
                        unitInfo.ID = crtInfo.UID;
                        unitInfo.Name = crtInfo.UnitName;
                        unitInfo.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString();
                        unitInfo.Pause = BaiduDefaultSettings.planPause.ToString();
                        unitList.Add(unitInfo);
                        // Here the creative is queued before its placeholder unit reaches
                        // unitIDDic, so the branch below stays false for it.
                        if (!creativeIDDic.ContainsKey(accid_planid_unitid_creativeID))
                        {
                            addCreative(tableName, sqls, sqlparas, accid_planid_unitid_creativeID, ukey, accid, src1, src2, src3, des3, des4, des5, url, displayUrl, pause, status, mobileDestinationUrl, mobileDisplayUrl);
                        }
                    }
                    if (unitIDDic.ContainsKey(accid_planid_unitid))
                    {
                        if (!creativeIDDic.ContainsKey(accid_planid_unitid_creativeID))
                        {
                            addCreative(tableName, sqls, sqlparas, accid_planid_unitid_creativeID, ukey, accid, src1, src2, src3, des3, des4, des5, url, displayUrl, pause, status, mobileDestinationUrl, mobileDisplayUrl);
                        }
                    }

                }
                // Placeholder plans commit first and units second. Each AddUnitToDB call also
                // forces a collection and logs its own errors.
                if (flag == 1)
                {
                    AddPlanToDB(planList);
                    AddUnitToDB(unitList, 1);
                }
                // Creatives commit last, in their own transaction.
                sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("AddCreativeToDB()时发生错误！", ex);
            }
            finally
            {
                dicTableNames = null;
                planList = null;
                unitList = null;
                creativeList = null;
                sqls = null;
                sqlparas = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Queues one creative insert and records its key in creativeIDDic.
        /// </summary>
        private void addCreative(string tableName, List<string> sqls, List<SQLiteParameter[]> pars, string accid_planid_unitid_creativeID, string ukey, int accid, long src1, long src2, long src3, string des3, string des4, string des5, string url, string displayUrl, int pause, string status, string mobileDestinationUrl, string mobileDisplayUrl)
        {
            // Fourteen columns. The parameters are built under the same names as the placeholders.
            string sql = "INSERT INTO " + tableName + " (cid, accid,src1,src2,src3,des3,des4,des5,url,displayUrl,mobileDestinationUrl,mobileDisplayUrl,pause,status) VALUES (@cid, @accid,@src1,@src2,@src3,@des3,@des4,@des5,@url,@displayUrl,@mobileDestinationUrl,@mobileDisplayUrl,@pause,@status)";
            sqls.Add(sql);
            SQLiteParameter[] par = new SQLiteParameter[15];
            par[0] = new SQLiteParameter("ukey", ukey);
            par[1] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
            par[2] = new SQLiteParameter("accid", accid);
            par[3] = new SQLiteParameter("src1", src1);
            par[4] = new SQLiteParameter("src2", src2);
            par[5] = new SQLiteParameter("src3", src3);
            par[6] = new SQLiteParameter("des3", des3);
            par[7] = new SQLiteParameter("des4", des4);
            par[8] = new SQLiteParameter("des5", des5);
            par[9] = new SQLiteParameter("url", url);
            par[10] = new SQLiteParameter("displayUrl", displayUrl);
            par[11] = new SQLiteParameter("mobileDestinationUrl", mobileDestinationUrl);
            par[12] = new SQLiteParameter("mobileDisplayUrl", mobileDisplayUrl);
            par[13] = new SQLiteParameter("pause", pause);
            par[14] = new SQLiteParameter("status", status);
            pars.Add(par);
            // The key is recorded when the insert is queued, matching the other add helpers.
            creativeIDDic.Add(accid_planid_unitid_creativeID, accid_planid_unitid_creativeID);
        }
        #endregion

        #region 更新数据库
        /// <summary>
        /// Rewrites the negative-word columns of units that are already stored. Units not in
        /// unitIDDic are skipped and are not inserted.
        /// </summary>
        public void UpdateUnitNWToDB(List<OperateInfo> unitList)
        {
            // Unlike the Add methods, the update methods have no try block, so a null list, a
            // wrong item type, a null field or a database exception propagates to the caller.
            if (unitList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            // Each item is cast to UnitInfo, and a wrong type throws out of the method.
            foreach (UnitInfo unitInfo in unitList)
            {
                if (!AccTreeData.AccNameDic.ContainsKey(unitInfo.AccName))
                {
                    continue;
                }
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(unitInfo.AccName);
                if (accid < 0)
                {
                    continue;
                }
                tableName = getTableName(dicTableNames, accid, "AD2");

                long src1 = 0;
                long src2 = 0;
                if (!long.TryParse(unitInfo.PID, out src1))
                {
                    src1 = 0;
                }

                if (!long.TryParse(unitInfo.ID, out src2))
                {
                    src2 = 0;
                }
                string SQL = string.Empty;
                string SQL1 = string.Empty;
                // string.Format builds the same text as the concatenation used in AddUnitToDB, so
                // the keys match.
                string accid_planid_unitid = string.Format("{0}_{1}_{2}", accid, unitInfo.PID, unitInfo.ID);
                if (unitIDDic.ContainsKey(accid_planid_unitid))
                {
                    // Rows are matched on plan and unit ID together.
                    SQL = "UPDATE " + tableName + " SET negativeWords = @negativeWords,exactNegativeWords = @exactNegativeWords,negativeWordsCount = @negativeWordsCount,exactNegativeWordsCount = @exactNegativeWordsCount WHERE src1= @src1 AND src2= @src2";
                    sqls.Add(SQL);
                    SQLiteParameter[] pars = new SQLiteParameter[8];
                    pars[0] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
                    pars[1] = new SQLiteParameter("accid", accid);
                    pars[2] = new SQLiteParameter("src1", src1);
                    pars[3] = new SQLiteParameter("src2", src2);
                    // A count of zero clears the word list to NULL, whatever text was passed.
                    pars[4] = new SQLiteParameter("negativeWords", unitInfo.NegativeWordsCount > 0 ? unitInfo.NegativeWords : null);
                    pars[5] = new SQLiteParameter("exactNegativeWords", unitInfo.ExactNegativeWordsCount > 0 ? unitInfo.ExactNegativeWords : null);
                    // The counts are written as given, even when the word text was replaced with
                    // NULL above.
                    pars[6] = new SQLiteParameter("negativeWordsCount", unitInfo.NegativeWordsCount);
                    pars[7] = new SQLiteParameter("exactNegativeWordsCount", unitInfo.ExactNegativeWordsCount);

                    sqlparas.Add(pars);
                }
            }
            int result = sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            sqls = null;
            sqlparas = null;
            dicTableNames = null;
        }
        
        /// <summary>
        /// Same as the unit version, but at plan level. Rows are matched on src1 only.
        /// </summary>
        public void UpdatePlanNWToDB(List<OperateInfo> planList)
        {
            if (planList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            foreach (PlanInfo planInfo in planList)
            {
                if (!AccTreeData.AccNameDic.ContainsKey(planInfo.AccName))
                {
                    continue;
                }
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(planInfo.AccName);
                if (accid < 0)
                {
                    continue;
                }
                tableName = getTableName(dicTableNames, accid, "AD1");

                long src1 = 0;
                if (!long.TryParse(planInfo.ID, out src1))
                {
                    src1 = 0;
                }
                string SQL = string.Empty;
                string SQL1 = string.Empty;
                // Plan keys use the raw ID text, as in AddPlanToDB.
                string accid_planid = accid + "_" + planInfo.ID;
                if (planIDDic.ContainsKey(accid_planid))
                {
                    SQL = "UPDATE " + tableName + " SET negativeWords = @negativeWords,exactNegativeWords = @exactNegativeWords,negativeWordsCount = @negativeWordsCount,exactNegativeWordsCount = @exactNegativeWordsCount WHERE src1= @src1";
                    sqls.Add(SQL);
                    SQLiteParameter[] pars = new SQLiteParameter[7];
                    pars[0] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
                    pars[1] = new SQLiteParameter("accid", accid);
                    pars[2] = new SQLiteParameter("src1", src1);
                    // As with units, a zero count writes NULL for that word list.
                    pars[3] = new SQLiteParameter("negativeWords", planInfo.NegativeWordsCount > 0 ? planInfo.NegativeWords : null);
                    pars[4] = new SQLiteParameter("exactNegativeWords", planInfo.ExactNegativeWordsCount > 0 ? planInfo.ExactNegativeWords : null);
                    pars[5] = new SQLiteParameter("negativeWordsCount", planInfo.NegativeWordsCount);
                    pars[6] = new SQLiteParameter("exactNegativeWordsCount", planInfo.ExactNegativeWordsCount);

                    sqlparas.Add(pars);
                }
            }
            int result = sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            sqls = null;
            sqlparas = null;
            dicTableNames = null;
        }

        /// <summary>
        /// Updates budget and pause of plans that are already stored. Unknown plans are skipped.
        /// </summary>
        public void UpdatePlanToDB(List<OperateInfo> planList)
        {
            // No try block, so failures here reach the caller.
            if (planList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            foreach (PlanInfo planInfo in planList)
            {
                if (!AccTreeData.AccNameDic.ContainsKey(planInfo.AccName))
                {
                    continue;
                }
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(planInfo.AccName);
                if (accid < 0)
                {
                    continue;
                }
                tableName = getTableName(dicTableNames, accid, "AD1");

                long src1 = 0;
                if (!long.TryParse(planInfo.ID, out src1))
                {
                    src1 = 0;
                }

                double budget;
                // A budget that does not parse is set to 0 before the SET list is built.
                if (!double.TryParse(planInfo.Budget, out budget))
                {
                    budget = 0;
                }
                // Same pause rule as the inserts. A null Pause throws NullReferenceException, and
                // that ends the method before any UPDATE of the batch runs.
                int pause = 0;
                if (planInfo.Pause.ToLower() == "true" || planInfo.Pause.ToLower() == "暂停")
                {
                    pause = 1;
                }
                else
                {
                    pause = 0;
                }

                string SQL = string.Empty;
                string SQL1 = string.Empty;
                string accid_planid = accid + "_" + planInfo.ID;
                if (planIDDic.ContainsKey(accid_planid))
                {
                    if (double.TryParse(planInfo.Budget, out budget) || budget > 0)
                    {
                        SQL1 = "budget = @budget,";
                    }
                    if (!string.IsNullOrEmpty(pause.ToString()))
                    {
                        SQL1 += "pause = @pause";
                    }
                    // TrimEnd drops the trailing comma when only budget was added to the SET list.
                    SQL = "UPDATE " + tableName + " SET " + SQL1.TrimEnd(',') + " WHERE src1= @src1";
                    sqls.Add(SQL);
                    SQLiteParameter[] pars = new SQLiteParameter[5];
                    pars[0] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
                    pars[1] = new SQLiteParameter("accid", accid);
                    pars[2] = new SQLiteParameter("src1", src1);
                    // The budget parameter is added in every case, whether or not the SET list
                    // names it.
                    pars[3] = new SQLiteParameter("budget", budget);
                    pars[4] = new SQLiteParameter("pause", pause);

                    sqlparas.Add(pars);
                }
            }
            int result = sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            sqls = null;
            sqlparas = null;
            dicTableNames = null;
        }
        
        /// <summary>
        /// Updates only the pause flag. The unit's plan and the unit itself must both already be in
        /// the ID sets.
        /// </summary>
        public void UpdateUnitToDB(List<OperateInfo> unitList)
        {
            // Only the pause flag is written. Name and other columns are left as stored.
            if (unitList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            foreach (UnitInfo unitInfo in unitList)
            {
                if (!AccTreeData.AccNameDic.ContainsKey(unitInfo.AccName))
                {
                    continue;
                }
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(unitInfo.AccName);
                if (accid < 0)
                {
                    continue;
                }
                tableName = getTableName(dicTableNames, accid, "AD2");

                long src1 = 0;
                if (!long.TryParse(unitInfo.PID, out src1))
                {
                    src1 = 0;
                }

                long src2 = 0;
                if (!long.TryParse(unitInfo.ID, out src2))
                {
                    src2 = 0;
                }
                int pause = 0;
                // A null Pause throws here and ends the method, with no statement of this batch
                // run.
                if (unitInfo.Pause.ToLower() == "true" || unitInfo.Pause.ToLower() == "暂停")
                {
                    pause = 1;
                }
                else
                {
                    pause = 0;
                }
                string SQL = string.Empty;
                string accid_planid = accid + "_" + unitInfo.PID;
                string accid_planid_unitid = string.Format("{0}_{1}_{2}", accid, unitInfo.PID, unitInfo.ID);
                if (planIDDic.ContainsKey(accid_planid))
                {
                    if (unitIDDic.ContainsKey(accid_planid_unitid))
                    {
                        // Rows are matched on plan and unit ID, the same pair used to build the
                        // key.
                        SQL = "UPDATE " + tableName + " SET pause = @pause WHERE src1=@src1 AND src2 = @src2";
                        sqls.Add(SQL);
                        SQLiteParameter[] pars = new SQLiteParameter[5];
                        pars[0] = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
                        pars[1] = new SQLiteParameter("accid", accid);
                        pars[2] = new SQLiteParameter("src1", src1);
                        pars[3] = new SQLiteParameter("src2", src2);
                        pars[4] = new SQLiteParameter("pause", pause);

                        sqlparas.Add(pars);
                    }
                }
            }
            int result = sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            sqls = null;
            sqlparas = null;
            dicTableNames = null;
        }

        /// <summary>
        /// Applies keyword edits. Keywords that are already stored get a partial UPDATE. Unknown
        /// keywords are inserted instead, with placeholder plans and units as needed.
        /// </summary>
        public void UpdateKeywordToDB(List<OperateInfo> keywordList)
        {
            // No try block, so failures outside the nested Add calls reach the caller. Those
            // nested calls still log and swallow their own errors.
            if (keywordList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            // addList gathers placeholder plans, addUnitList placeholder units, and updateList
            // keywords that go to AddKeywordToDB to be inserted.
            List<OperateInfo> addList = new List<OperateInfo>();
            List<OperateInfo> addUnitList = new List<OperateInfo>();
            List<OperateInfo> updateList = new List<OperateInfo>();
            // Each item is cast to KeyWordInfo, and a wrong type throws out of the method before
            // anything is written.
            foreach (KeyWordInfo keyWordInfo in keywordList)
            {
                if (!AccTreeData.AccNameDic.ContainsKey(keyWordInfo.AccName))
                {
                    continue;
                }
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(keyWordInfo.AccName);
                if (accid < 0)
                {
                    continue;
                }
                tableName = getTableName(dicTableNames, accid, "AD3");
                long src1 = 0;
                if (!long.TryParse(keyWordInfo.PID, out src1))
                {
                    src1 = 0;
                }
                long src2 = 0;
                if (!long.TryParse(keyWordInfo.UID, out src2))
                {
                    src2 = 0;
                }
                long src3 = 0;
                if (!long.TryParse(keyWordInfo.ID, out src3))
                {
                    src3 = 0;
                }

                string matchType = keyWordInfo.MatchType;
                double price = 0;
                if (!double.TryParse(keyWordInfo.Price, out price))
                {
                    price = 0;
                }

                string url = keyWordInfo.URL;
                int pause = 0;
                if (keyWordInfo.Pause.ToLower() == "true" || keyWordInfo.Pause.ToLower() == "暂停")
                {
                    pause = 1;
                }
                else
                {
                    pause = 0;
                }
                string SQL = string.Empty;
                string accid_planid = accid + "_" + keyWordInfo.PID;
                string accid_planid_unitid = string.Format("{0}_{1}_{2}", accid, keyWordInfo.PID, keyWordInfo.UID);
                string accid_planid_unitid_KeywordID = string.Format("{0}_{1}_{2}_{3}", accid, keyWordInfo.PID, keyWordInfo.UID, keyWordInfo.ID);
                // A placeholder plan is queued for every keyword of an unknown plan, with no flag
                // check. AddPlanToDB later keeps one per plan.
                if (!planIDDic.ContainsKey(accid_planid))
                {
                    PlanInfo planInfo = new PlanInfo();
                    planInfo.AccName = keyWordInfo.AccName;
                    planInfo.ID = keyWordInfo.PID;
                    planInfo.Name = keyWordInfo.PlanName;
                    planInfo.Budget = BaiduDefaultSettings.planBudget.ToString();
                    planInfo.Pause = BaiduDefaultSettings.planPause.ToString();
                    addList.Add(planInfo);
                }
                // Only a known unit can lead to an UPDATE. A keyword of an unknown unit always
                // goes down the insert path.
                if (unitIDDic.ContainsKey(accid_planid_unitid))
                {
                    if (keywordIDDic.ContainsKey(accid_planid_unitid_KeywordID))
                    {
                        SQL = string.Empty;
                        // Only non-empty fields are added to SET, so empty input leaves the stored
                        // value unchanged. The parameter list below must add the same fields under
                        // the same conditions.
                        if (!string.IsNullOrEmpty(matchType))
                        {
                            SQL = "matchType = @matchType,";
                        }
                        if (double.TryParse(keyWordInfo.Price, out price) || price > 0)
                        {
                            SQL += "price = @price,";
                        }
                        if (!string.IsNullOrEmpty(url))
                        {
                            // The URL given here is written to trackingUrl, not to url.
                            SQL += "trackingUrl = @trackingUrl,";
                        }
                        if (!string.IsNullOrEmpty(pause.ToString()))
                        {
                            SQL += "pause =@pause";
                        }
                        SQL = "UPDATE " + tableName + " SET " + SQL.TrimEnd(',') + " WHERE src1=@src1 AND src2 =@src2 AND src3 = @src3";
                        sqls.Add(SQL);
                        // A list is used because the number of SET fields, and so of parameters,
                        // changes from keyword to keyword.
                        List<SQLiteParameter> pars = new List<SQLiteParameter>();
                        SQLiteParameter par = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
                        pars.Add(par);
                        par = new SQLiteParameter("accid", accid);
                        pars.Add(par);
                        // src1, src2 and src3 feed the WHERE clause and are always added.
                        par = new SQLiteParameter("src1", src1);
                        pars.Add(par);
                        par = new SQLiteParameter("src2", src2);
                        pars.Add(par);
                        par = new SQLiteParameter("src3", src3);
                        pars.Add(par);
                        if (!string.IsNullOrEmpty(matchType))
                        {
                            par = new SQLiteParameter("matchType", matchType);
                            pars.Add(par);
                        }
                        if (double.TryParse(keyWordInfo.Price, out price) || price > 0)
                        {
                            par = new SQLiteParameter("price", price);
                            pars.Add(par);
                        }
                        if (!string.IsNullOrEmpty(url))
                        {
                            par = new SQLiteParameter("trackingUrl", url);
                            pars.Add(par);
                        }
                        if (!string.IsNullOrEmpty(pause.ToString()))
                        {
                            par = new SQLiteParameter("pause", pause);
                            pars.Add(par);
                        }
                        sqlparas.Add(pars.ToArray());
                    }
                    else
                    {
                        // Known unit but unknown keyword: the keyword is queued for insertion
                        // instead of update.
                        updateList.Add(keyWordInfo);
                    }
                }
                else
                {
                    // Unknown unit: a placeholder unit with default max price and pause is queued.
                    UnitInfo unitInfo = new UnitInfo();
                    unitInfo.AccName = keyWordInfo.AccName;
                    unitInfo.PID = keyWordInfo.PID;
                    unitInfo.PlanName = keyWordInfo.PlanName;
                    unitInfo.ID = keyWordInfo.UID;
                    unitInfo.Name = keyWordInfo.UnitName;
                    unitInfo.MaxPrice = BaiduDefaultSettings.untiMaxPrice.ToString();
                    unitInfo.Pause = BaiduDefaultSettings.planPause.ToString();

                    addUnitList.Add(unitInfo);
                    // A keyword already in keywordIDDic under an unknown unit is neither updated
                    // nor inserted.
                    if (!keywordIDDic.ContainsKey(accid_planid_unitid_KeywordID))
                    {
                        updateList.Add(keyWordInfo);
                    }
                }
            }
            // Inserts run before the updates: plans, then units, then new keywords, each in its
            // own transaction.
            AddPlanToDB(addList);
            AddUnitToDB(addUnitList, 1);
            // The plans and units above are committed and recorded first, so AddKeywordToDB finds
            // them in the sets and queues no further placeholders.
            AddKeywordToDB(updateList, 1);
            // The partial UPDATEs run last, after all the inserts.
            int result = sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            sqls = null;
            sqlparas = null;
            addList = null;
            addUnitList = null;
            updateList = null;
            dicTableNames = null;
        }

        /// <summary>
        /// Sets price and status for one keyword. The table name is built directly as AD3_accid
        /// rather than through the table config, so nothing is created. If that table does not
        /// exist, the call returns without writing.
        /// </summary>
        public void UpdateKeywordPriceStatusToDB(string accname, long src2, long src3, double price, string status)
        {
            // An unknown account name gives an id below 0 and the method returns at once.
            int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(accname);
            
            if (accid < 0)
            {
                return;
            }
            string tableName = "AD3_" + accid.ToString();
            // IsTableExisted is checked first, so this method never creates a table.
            if (!sqlite.IsTableExisted(tableName)) return;

            // Rows are matched on unit and keyword ID only, without the plan ID.
            string sql = "UPDATE " + tableName + " SET price = @price,status=@status WHERE src2 =@src2 AND src3 = @src3";
            // The four parameters are matched to the placeholders by name.
            SQLiteParameter[] pars = new SQLiteParameter[4];
            pars[0] = new SQLiteParameter("src2", src2);
            pars[1] = new SQLiteParameter("src3", src3);
            pars[2] = new SQLiteParameter("price", price);
            pars[3] = new SQLiteParameter("status", status);
            // A single statement runs in its own transaction.
            sqlite.Transaction(new string[] { sql }, new SQLiteParameter[][] { pars });
        }
        /// <summary>
        /// Partial update of creatives that are already stored. Empty text fields keep their
        /// current values. Unknown creatives are skipped, not inserted.
        /// </summary>
        public void UpdateCreativeToDB(List<OperateInfo> creativeList)
        {
            // No try block, so failures here reach the caller.
            if (creativeList.Count <= 0) return;
            string tableName;
            Dictionary<int, string> dicTableNames = new Dictionary<int, string>();
            List<string> sqls = new List<string>();
            List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
            // Each item is cast to CreativeInfo, and a wrong type throws out of the method.
            foreach (CreativeInfo creativeInfo in creativeList)
            {
                if (!AccTreeData.AccNameDic.ContainsKey(creativeInfo.AccName))
                {
                    continue;
                }
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(creativeInfo.AccName);
                if (accid < 0)
                {
                    continue;
                }
                tableName = getTableName(dicTableNames, accid, "Idea");

                long src1 = 0;
                if (!long.TryParse(creativeInfo.PID, out src1))
                {
                    src1 = 0;
                }
                
                long src2 = 0;
                if (!long.TryParse(creativeInfo.UID, out src2))
                {
                    src2 = 0;
                }
                long src3 = 0;
                if (!long.TryParse(creativeInfo.ID, out src3))
                {
                    src3 = 0;
                }

                string des3 = creativeInfo.Name;
                string des4 = creativeInfo.Description1;
                string des5 = creativeInfo.Description2;
                string url = creativeInfo.DestinationUrl;
                string displayUrl = creativeInfo.DisplayUrl;

                int pause = 0;
                if (creativeInfo.Pause.ToLower() == "true" || creativeInfo.Pause.ToLower() == "暂停")
                {
                    pause = 1;
                }
                else
                {
                    pause = 0;
                }
                string SQL = string.Empty;
                string accid_planid_unitid = string.Format("{0}_{1}_{2}", accid, creativeInfo.PID, creativeInfo.UID);
                string accid_planid_unitid_creativeID = string.Format("{0}_{1}_{2}_{3}", accid, creativeInfo.PID, creativeInfo.UID, creativeInfo.ID);
                // A creative is updated only when both its unit key and its own key are in the
                // sets. Other creatives are ignored.
                if (unitIDDic.ContainsKey(accid_planid_unitid))
                {
                    if (creativeIDDic.ContainsKey(accid_planid_unitid_creativeID))
                    {
                        SQL = string.Empty;
                        // Each non-empty text field adds both a SET entry and a parameter below,
                        // under the same condition.
                        if (!string.IsNullOrEmpty(des3))
                        {
                            SQL = "des3 = @des3,";
                        }
                        if (!string.IsNullOrEmpty(des4))
                        {
                            SQL += "des4 = @des4,";
                        }
                        if (!string.IsNullOrEmpty(des5))
                        {
                            SQL += "des5 = @des5,";
                        }
                        if (!string.IsNullOrEmpty(url))
                        {
                            SQL += "url = @url,";
                        }
                        if (!string.IsNullOrEmpty(displayUrl))
                        {
                            SQL += "displayUrl = @displayUrl,";
                        }
                        if (!string.IsNullOrEmpty(pause.ToString()))
                        {
                            SQL += "pause = @pause";
                        }
                        SQL = "UPDATE " + tableName + " SET " + SQL.TrimEnd(',') + " WHERE src1= @src1 AND src2 = @src2 AND src3 = @src3";
                        sqls.Add(SQL);
                        // A list, because the number of parameters follows the number of non-empty
                        // fields.
                        List<SQLiteParameter> pars = new List<SQLiteParameter>();
                        SQLiteParameter par = new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID);
                        pars.Add(par);
                        par = new SQLiteParameter("accid", accid);
                        pars.Add(par);

                        par = new SQLiteParameter("src1", src1);
                        pars.Add(par);
                        par = new SQLiteParameter("src2", src2);
                        pars.Add(par);
                        par = new SQLiteParameter("src3", src3);
                        pars.Add(par);
                        if (!string.IsNullOrEmpty(des3))
                        {
                            par = new SQLiteParameter("des3", des3);
                            pars.Add(par);
                        }
                        if (!string.IsNullOrEmpty(des4))
                        {
                            par = new SQLiteParameter("des4", des4);
                            pars.Add(par);
                        }
                        if (!string.IsNullOrEmpty(des5))
                        {
                            par = new SQLiteParameter("des5", des5);
                            pars.Add(par);
                        }
                        if (!string.IsNullOrEmpty(url))
                        {
                            par = new SQLiteParameter("url", url);
                            pars.Add(par);
                        }
                        if (!string.IsNullOrEmpty(displayUrl))
                        {
                            par = new SQLiteParameter("displayUrl", displayUrl);
                            pars.Add(par);
                        }
                        if (!string.IsNullOrEmpty(pause.ToString()))
                        {
                            par = new SQLiteParameter("pause", pause);
                            pars.Add(par);
                        }
                        sqlparas.Add(pars.ToArray());
                    }
                }
            }
            // All partial UPDATEs for this call commit together.
            int result = sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            sqls = null;
            sqlparas = null;
            dicTableNames = null;
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// Deletes a plan together with its units, keywords and creatives from the per-account
        /// tables. The in-memory ID sets are left unchanged. Each statement runs on its own,
        /// outside a transaction.
        /// </summary>
        public void DeletePlanToDB(string curAccname, string planID)
        {
            try
            {
                // The ID sets are not touched here. Keys of deleted rows stay in the sets, and
                // later inserts of the same rows are skipped until the sets are reloaded.
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                long src1 = 0;

                // An ID that does not parse becomes 0, so the delete then matches rows that were
                // stored with ID 0.
                if (!long.TryParse(planID, out src1))
                {
                    src1 = 0;
                }
                // The table names are built directly as base_accid, not through getDataTableName,
                // so no table is created. The IDs are numbers and are formatted straight into the
                // SQL.
                string SQL = string.Format("DELETE FROM AD1_{0} WHERE src1 = {1}", accid, src1);

                // The deletes run one by one. If a later one throws, the earlier deletes stay
                // applied and the rest are skipped, and the catch only logs.
                sqlite.ExecuteNonQuery(SQL);
                // Units are removed by plan ID alone, so every unit under the plan goes.
                SQL = string.Format("DELETE FROM AD2_{0} WHERE src1 = {1}", accid, src1);

                sqlite.ExecuteNonQuery(SQL);
                // Keywords of every unit under the plan are removed by src1.
                SQL = string.Format("DELETE FROM AD3_{0} WHERE src1 = {1}", accid, src1);

                sqlite.ExecuteNonQuery(SQL);
                // Creatives under the plan are removed the same way.
                SQL = string.Format("DELETE FROM Idea_{0} WHERE src1 = {1}", accid, src1);

                sqlite.ExecuteNonQuery(SQL);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DeletePlanToDB()", ex);
            }
            
        }
        /// <summary>
        /// Deletes a unit together with its keywords and creatives. The ID sets are left unchanged.
        /// </summary>
        public void DeleteUnitToDB(string curAccname, string planID, string unitID)
        {
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                long src1 = 0;

                if (!long.TryParse(planID, out src1))
                {
                    src1 = 0;
                }
                long src2 = 0;

                if (!long.TryParse(unitID, out src2))
                {
                    src2 = 0;
                }
                // Matching on plan and unit ID removes only this unit's rows.
                string SQL = string.Format("DELETE FROM AD2_{0} WHERE src1 = {1} AND src2 = {2}", accid, src1, src2);

                sqlite.ExecuteNonQuery(SQL);
                // Keywords and creatives under the unit are removed with the same two IDs.
                SQL = string.Format("DELETE FROM AD3_{0} WHERE src1 = {1} AND src2 = {2}", accid, src1, src2);

                sqlite.ExecuteNonQuery(SQL);
                SQL = string.Format("DELETE FROM Idea_{0} WHERE src1 = {1} AND src2 = {2}", accid, src1, src2);

                sqlite.ExecuteNonQuery(SQL);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DeleteUnitToDB()", ex);
            }
            
        }

        /// <summary>
        /// Deletes one keyword, matched on plan, unit and keyword IDs.
        /// </summary>
        public void DeleteKeywordToDB(string curAccname, string planID, string unitID, string keyWordID)
        {
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                long src1 = 0;

                if (!long.TryParse(planID, out src1))
                {
                    src1 = 0;
                }

                long src2 = 0;

                if (!long.TryParse(unitID, out src2))
                {
                    src2 = 0;
                }

                long src3 = 0;

                if (!long.TryParse(keyWordID, out src3))
                {
                    src3 = 0;
                }

                // All three IDs must match, so this removes at most the rows for one plan, unit
                // and keyword combination.
                string SQL = string.Format("DELETE FROM AD3_{0} WHERE src1 = {1} AND src2 = {2} AND src3 = {3}"
                                            , accid, src1, src2 ,src3);

                sqlite.ExecuteNonQuery(SQL);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DeleteKeywordToDB()",ex);
            }
            
        }

        /// <summary>
        /// Deletes one creative, matched on plan, unit and creative IDs.
        /// </summary>
        public void DeleteCreativeToDB(string curAccname, string planID, string unitID, string creativeID)
        {
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                long src1 = 0;

                if (!long.TryParse(planID, out src1))
                {
                    src1 = 0;
                }

                long src2 = 0;

                if (!long.TryParse(unitID, out src2))
                {
                    src2 = 0;
                }

                long src3 = 0;

                if (!long.TryParse(creativeID, out src3))
                {
                    src3 = 0;
                }

                // Works the same way as the keyword delete, but on the creative table.
                string SQL = string.Format("DELETE FROM Idea_{0} WHERE src1 = {1} AND src2 = {2} AND src3 = {3}"
                                            , accid, src1, src2, src3);

                sqlite.ExecuteNonQuery(SQL);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DeleteCreativeToDB()",ex);
            }
        }
        #endregion

		#region 查询数据库
		/// <summary>
		/// The query methods below return null when the account is unknown, when an ID does not
		/// parse, or when the query fails. They return an empty table when nothing matches.
		/// </summary>
		public DataTable DBToPlanDataByAccount(string curAccname)
        {
            // Stays null when the account is unknown or the query throws.
            DataTable planTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return planTab;
                // getDataTableName can create the table, so a split account with no data yet gives
                // an empty table, not an error.
                string tableName = getDataTableName(accid, "AD1");

                // All columns of every row in the table are returned.
                string sql = string.Format("SELECT * FROM {0}", tableName);
                planTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToPlanDataByAccount()",ex);    
            }
            return planTab;
        }

        /// <summary>
        /// Returns every unit row of the account's unit table.
        /// </summary>
        public DataTable DBToUnitDataByAccount(string curAccname)
        {
            DataTable unitTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return unitTab;
                string tableName = getDataTableName(accid, "AD2");

                string sql = string.Format("SELECT * FROM {0}", tableName);
                unitTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToUnitDataByAccount()",ex);
            }
            return unitTab;
        }

        /// <summary>
        /// Returns the units of one plan. A plan ID that does not parse returns null before any
        /// query runs.
        /// </summary>
        public DataTable DBToUnitByPlan(string curAccname, string planID)
        {
            DataTable unitTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return unitTab;
                string tableName = getDataTableName(accid, "AD2");
                long src1;
                if (!long.TryParse(planID, out src1)) return unitTab;

                // src1 is a parsed long, so only digits and a sign reach the SQL text.
                string sql = string.Format("SELECT * FROM {0} WHERE src1 ={1}"
                    ,tableName,src1);
                unitTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToUnitDataByAccount()", ex);
            }
            return unitTab;
        }

        /// <summary>
        /// Returns every keyword row of the account.
        /// </summary>
        public DataTable DBToKeywordDataByAccount(string curAccname)
        {
            DataTable keywordTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return keywordTab;
                string tableName = getDataTableName(accid, "AD3");

                string sql = string.Format("SELECT * FROM {0}", tableName);
                keywordTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToKeywordDataByAccount()",ex);
            }
            return keywordTab;
        }

        public DataTable DBToKeywordNameByAccount(string curAccname)
        {
            DataTable kwTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return kwTab;
                string tableName = getDataTableName(accid, "AD3");

                // The account id is added as a constant column so that rows from several accounts
                // can be told apart after they are merged.
                string sql = string.Format("SELECT {0} as accid,src1,src2,des3 FROM {1}",accid,tableName);
                kwTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToKeywordNameByAccount()", ex);
            }
            return kwTab;
        }

        /// <summary>
        /// Runs the same query as DBToKeywordDataByPlan.
        /// </summary>
        public DataTable DBToKeywordByPlan(string curAccname, string planID)
        {
            DataTable keywordTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return keywordTab;
                string tableName = getDataTableName(accid, "AD3");
                long src1;
                if (!long.TryParse(planID, out src1)) return keywordTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src1 ={1}"
                    ,tableName,src1);
                keywordTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToKeywordDataByAccount()", ex);
            }
            return keywordTab;
        }

        /// <summary>
        /// Both IDs must parse. The || stops at the first one that fails.
        /// </summary>
        public DataTable DBToKeywordByUnit(string curAccname, string planID, string unitID)
        {
            DataTable keywordTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return keywordTab;
                string tableName = getDataTableName(accid, "AD3");
                long src1, src2;
                if (!long.TryParse(planID, out src1) || !long.TryParse(unitID, out src2)) return keywordTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src1 ={1} AND src2 ={2}"
                    ,tableName,src1,src2);
                keywordTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToKeywordDataByAccount()",ex);
            }
            return keywordTab;
        }


        /// <summary>
        /// Returns every creative row of the account.
        /// </summary>
        public DataTable DBToCreativeDataByAccount(string curAccname)
        {
            DataTable creativeTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return creativeTab;
                string tableName = getDataTableName(accid, "Idea");

                string sql = string.Format("SELECT * FROM {0}", tableName);
                creativeTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToCreativeDataByAccount()",ex);
            }
            return creativeTab;
        }

        /// <summary>
        /// Runs the same query as DBToCreativeDataByPlan.
        /// </summary>
        public DataTable DBToCreativeByPlan(string curAccname, string planID)
        {
            DataTable creativeTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return creativeTab;
                string tableName = getDataTableName(accid, "Idea");
                long src1;
                if (!long.TryParse(planID, out src1)) return creativeTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src1 ={1}"
                    , tableName, src1);
                creativeTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToCreativeDataByAccount()", ex);
            }
            return creativeTab;
        }

        /// <summary>
        /// Returns the creatives of one plan and unit pair, or null if either ID does not parse.
        /// </summary>
        public DataTable DBToCreativeByUnit(string curAccname, string planID, string unitID)
        {
            DataTable creativeTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return creativeTab;
                string tableName = getDataTableName(accid, "Idea");
                long src1, src2;
                if (!long.TryParse(planID, out src1) || !long.TryParse(unitID, out src2)) return creativeTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src1 ={1} AND src2 ={2}"
                    , tableName, src1, src2);
                creativeTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToCreativeDataByAccount()", ex);
            }
            return creativeTab;
        }

        /// <summary>
        /// Returns the keywords of one plan, or null if the plan ID does not parse.
        /// </summary>
        public DataTable DBToKeywordDataByPlan(string curAccname, string planID)
        {
            DataTable keywordTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return keywordTab;
                string tableName = getDataTableName(accid, "AD3");
                long src1;
                if (!long.TryParse(planID, out src1)) return keywordTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src1 = {1}",tableName, src1);
                keywordTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToKeywordDataByPlan()", ex);
            }
            return keywordTab;
        }

        /// <summary>
        /// Returns the creatives of one plan, or null if the plan ID does not parse.
        /// </summary>
        public DataTable DBToCreativeDataByPlan(string curAccname, string planID)
        {
            DataTable creativeTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return creativeTab;
                string tableName = getDataTableName(accid, "Idea");
                long src1;
                if (!long.TryParse(planID, out src1)) return creativeTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src1 ={1}",tableName, src1);
                creativeTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToCreativeDataByPlan()", ex);
            }
            return creativeTab;
        }

        /// <summary>
        /// Filters on unit ID alone, without the plan ID.
        /// </summary>
        public DataTable DBToKeywordDataByUnit(string curAccname, string unitID)
        {
            DataTable keywordTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return keywordTab;
                string tableName = getDataTableName(accid, "AD3");
                long src2;
                if (!long.TryParse(unitID, out src2)) return keywordTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src2 ={1}",tableName, src2);
                keywordTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToKeywordDataByUnit()", ex);
            }
            return keywordTab;
        }

        /// <summary>
        /// Filters on unit ID alone, like DBToKeywordDataByUnit.
        /// </summary>
        public DataTable DBToCreativeDataByUnit(string curAccname, string unitID)
        {
            DataTable creativeTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return creativeTab;
                string tableName = getDataTableName(accid, "Idea");
                long src2;
                if (!long.TryParse(unitID, out src2)) return creativeTab;

                string sql = string.Format("SELECT * FROM {0} WHERE src2 ={1}",tableName, src2);
                creativeTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToCreativeDataByUnit()",ex);
            }
            return creativeTab;
        }

        /// <summary>
        /// Returns only unit ID, name and max price for each unit of the account.
        /// </summary>
        public DataTable DBToUnitIDAndNameByAccount(string curAccname)
        {
            DataTable unitTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return unitTab;
                string tableName = getDataTableName(accid, "AD2");

                string sql = string.Format("SELECT src2,des2,maxPrice FROM {0}",tableName);
                unitTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToPlanDataByAccount()",ex);
            }
            return unitTab;
        }

        /// <summary>
        /// The same three columns, limited to one plan.
        /// </summary>
        public DataTable DBToUnitIDAndNameByPlan(string curAccname, string planID)
        {
            DataTable unitTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return unitTab;
                string tableName = getDataTableName(accid, "AD2");
                long src1;
                if (!long.TryParse(planID, out src1)) return unitTab;

                string sql = string.Format("SELECT src2,des2,maxPrice FROM {0} WHERE src1 ={1}",tableName,src1);
                unitTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToPlanDataByAccount()",ex);
            }
            return unitTab;
        }
        
        /// <summary>
        /// Looks up a creative by its own ID alone.
        /// </summary>
        public DataTable DBToCurrentCreativeData(string curAccname, string creativeID)
        {
            DataTable creativeTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return creativeTab;
                string tableName = getDataTableName(accid, "Idea");
                long src3;
                if (!long.TryParse(creativeID, out src3)) return creativeTab;

                // Matches on src3 alone, so one creative ID can match rows under several units.
                string sql = string.Format("SELECT * FROM {0} WHERE src3 ={1}",tableName, src3);
                creativeTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToCreativeDataByUnit()",ex);
            }
            return creativeTab;
        }

        #endregion

        #region 账户相关
        /// <summary>
        /// An account counts as downloaded when AD0 has a row for it. Errors are logged and
        /// reported as false.
        /// </summary>
        public bool AccnameIsExistInDB(string curAccname)
        {
            try
            {
                // There is no accid < 0 check here, so an unknown name is looked up with its
                // negative id and matches only AD0 rows stored with that id.
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                // SELECT 1 is enough because only the existence of a row matters.
                string sql = string.Format("SELECT 1 FROM AD0 WHERE accid ={0}",accid);
                DataTable dt = sqlite.GetDataTable(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return true;
                }
            }
            catch(Exception ex)
            {
                NorraTor.Function.CLLog.Error("AccnameIsExistInDB()",ex);
            }
            return false;
        }

        public void UpdateDownLoadInfo(string curAccname)
        {
            try
            {
                // The id is used as returned, with no accid < 0 check.
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                // Adds a download marker row with columns (NULL, cid, accid). Calling it again
                // adds another marker row.
                string sql = string.Format("INSERT INTO AD0 VALUES(null,{0},{1})",NorraTor.Common.UserInfoHelper.GetInstance().Account .UserCID ,accid);
                sqlite.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("UpdateDownLoadInfo()", ex);
            }
        }

        /// <summary>
        /// Clears the download marker and the plan rows only. Units, keywords and creatives stay.
        /// </summary>
        public void DeleteAccnamePlanData(string curAccname)
        {
            try
            {
                // Both deletes go into one list so they run in a single transaction.
                List<string> sqls = new List<string>();
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return;
                // AD0 is not split per account, so the marker is removed by its accid column.
                string sql = string.Format("DELETE FROM AD0 WHERE accid = {0}",accid);
                sqls.Add(sql);
                // The table name is built directly as AD1_accid. With an unsplit config this check
                // fails and the shared plan table is left alone.
                if (sqlite.IsTableExisted("AD1_" + accid.ToString()))
                {
                    sql = string.Format("DELETE FROM AD1_{0}", accid);
                    sqls.Add(sql);
                }
                // These statements take no parameters, so an empty parameter array is passed.
                sqlite.Transaction(sqls.ToArray(), new SQLiteParameter[][] { });
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DeleteAccnameAllRowsData()", ex);
            }
        }

        /// <summary>
        /// Clears the download marker and all of the account's rows in a single transaction. Tables
        /// that do not exist are skipped, so a missing table does not make the whole transaction
        /// fail.
        /// </summary>
        public void DeleteAccnameAllRowsData(string curAccname)
        {
            try
            {
                List<string> sqls = new List<string>();

                // The in-memory sets are not cleared here. After this call, rows that are
                // downloaded again are skipped while their keys remain, so delDataToDic should run
                // before inserting again.
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return;
                string sql = string.Format("DELETE FROM AD0 WHERE accid = {0}",accid);
                sqls.Add(sql);
                if (sqlite.IsTableExisted("AD1_" + accid.ToString()))
                {
                    sql = string.Format("DELETE FROM AD1_{0}", accid);
                    sqls.Add(sql);
                }
                if (sqlite.IsTableExisted("AD2_" + accid.ToString()))
                {
                    sql = string.Format("DELETE FROM AD2_{0}", accid);
                    sqls.Add(sql);
                }
                if (sqlite.IsTableExisted("AD3_" + accid.ToString()))
                {
                    sql = string.Format("DELETE FROM AD3_{0}", accid);
                    sqls.Add(sql);
                }
                if (sqlite.IsTableExisted("Idea_" + accid.ToString()))
                {
                    sql = string.Format("DELETE FROM Idea_{0}", accid);
                    sqls.Add(sql);
                }
                // Each table that exists is emptied in the same transaction as the marker delete.
                sqlite.Transaction(sqls.ToArray(), new SQLiteParameter[][] { });
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DeleteAccnameAllRowsData()", ex);
            }
        }
        #endregion

        #region 数据库关闭
        /// <summary>
        /// Closes the database opened in the constructor, using the same name and password.
        /// </summary>
        public void CloseDB()
        {
            // After this call the field still holds the closed wrapper. Nothing in this class
            // reopens it.
            sqlite.CloseDB(NorraTor.Common.Const.DB_AGDATA, NorraTor.Common.Const.DB_PASSWORD);
        }

		#endregion

        #region AccTreeBuilder 搜索相关
        /// <summary>
        /// Doubles single quotes so the text stays inside a quoted SQL literal. For example,
        /// O'Brien becomes O''Brien. Null passes through as null.
        /// </summary>
        private static string escapeSqlText(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Case-insensitive substring search on the plan name. An empty or null searchKey formats
        /// as an empty string, so the pattern is %% and every row with a non-null name matches.
        /// </summary>
        public DataTable DBToPlanDataByAccount(string curAccname,string searchKey)
        {
            DataTable planTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return planTab;
                string tableName = getDataTableName(accid, "AD1");

                string sql = string.Format("SELECT * FROM {0} WHERE LOWER(des1) like LOWER('%{1}%')"
                    , tableName, escapeSqlText(searchKey));
                planTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToPlanDataByAccount()", ex);
            }
            return planTab;
        }

        /// <summary>
        /// The same search on the unit name column des2.
        /// </summary>
        public DataTable DBToUnitDataByAccount(string curAccname, string searchKey)
        {
            DataTable unitTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return unitTab;
                string tableName = getDataTableName(accid, "AD2");

                string sql = string.Format("SELECT * FROM {0} WHERE LOWER(des2) like LOWER('%{1}%') "
                    , tableName, escapeSqlText(searchKey));
                unitTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToUnitDataByAccount()", ex);
            }
            return unitTab;
        }

        /// <summary>
        /// 随客户不同，数据量很大，缺少内存容量。只能些分批查询，才能展示完整
        /// </summary>
        /// <param name="accNames">待查询的客户名</param>
        /// <param name="id">当前客服idlast项目</param>
        /// <returns></returns>
        public DataTable DBToKeywordDataByAccount(List<string> accNames,int id, ref int accIndex, string searchKey)
        {
            // Returns null when no account gives any rows.
            DataTable kwTab = null;
            // An empty list returns null at once and leaves accIndex unchanged.
            if (accNames.Count == 0) return kwTab;
            int accid = -1; 
            // len is the number of rows still missing from the page. If the first account returns
            // 400 rows, len drops to 601 and the next account is asked for at most that many.
            int len = 1001; //  每批次处理的客户数据条数
            if (string.IsNullOrEmpty(searchKey))
            {
                // accIndex is a ref parameter, so the caller sees how far the walk got and can
                // pass it back in to resume.
                while (accIndex < accNames.Count)
                {
                    // Accounts with an unknown id are passed over, and the skip shows in accIndex.
                    accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(accNames[accIndex]);
                    if (accid < 0)
                    {
                        accIndex++;
                        continue;
                    }

                    string tableName = getDataTableName(accid, "AD3");

                    try
                    {
                        // Rows are read in id order, so the id of the last row returned can be
                        // used as the cursor for the next page.
                        string sql = string.Format("SELECT * FROM {0} WHERE id >={1} order by id LIMIT {2}", tableName, id, len);
                        DataTable temp = sqlite.GetDataTable(sql);
                        if (temp != null)
                        {
                            if (kwTab == null)
                            {
                                // The first result is copied, and later results are merged into
                                // that copy.
                                kwTab = temp.Copy();
                            }
                            else
                            {
                                kwTab.Merge(temp);
                            }
                        }
                        // Only a page of exactly 1001 rows ends the batch early. A shorter result
                        // moves on to the next account.
                        if (kwTab != null && kwTab.Rows.Count == 1001)
                        {
                            // The page is full, so accIndex stays on the current account. The
                            // caller resumes here with a larger id.
                            return kwTab;  // 一次读取的最大上限是1001行数据
                        }
                        // 当前客户已读取完毕，则继续读下一个客户的数据
                        accIndex++;
                        // For example, if two accounts return 400 and 300 rows, len goes to 601
                        // and then 301, and the next account is asked for at most 301 rows.
                        len = 1001 - kwTab.Rows.Count;
                    }
                    catch (Exception ex)
                    {
                        NorraTor.Function.CLLog.Error("DBToKeywordDataByAccount()", ex);
                        accIndex++;
                    }
                }
            }
            else // 带搜索条件
            {
                // The search branch uses the same paging rules, with a LIKE filter on the keyword
                // text des3.
                while (accIndex < accNames.Count)
                {
                    // With a search key, each pass of the outer loop queries only the account at
                    // accIndex, and accIndex then moves on unless the page is full.
                    int i = accIndex;
                    {
                        // An unknown id moves accIndex on and restarts the loop for the next
                        // account.
                        accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(accNames[i]);
                        if (accid < 0)
                        {
                            accIndex++;
                            continue;
                        }

                        string tableName = getDataTableName(accid, "AD3");

                        try
                        {
                            // The search key goes into a LIKE pattern. Quotes are doubled by
                            // escapeSqlText, but % and _ typed by the user still act as wildcards.
                            // LOWER on both sides makes the match ignore case.
                            string sql = string.Format("SELECT * FROM {0} WHERE LOWER(des3) like LOWER('%{1}%') and id >={2} order by id LIMIT {3}"
                                        , tableName, escapeSqlText(searchKey), id, len);
                            // The row limit len shrinks in the same way as in the branch without a
                            // search key.
                            DataTable temp = sqlite.GetDataTable(sql);
                            if (temp != null)
                            {
                                if (kwTab == null)
                                {
                                    kwTab = temp.Copy();
                                }
                                else
                                {
                                    kwTab.Merge(temp);
                                }
                                if (kwTab != null && kwTab.Rows.Count == 1001)
                                {
                                    return kwTab;  // 一次读取的最大上限是1001行数据
                                }
                                // 当前客户已读取完毕，则继续读下一个客户的数据
                                accIndex++;
                                len = 1001 - kwTab.Rows.Count;
                            }
                            else
                            {
                                // A null result moves on to the next account and leaves kwTab as
                                // it was.
                                accIndex++;
                            }
                        }
                        catch (Exception ex)
                        {
                            NorraTor.Function.CLLog.Error("DBToKeywordDataByAccount()", ex);
                            // A failed account is logged and skipped, so the page is built from
                            // the remaining accounts.
                            accIndex++;
                        }
                    }
                }
            }
            // Reached once accIndex equals accNames.Count, which tells the caller that no account
            // is left to read.
            return kwTab;
        }

        /// <summary>
        /// Total row count across all listed accounts, used to size the paged keyword view. If
        /// searchKey is set, only matching rows are counted. Accounts with an unknown id, or whose
        /// query fails, add nothing, and the failure is only logged.
        /// </summary>
        public int getDBToKeywordDataCnt(List<string> accNames, string searchKey)
        {
            // An empty list gives 0 without any query.
            if (accNames.Count == 0) return 0;
            int accid = -1;
            int total = 0;
            foreach (var s in accNames)
            {
                accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(s);
                if (accid < 0) continue;

                // getDataTableName runs for each account and can create its table, so a new
                // account counts 0.
                string tableName = getDataTableName(accid, "AD3");
                try
                {
                    string sql = "";
                    if(!string.IsNullOrEmpty(searchKey))
                        sql = string.Format("SELECT count(*) as cnt FROM {0} WHERE LOWER(des3) like LOWER('%{1}%')", tableName, escapeSqlText(searchKey));
                    else
                        sql = string.Format("SELECT count(*) as cnt FROM {0}", tableName);
                    DataTable temp = sqlite.GetDataTable(sql);
                    if (temp != null && temp.Rows.Count > 0)
                    {
                        // Only the first row's cnt column is read. COUNT always returns exactly
                        // one row.
                        total += Convert.ToInt32(temp.Rows[0]["cnt"]);
                    }
                }
                catch (Exception ex)
                {
                    NorraTor.Function.CLLog.Error("DBToKeywordDataByAccount()", ex);
                }
            }
            return total;
        }

        /// <summary>
        /// A search over a single account with no paging. All matching rows come back in one table.
        /// </summary>
        public DataTable DBToKeywordDataByAccount(string curAccname, string searchKey)
        {
            DataTable kwTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return kwTab;
                string tableName = getDataTableName(accid, "AD3");

                string sql = string.Format("SELECT * FROM {0} WHERE LOWER(des3) like LOWER('%{1}%') "
                    , tableName, escapeSqlText(searchKey));
                kwTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToKeywordDataByAccount()", ex);
            }
            return kwTab;
        }

        /// <summary>
        /// Returns only plan ID and name for each plan of the account.
        /// </summary>
        public DataTable GetPlanIDAndNameByAccName(string curAccname)
        {
            DataTable planTab = null;
            try
            {
                int accid = NorraTor.RENTETIX.RENTETIXCache.GetAccID(curAccname);
                if (accid < 0) return planTab;
                string tableName = getDataTableName(accid, "AD1");
                string sql = string.Format("SELECT src1,des1 FROM {0}", tableName);
                planTab = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("DBToPlanDataByAccount()", ex);
            }
            return planTab;
        }

        /// <summary>
        /// 获取关键词相关数据
        /// </summary>
        public DataTable GetKeywordIdByUnitId(int accid,long planID, long unitID, Dictionary<int, string> tableNamesDic)
        {
            try
            {
                // The caller's dictionary serves as the table-name cache, so repeated calls for
                // one account resolve the table only once.
                string tableName = getTableName(tableNamesDic, accid, "AD3");
                // planID and unitID are longs concatenated into the format string. Their text has
                // no braces, so string.Format only fills {0} with the table name.
                string sql = string.Format("SELECT src3,des3 FROM {0} WHERE src1 = " + planID + " AND src2 = " + unitID, tableName);
                DataTable dt = sqlite.GetDataTable(sql);
                return dt;
            }
            catch (Exception ex)
            {
                // Failures are logged at debug level and reported as null, so callers must tell
                // null apart from an empty table.
                NorraTor.Function.CLLog.Debug("GetKeywordIdByUnitId()", ex);
                return null;
            }
        }

        /// <summary>
        /// 获得创意相关数据
        /// </summary>
        public DataTable GetIdeaIdByUnitId(int accid, long planID, long unitID, Dictionary<int, string> tableNamesDic)
        {
            try
            {
                // The same lookup as GetKeywordIdByUnitId, run against the creative table.
                string tableName = getTableName(tableNamesDic, accid, "Idea");
                // Returns creative IDs and des3, the creative's name column, for one plan and unit
                // pair.
                string sql = string.Format("SELECT src3,des3 FROM {0} WHERE src1 = " + planID + " AND src2 = " + unitID, tableName);
                DataTable dt = sqlite.GetDataTable(sql);
                return dt;
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Debug("GetIdeaIdByUnitId()", ex);
                return null;
            }
        }
        #endregion
    }
}
