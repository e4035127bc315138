/*
 * Reads and deletes per-account bidding history and tracking-URL history. Each table name comes
 * from CommonDaoUtil.getEnterpriseTableNameByAccid, which takes an account ID and a base name.
 * History tables live in the bidding-rank database, while the AD1, AD2 and AD3 tables live in
 * AGDATA. The two reads that need both attach the bidding-rank file to an AGDATA connection under
 * an alias, join the tables and then detach the file. Every method opens its own connection,
 * closes it in finally and logs exceptions without rethrowing; reads return null when they fail or
 * skip the query.
 */
using NorraTor.RENTETIX;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Function;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CymeLix.Dao
{
    internal class FrmHistory_Dao
    {
        /// <summary>
        /// 获取本地执行记录
        /// </summary>
        /// <param name="accName"></param>
        /// <returns></returns>
        public DataTable GetLocalExeHist(string accName)
        {
            DataTable data = null;
            SQLite.SQLite m_sqlite_AG = null;

            try
            {
                // The account name is resolved to its ID through RENTETIXCache, and every table
                // name below is derived from that ID.
                int accid = RENTETIXCache.GetAccID(accName);
                string bidresultName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid,GlobalSetting.LocalBidResultHistoryDB); ;
                string unitName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD1");
                string keyName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD2");
                string bidStrategyName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD3");
                // Ensures an index on bidHistoryId in the history table; this runs even if the
                // query is skipped later because an AD table is missing.
                CommonDaoUtil.GetInstance().CreateObmeZoIndex(bidresultName, new List<string> { "bidHistoryId" });
                // Format slots: {0} is the aliased history table, {1} is AD1, {2} is AD2 and {3}
                // is AD3. Each join level matches one more src key. A history row gets des1 from
                // the AD1 row with the same src1, des2 from the AD2 row matching src1 and src2,
                // and des3 from the AD3 row matching all three. Left joins keep every history row,
                // and any unmatched level gives null des values.
                string sql = @"select 		{0}.scheamId,{0}.src1,{1}.des1,{0}.src2,{2}.des2,{0}.src3,{3}.des3
			                                        ,{0}.strategyType,{0}.strategyInfo,{0}.excuteTime,{0}.resultHtmlFilePath
			                                        ,{0}.originalBid,{0}.afterwardBid,{0}.originalRank,{0}.afterwardRank,{0}.region,{0}.maxBid,{0}.bidStepLength,{0}.msg,{0}.bidSuccessYn,{0}.ratio												
										from {0}    left join {3} on {0}.src1={3}.src1 and {0}.src2={3}.src2 and {0}.src3={3}.src3
												    left join {2} on {0}.src1={2}.src1 and {0}.src2={2}.src2
												    left join {1} on {0}.src1={1}.src1;";
                string dbName = "strategyDB";
                // Only the history table is qualified with the alias because it is the one in the
                // attached file; the AD tables resolve in the main AGDATA database.
                string strSql = string.Format(sql, dbName + "." + bidresultName, unitName, keyName, bidStrategyName);
                m_sqlite_AG = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);
                // The attach statement is prepended to the select so that one GetDataTable call
                // runs both, with strategyDB attached before the select executes.
                string strMergeSql = "attach database \"" + Const.DB_AGBIDDINGRANKDATA + "\" as \"" + dbName + "\";";
                strSql = strMergeSql + strSql;
                // Only the three AD tables are checked, and the history table's existence is not
                // checked here. If any AD table is missing, nothing is attached and null is
                // returned.
                if (m_sqlite_AG.IsTableExisted(unitName) && m_sqlite_AG.IsTableExisted(keyName) && m_sqlite_AG.IsTableExisted(bidStrategyName))
                {
                    data = m_sqlite_AG.GetDataTable(strSql);
                    // Detach runs only after the query returns. If GetDataTable throws, the catch
                    // logs the error and finally closes the connection without a detach.
                    m_sqlite_AG.ExecuteNonQuery("detach database \"" + dbName + "\"");

                }
               
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AG != null) m_sqlite_AG.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }

            return data;
        }

        /// <summary>
        /// Returns the tracking-URL history rows for an account ID, or null when an AD table is
        /// missing or the query fails.
        /// </summary>
        public DataTable GetTrackingURLHist(int accid)
        {
                
                SQLite.SQLite m_sqlite_AG=null;
                DataTable data = null;
           try
                {
                    // Unlike GetLocalExeHist, this opens AGDATA directly with OpenDB rather than
                    // through CommonDaoUtil, and finally closes it with the same name and
                    // password.
                    m_sqlite_AG = new SQLite.SQLite();
                    m_sqlite_AG.OpenDB(Const.DB_AGDATA, Const.DB_PASSWORD);

                    string historyName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "TRACKINGURL_HISTORY");
                    string regionName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD1");
                    string unitName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD2");
                    string keyName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "AD3");
                    string dbName = "trackingDB";
                    // Here the aliased history table ({3}) drives the query, and the slot order
                    // differs from GetLocalExeHist: {0} is AD1, {1} is AD2 and {2} is AD3. AD3's
                    // trackingUrl is returned as preTrackingURL and the history row's trackingURL
                    // as postTrackingURL, so each row pairs the two values beside its result and
                    // executeTime.
                    string sql = @"SELECT {0}.des1,{1}.des2,{2}.des3,{2}.matchType,{2}.price,{2}.url,{2}.trackingUrl as preTrackingURL,{3}.trackingURL as postTrackingURL,{2}.status,{3}.result,{3}.executeTime FROM
                                  {3} LEFT JOIN {2} ON {3}.src1 = {2}.src1 AND {3}.src2 = {2}.src2 AND {3}.src3 = {2}.src3 LEFT JOIN {1} ON {2}.src1 = {1}.src1 AND {2}.src2 = {1}.src2
                                  LEFT JOIN {0} ON {1}.src1 = {0}.src1";
                    string strSql = string.Format(sql, regionName, unitName, keyName, dbName + "." + historyName);
                    
                    // As in GetLocalExeHist, only AD1, AD2 and AD3 are checked; if any is missing,
                    // nothing is attached and null is returned.
                    if (m_sqlite_AG.IsTableExisted(regionName) && m_sqlite_AG.IsTableExisted(unitName) && m_sqlite_AG.IsTableExisted(keyName))
                    {
                        string strMergeSql = "attach database \"" + Const.DB_AGBIDDINGRANKDATA + "\" as \"" + dbName + "\";";
                        string preSql = strMergeSql + ";" + strSql;
                        data = m_sqlite_AG.GetDataTable(preSql);

                        m_sqlite_AG.ExecuteNonQuery("detach database \"" + dbName + "\"");
                    }
                }
                catch (Exception ex)
                {
                    CLLog.Error(ex.Message, ex);
                }
                finally
                {
                    if (m_sqlite_AG != null) m_sqlite_AG.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
                }

            return data;
        }

        /// <summary>
        /// 获取关键词的本地执行记录
        /// </summary>
        /// <param name="accName"></param>
        /// <param name="planID"></param>
        /// <param name="unitID"></param>
        /// <param name="keywordID"></param>
        /// <returns></returns>
        public DataTable GetLocalExcutionHistoryByKeyword(string accName, string planID, string unitID, string keywordID)
        {
            DataTable data = null;
            SQLite.SQLite m_sqlite_AG = null;

            try
            {
                int accid = RENTETIXCache.GetAccID(accName);
                string bidHistoryName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.LocalBidResultHistoryDB); ;
                // Ensures an index on src1, src2 and src3, the three columns the query below
                // filters on.
                CommonDaoUtil.GetInstance().CreateObmeZoIndex(bidHistoryName, new List<string> { "src1", "src2", "src3" });
                long planId, unitId, keywordId;
                // All three IDs must parse as long. Otherwise no connection is opened, no query
                // runs and null is returned; for example, "12", "34", "abc" returns null. The
                // parsed numbers, not the input strings, are written into the SQL.
                if (long.TryParse(planID, out planId) && long.TryParse(unitID, out unitId) && long.TryParse(keywordID, out keywordId))
                {
                    // Returns the history entries for one plan, unit and keyword, highest ID
                    // first.
                    string sql = string.Format("select {0}.ID,{0}.excuteTime,{0}.resultHtmlFilePath from {0} where {0}.src1 = {1} and {0}.src2 = {2} and {0}.src3 = {3} order by {0}.ID desc", bidHistoryName, planId, unitId, keywordId);
                    // No attach is needed because the history table lives in the bidding-rank
                    // database itself.
                    m_sqlite_AG = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                    data = m_sqlite_AG.GetDataTable(sql);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AG != null) m_sqlite_AG.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }

            return data;
        }

        /// <summary>
        /// 删除账户的本地执行记录
        /// </summary>
        /// <param name="accid"></param>
        public void DelHisRecordsByAcc(int accid)
        {
            SQLite.SQLite m_sqlite_AG = null;
            try
            {      
                string hisTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.LocalBidResultHistoryDB);
                // The execution-time table is not per account: its one ckey per day is shared by
                // every account's history, so its rows are left for DelHistoryFile to purge.
                string strategyTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.StrategySettingDB);
                
                // Empties the account's history table, then clears bidHistoryId in its strategy
                // setting table so that no setting row still points at a removed history row. The
                // two statements run separately, so an exception in the second leaves the deletion
                // in place.
                string cmd1 = string.Format("delete from {0}", hisTableName);
                string cmd3 = string.Format("update {0} set bidHistoryId = null", strategyTableName);

                m_sqlite_AG = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                m_sqlite_AG.ExecuteNonQuery(cmd1);
                m_sqlite_AG.ExecuteNonQuery(cmd3);
               
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AG != null) m_sqlite_AG.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }

        public void DeleteHistoryInfo(List<string> ckeys)
        {
            // A null or empty ckeys list returns before any database work.
            if (null == ckeys || 0 == ckeys.Count)
                return;

            SQLite.SQLite m_sqlite_AG = null;
            try
            {
                // The work repeats once per account in GlobalSetting.AccountList; a null list does
                // nothing.
                List<ZallaBexInfo> accInfoList = GlobalSetting.AccountList;
                if (null != accInfoList)
                {
                    int count = accInfoList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        int accid = accInfoList[i].Accid;

                        m_sqlite_AG = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                        List<string> cmdsList = new List<string>();
                        List<SQLiteParameter[]> paramsList = new List<SQLiteParameter[]>();
                        // Each ckey adds two deletes: one from this account's history table and
                        // one from the ExecuteTimeInfoDB table. That table's name does not depend
                        // on the account, so it is targeted again for every account. For example,
                        // 2 accounts and 3 ckeys give 2 Transaction calls of 6 statements each.
                        foreach (string item in ckeys)
                        {
                            // With a single parameter, in(@ckey) matches exactly one ckey value
                            // per statement.
                            cmdsList.Add(string.Format("delete from {0} where ckey in(@ckey)", CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.LocalBidResultHistoryDB)));
                            paramsList.Add(new SQLiteParameter[] { new SQLiteParameter("ckey", item) });
                            cmdsList.Add(string.Format("delete from {0} where ckey in(@ckey)", GlobalSetting.ExecuteTimeInfoDB));
                            paramsList.Add(new SQLiteParameter[] { new SQLiteParameter("ckey", item) });
                        }
                        // The statement list and parameter list are parallel, with index i of each
                        // belonging together.
                        m_sqlite_AG.Transaction(cmdsList.ToArray(), paramsList.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AG != null) m_sqlite_AG.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }

        public void DelTrackingRecords(int accid)
        {
            SQLite.SQLite m_sqlite_AG = null;
            try
            {
                // Opens the bidding-rank database, which holds the account's TRACKINGURL_HISTORY
                // table, and deletes all its rows; the AD tables in AGDATA are left untouched.
                m_sqlite_AG = new SQLite.SQLite();
                m_sqlite_AG.OpenDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);

                string historyName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, "TRACKINGURL_HISTORY"); ;
               

                string cmd = string.Format("DELETE FROM {0}", historyName);
                m_sqlite_AG.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AG != null) m_sqlite_AG.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }
    }
}
