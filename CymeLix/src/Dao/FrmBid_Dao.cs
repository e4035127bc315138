/*
 * Writes per-keyword bid results into an account-specific history table and reads back the data
 * the bidding logic needs: pause flags and a joined view of strategy settings. Each method opens
 * its own SQLite connection through CommonDaoUtil, logs and swallows any exception, and closes
 * that connection in finally. SaveBidResult stamps every keyword with a LastBidHistoryId before
 * inserting it. GetStrategyTable later joins the strategy table to the history table on that same
 * id, so one keyword's strategy row can show the outcome of its latest saved bid.
 */
using NorraTor.Common;
using NorraTor.Login;
using NorraTor.Function;
using NorraTor.RENTETIX;
using NorraTor.Entity;
using NorraTor.DataController;
using NorraTor.DDL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using CymeLix.Entity;
using CymeLix.Utils.Common;

namespace CymeLix.Dao
{
    class FrmBid_Dao
    {
        /// <summary>
        /// 保存出价结果
        /// </summary>
        /// <param name="keywordInfoList"></param>
        /// <param name="accName"></param>
        public void SaveBidResult(IList<ValsaTiaKeywordInfo> keywordInfoList, string accName)
        {
            SQLite.SQLite sqlData = null;
            // The two lists run in parallel: the statement at index i is executed with the
            // parameter array at index i.
            List<string> sqlList = new List<string>();
            List<System.Data.SQLite.SQLiteParameter[]> paraList = new List<System.Data.SQLite.SQLiteParameter[]>();
            try
            {
                DateTime now = DateTime.Now;
                // Computed once per call, so every keyword saved in the same call shares this
                // suffix, and ids within one call differ only by their PID and KID parts.
                string bidDate = now.ToString("yyyyMMddHHssmm") + now.Millisecond;
                sqlData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                int accid = RENTETIXCache.GetAccID(accName);
                // Each account has its own history table, whose name is resolved from the account
                // id.
                string LocalBidResultHistory = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "LocalBidResultHistory");
                // A null list writes nothing, but the finally block still closes the connection
                // that was opened above.
                if (keywordInfoList != null)
                {
                    int count = keywordInfoList.Count;
                    string ckey = GlobalSetting.CKEY;
                    for (int i = 0; i < count; i++)
                    {
                        ValsaTiaKeywordInfo keywordInfo = keywordInfoList[i];
                        string PID = keywordInfo.PID;
                        string UID = keywordInfo.UID;
                        // Falls back to the keyword's ID when KID is null or empty.
                        string KID = string.IsNullOrEmpty(keywordInfo.KID) ? keywordInfo.ID : keywordInfo.KID;
                        int sid = keywordInfo.ScheamId;
                        // Rounded to two decimals with Math.Round's default banker's rounding, so
                        // 1.2345 becomes 1.23 and 1.125 becomes 1.12.
                        double minBid = Math.Round(keywordInfo.BidStrategy.MinBid, 2);
                        double maxBid = Math.Round(keywordInfo.BidStrategy.MaxBid, 2);
                        double bidStepSize = Math.Round(keywordInfo.BidStepSize, 2);
                        int strategyType = keywordInfo.BidStrategy.Code;
                        string strategyInfo = keywordInfo.BidStrategy.GetXml;
                        // This writes back into the caller's object. For PID "p1" and KID "k9" the
                        // id is "p1_k9_" followed by bidDate. The strategy save later stores this
                        // id, and GetStrategyTable joins on it.
                        keywordInfo.LastBidHistoryId = PID + "_" + KID + "_" + bidDate;
                        string bidHistoryId = keywordInfo.LastBidHistoryId;
                        //出价结果记录
                        string strSql = string.Format(@"INSERT INTO {0} (id,ckey,bidHistoryId,scheamId,cid,accid,src1,src2,src3,excuteTime,minBid,maxBid
	                                                                    ,bidStepLength,strategyType,strategyInfo,originalBid,afterwardBid,resultHtmlFilePath
	                                                                    ,originalRank,afterwardRank,bidSuccessYn,region,msg,ratio) 
	                                                                    VALUES
	                                                                    (null,@ckey,@bidHistoryId,@scheamId,@cid,@accid,@src1,@src2,@src3,datetime(CURRENT_TIMESTAMP,'localtime')
                                                                        ,@minBid,@maxBid,@bidStepLength,@strategyType,@strategyInfo,@orginalBid,@afterwardBid,@resultHtmlFilePath
	                                                                    ,@originalRank,@afterwardRank,@successYn,@region,@msg,@ratio)", LocalBidResultHistory);

                        bool isAddBidAccount = !SchemeUtil.GetInstance().IsPcDevice(sid);

                        // The parameter names must match the @ placeholders above exactly,
                        // including the spelling "orginalBid".
                        System.Data.SQLite.SQLiteParameter[] para = new System.Data.SQLite.SQLiteParameter[22];
                        para[0] = new System.Data.SQLite.SQLiteParameter("ckey", ckey);
                        para[1] = new System.Data.SQLite.SQLiteParameter("bidHistoryId", bidHistoryId);
                        para[2] = new System.Data.SQLite.SQLiteParameter("scheamId", sid);
                        para[3] = new System.Data.SQLite.SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.CustomerCID);
                        para[4] = new System.Data.SQLite.SQLiteParameter("accid", accid);
                        para[5] = new System.Data.SQLite.SQLiteParameter("src1", PID);
                        para[6] = new System.Data.SQLite.SQLiteParameter("src2", UID);
                        para[7] = new System.Data.SQLite.SQLiteParameter("src3", KID);
                        para[8] = new System.Data.SQLite.SQLiteParameter("minBid", minBid);
                        para[9] = new System.Data.SQLite.SQLiteParameter("maxBid", maxBid);
                        para[10] = new System.Data.SQLite.SQLiteParameter("bidStepLength", bidStepSize);
                        para[11] = new System.Data.SQLite.SQLiteParameter("strategyType", strategyType);
                        para[12] = new System.Data.SQLite.SQLiteParameter("strategyInfo", strategyInfo);
                        para[13] = new System.Data.SQLite.SQLiteParameter("orginalBid", keywordInfo.LastBid);
                        para[14] = new System.Data.SQLite.SQLiteParameter("afterwardBid", keywordInfo.CurrentBid);
                        para[15] = new System.Data.SQLite.SQLiteParameter("resultHtmlFilePath", keywordInfo.LocalHtmlPath);
                        para[16] = new System.Data.SQLite.SQLiteParameter("originalRank", keywordInfo.LastRankInfo);
                        para[17] = new System.Data.SQLite.SQLiteParameter("afterwardRank", keywordInfo.CurrentRankInfo);
                        // The boolean is stored as the integer 1 or 0.
                        para[18] = new System.Data.SQLite.SQLiteParameter("successYn", keywordInfo.BidSuccessYn ? 1 : 0);
                        para[19] = new System.Data.SQLite.SQLiteParameter("region", keywordInfo.AgentName);
                        para[20] = new System.Data.SQLite.SQLiteParameter("msg", keywordInfo.Msg);
                        para[21] = new System.Data.SQLite.SQLiteParameter("ratio", keywordInfo.PriceRatio);
                       
                        sqlList.Add(strSql);
                        paraList.Add(para);
                    }
                    // Every row goes in through a single Transaction call made after the loop, so
                    // an exception while reading any keyword (for example a null BidStrategy)
                    // stops the method before anything is written.
                    sqlData.Transaction(sqlList.ToArray(), paraList.ToArray());
                }
            }
            catch (Exception exec)
            {
                // Errors are only logged. The caller gets no signal that the save failed.
                CLLog.Error(exec.Message, exec);
            }
            finally
            {
                if (sqlData != null) sqlData.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }


        /// <summary>
        /// Returns 1 if the plan row (AD1) or the plan/unit row (AD2) has pause equal to 1, and 0
        /// otherwise. It also returns 0 when no row matches or an exception is caught before a
        /// pause is found.
        /// </summary>
        public int GetPause(int accid, string src1, string src2)
        {
            SQLite.SQLite sqlData = null;
            int pause = 0;
            try
            {
                string sql1 = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD1");
                string sql2 = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD2");
                string sql3 = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD3");
                sqlData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);
                // src1 and src2 are embedded as quoted literals through ToSqlLiteral, not as bound
                // parameters.
                string sql = string.Format("select pause from {0} where src1={1}", sql1, ToSqlLiteral(src1));
                string strSql = string.Format("select pause from {0} where src1={1} and src2={2}", sql2, ToSqlLiteral(src1), ToSqlLiteral(src2));
                // Only the first returned row is read.
                DataTable ds = sqlData.GetDataTable(sql);
                if (ds != null && ds.Rows.Count > 0)
                {
                    DataRow dr = ds.Rows[0];
                    int pau = Convert.ToInt32(dr["pause"]);
                    if (pau == 1) pause = 1;
                }
                // The unit-level query runs only if the plan-level check did not already find a
                // pause.
                if (pause == 0)
                {
                    DataTable ds1 = sqlData.GetDataTable(strSql);
                    if (ds1 != null && ds1.Rows.Count > 0)
                    {
                        DataRow dr = ds1.Rows[0];
                        int pau = Convert.ToInt32(dr["pause"]);
                        if (pau == 1) pause = 1;
                    }
                }
            }
            catch (Exception exec)
            {
                CLLog.Error(exec.Message, exec);
            }
            finally
            {
                if (sqlData != null) sqlData.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            return pause;
        }

        /// <summary>
        /// Wraps the value in single quotes and doubles any quote inside it, so ab'c becomes
        /// 'ab''c' and null becomes ''.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Returns the strategy rows for one scheme, joined to each keyword's, unit's and plan's
        /// details and to the outcome of its last saved bid. Returns null if the query fails.
        /// </summary>
        public DataTable GetStrategyTable(string accName, int scheme)
        {
            DataTable result = null;
            SQLite.SQLite sqlData = null;
            try
            {
                sqlData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);
                string BidStrategyDB = "strategyDB";
                // The strategy table lives in the bidding-rank database, so that database is
                // attached under the alias strategyDB to let a single query join it with the ad
                // tables in the main database.
                string attchDB = "attach database \"" + Const.DB_AGBIDDINGRANKDATA + "\" as \"" + BidStrategyDB + "\";";
                int accid = RENTETIXCache.GetAccID(accName);
                string AD1 = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD1");
                string AD2 = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD2");
                string AD3 = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD3");
                // The history table name is used without the alias. SQLite resolves unqualified
                // names by searching the main and attached databases.
                string LocalBidResultHistory = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.LocalBidResultHistoryDB);
                string localBidStrategyTable = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.StrategySettingDB);
                // The strategy table drives the left joins, so every strategy row for the scheme
                // is returned even if its keyword, unit, plan or history row is missing, with
                // those columns then null. The three pause columns are aliased kpause, upause and
                // ppause to keep them apart.
                string sql = @"SELECT * FROM
                    (SELECT {0}.src1,{2}.des1,{2}.priceRatio,{0}.src2,{1}.des2,{0}.src3,{0}.des3,{3}.minBid,{3}.maxBid,{3}.bidStepLength,{3}.scheamId ,{3}.strategyType
                            ,{3}.strategyInfo,{0}.matchType,{0}.pause as kpause,{1}.pause as upause,{2}.pause as ppause,{0}.status,{0}.price,{1}.maxPrice,{4}.bidHistoryId,{4}.bidSuccessYn
						FROM	{3} left join {0} on {3}.SRC1={0}.SRC1 and {3}.SRC2={0}.SRC2 and {3}.SRC3={0}.SRC3 
								left join {1} on {3}.SRC1={1}.SRC1 and {3}.SRC2={1}.SRC2
								left join {2} on {3}.SRC1={2}.SRC1
                                left join {4} on {3}.bidHistoryId={4}.bidHistoryId)temp  WHERE temp.scheamId = {5};";
                // Placeholder mapping: {0}=AD3 keywords, {1}=AD2 units, {2}=AD1 plans, {3}=the
                // alias-qualified strategy table, {4}=history, {5}=the scheme number inserted
                // directly.
                string strSql = attchDB + string.Format(sql, AD3, AD2, AD1, BidStrategyDB + "." + localBidStrategyTable, LocalBidResultHistory, scheme);
                result = sqlData.GetDataTable(strSql);
                // Detaches the alias once the rows are read, before the connection is closed.
                sqlData.ExecuteNonQuery("detach database \"" + BidStrategyDB + "\"");
            }
            catch (Exception exec)
            {
                CLLog.Error(exec.Message, exec);
            }
            finally
            {
                if (sqlData != null) sqlData.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            return result;
        }


    }
}
