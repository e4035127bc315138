/*
 * Builds one table of the keywords whose status is 搜索无效 across several accounts, labelling each
 * row with its account name and with plan and unit names looked up from the account's AD1 and AD2
 * tables. GetSEMSousuoWuxiaoData opens the shared sqlite field, runs GetData for each account,
 * merges the results and then closes the database, so the private helpers work only while that
 * connection is open. GetData reads plans first, then units filtered by those plans, then the
 * keywords joined against both maps. getDataTableName picks the per-account or shared table name
 * for each read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorraTor.Entity;
using NorraTor.Function;
using Custom = NorraTor.Common.UserInfoHelper;

namespace NorraTor.DataController.SEMTool
{
    public class BaseSEMSousuoWuxiao
    {
        private SQLite.SQLite sqlite = null;

        public DataTable GetSEMSousuoWuxiaoData(List<Entity.ZallaBexInfo> accountinfo)
        {
            // Stays null when every account yields null, which includes an empty accountinfo; the
            // first non-null table becomes the result and later ones are merged into it.
            DataTable returnDt = null;
            DataTable dtTmp = null;

            sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Common.Const.DB_AGDATA, Common.Const.DB_PASSWORD);

            CLLog.Info("GetSEMSousuoWuxiaoData() -- Start");

            foreach (Entity.ZallaBexInfo item in accountinfo)
            {
                dtTmp = GetData(item.Accid, item.Accname);

                if (dtTmp != null)
                {
                    if (returnDt == null)
                        returnDt = dtTmp;
                    else
                        returnDt.Merge(dtTmp);
                }
            }

            CLLog.Debug("GetSEMSousuoWuxiaoData() -- End -- ");

            // Closed only after every account has been read, because all the helpers run their
            // queries on this connection.
            sqlite.CloseDB(Common.Const.DB_AGDATA, Common.Const.DB_PASSWORD);

            return returnDt;
        }

        private DataTable GetData(int accid,string accName)
        {
            // A negative accid gives null, so that account adds nothing to the merged table.
            if (accid < 0) return null;

            // 取plan
            Dictionary<long, string> planDic = GetPlanData(accid);

            // 取unit
            Dictionary<long, Dictionary<long, string>> unitDic = GetUnitData(accid, planDic);

            // 取关键词，返回
            DataTable returnDt = GetkeyWordData(accid, planDic, unitDic, accName);

            // clear
            planDic.Clear();
            unitDic.Clear();

            return returnDt;
        }

        private Dictionary<long, string> GetPlanData(int accid)
        {
            CLLog.Info("GetPlanData() -- Start -- Accid ");

            Dictionary<long, string> returnDic = new Dictionary<long, string>();

            try
            {
                long src1 = -1;

                string dbname = getDataTableName(accid, "AD1");

                string sql = string.Format("SELECT src1,des1 FROM {0}", dbname);
                DataTable planDt = sqlite.GetDataTable(sql);

                if (planDt != null)
                {
                    CLLog.Info("GetPlanData() -- planDt -- ");
                    foreach (DataRow planDr in planDt.Rows)
                    {
                        // When src1 does not parse, long.TryParse leaves it at 0, so such rows are
                        // keyed 0. When src1 repeats, the first des1 read is kept.
                        long.TryParse(planDr["src1"].ToString(), out src1);
                        if (!returnDic.ContainsKey(src1))
                        {
                            returnDic.Add(src1, planDr["des1"].ToString());
                        }
                    }
                    planDt.Clear();
                }
            }
            catch (Exception ex)
            {
                // An exception is only logged, and whatever plans were collected before it are
                // returned, possibly none.
                CLLog.Debug("GetPlanData() -- Accid -- " + accid, ex);
            }

            CLLog.Info("GetPlanData() -- End -- ");

            return returnDic;
        }

        private Dictionary<long, Dictionary<long, string>> GetUnitData(int accid,Dictionary<long, string> planDic)
        {
            CLLog.Info("GetUnitData() -- Start -- Accid ");

            Dictionary<long, Dictionary<long, string>> returnDic = new Dictionary<long, Dictionary<long, string>>();

            try
            {
                long src1 = -1;
                long src2 = -1;

                string dbname = getDataTableName(accid, "AD2");

                string sql = string.Format("SELECT src1,src2,des2 FROM {0}", dbname);
                DataTable unitDt = sqlite.GetDataTable(sql);

                if (unitDt != null)
                {
                    CLLog.Info("GetUnitData() -- unitDt -- ");
                    foreach (DataRow unitDr in unitDt.Rows)
                    {
                        long.TryParse(unitDr["src1"].ToString(), out src1);
                        long.TryParse(unitDr["src2"].ToString(), out src2);

                        // Units whose plan src1 is not in planDic are dropped. The result maps a
                        // plan's src1 to a map from unit src2 to unit name des2, and the first
                        // name wins on duplicates.
                        if (planDic.ContainsKey(src1))
                        {
                            if (!returnDic.ContainsKey(src1))
                            {
                                returnDic.Add(src1, new Dictionary<long, string>());
                            }

                            if (returnDic.ContainsKey(src1))
                            {
                                if (!returnDic[src1].ContainsKey(src2))
                                {
                                    returnDic[src1].Add(src2, unitDr["des2"].ToString());
                                }
                            }
                        }
                    }
                    unitDt.Clear();
                }
            }
            catch (Exception ex)
            {
                CLLog.Debug("GetUnitData() -- Accid " + accid, ex);
            }

            CLLog.Info("GetUnitData() -- End -- ");

            return returnDic;
        }

        private DataTable GetkeyWordData(int accid, Dictionary<long, string> planDic, Dictionary<long, Dictionary<long, string>> unitDic,string accName)
        {
            // With no plans or no units the account contributes null, even if keyword rows with
            // that status exist.
            if (planDic == null || planDic.Count == 0 || unitDic == null || unitDic.Count == 0) return null;

            DataTable returnkwDt = null;

            CLLog.Info("GetkeyWordData() -- Start -- Accid ");

            try
            {
                long src1 = -1;
                long src2 = -1;

                string dbname = getDataTableName(accid, "AD3");

                string sql = string.Format("SELECT src1,src2,src3,des3,status FROM {0} WHERE status = '搜索无效'", dbname);
                returnkwDt = sqlite.GetDataTable(sql);

                if (returnkwDt != null)
                {
                    CLLog.Info("GetkeyWordData() -- unitDt -- ");

                    // accName, des1 and des2 are added as text columns and filled for each row; a
                    // keyword whose plan or unit is not found keeps DBNull in that column.
                    returnkwDt.Columns.Add("accName");
                    returnkwDt.Columns.Add("des1");
                    returnkwDt.Columns.Add("des2");

                    foreach (DataRow unitDr in returnkwDt.Rows)
                    {
                        unitDr["accName"] = accName;
                        long.TryParse(unitDr["src1"].ToString(), out src1);
                        long.TryParse(unitDr["src2"].ToString(), out src2);

                        if (planDic.ContainsKey(src1))
                        {
                            unitDr["des1"] = planDic[src1];
                        }

                        if (unitDic.ContainsKey(src1))
                        {
                            if (unitDic[src1].ContainsKey(src2))
                            {
                                unitDr["des2"] = unitDic[src1][src2];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the table is still returned, possibly only partly filled.
                CLLog.Debug("GetkeyWordData() -- Accid " + accid, ex);
            }

            CLLog.Info("GetkeyWordData() -- End -- ");

            return returnkwDt;
        }

        private string getDataTableName(int accid, string baseName)
        {
            // The table layout for baseName comes from the user's DBConfig; without per-account
            // branching, every account reads the shared table named baseName.
            AGDataTable tableConfig = Custom.
                GetInstance().Custom.
                DBConfig.GetAGTableConfig(Common.Const.DB_AGDATA, baseName);

            // 如果要按账户进行拆分
            if (tableConfig.BranchedByAccid)
            {
                // Builds the per-account name: AD3 with accid 12 gives AD3_12. CreateAGTable is
                // called with the open sqlite connection on every lookup before the name is
                // returned.
                string tableName = baseName + "_" + accid.ToString();

                // 创建带具体id的数据表
                Custom.
                    GetInstance().Custom.
                    DBConfig.CreateAGTable(
                    Common.Const.DB_AGDATA,
                    tableName,
                    sqlite,
                    tableConfig);

                return tableName;
            }
            else
                return baseName;
        }
    }
}
