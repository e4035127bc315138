/*
 * Stores each keyword's bid strategy in an account-specific strategy table, and looks up keyword
 * rows by their display text. For every keyword with a non-zero scheme id, SetBidStrategyToDB
 * checks whether a row already exists. It then queues an INSERT or UPDATE when a strategy is set,
 * or a DELETE when it is null, and runs the queued statements in transactions of up to 20000.
 * GetDesRow joins the keyword, unit and plan tables, then filters the result in memory by plan and
 * unit name. Both methods open their own connection, log and swallow exceptions, and close the
 * connection in finally.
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
using System.Collections;
using CymeLix.Utils.Common;

namespace CymeLix.Dao
{
    class FrmSetBidStrategy_Dao
    {
        /// <summary>
        /// 保存出价策略到DB
        /// </summary>
        /// <param name="keywordInfoList"></param>
        /// <param name="accName"></param>
        public void SetBidStrategyToDB(IList<ValsaTiaKeywordInfo> keywordInfoList, string accName)
        {
            // The statement and parameter lists are kept in step so the same index pairs a
            // statement with its parameters.
            SQLite.SQLite sqlData = null;
            List<string> sqlList = new List<string>();
            List<System.Data.SQLite.SQLiteParameter[]> paraList = new List<System.Data.SQLite.SQLiteParameter[]>();

            try
            {
                sqlData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);

                int accid = RENTETIXCache.GetAccID(accName);

                // The strategy table name is per account, resolved from the account id.
                string LocalBidStrategyTable = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.StrategySettingDB);
                
                if (keywordInfoList != null)
                {
                    int count = keywordInfoList.Count;
                    ValsaTiaKeywordInfo keywordInfo = null;

                    for (int i = 0; i < count; i++)
                    {
                        System.Data.SQLite.SQLiteParameter[] para = null;
                        keywordInfo = keywordInfoList[i];
                        // Read on every pass, so all queued rows carry the currently logged-in
                        // customer's id.
                        int cid = UserInfoHelper.GetInstance().Account.CustomerCID;
                        string planId = keywordInfo.PID;
                        string unitId = keywordInfo.UID;
                        // Uses ID when KID is null or empty, the same fallback SaveBidResult
                        // applies, so the keys in both tables match.
                        string keywordId = string.IsNullOrEmpty(keywordInfo.KID) ? keywordInfo.ID : keywordInfo.KID;
                        int scheamid = keywordInfo.ScheamId;
                        // This existence check reads only committed rows. If the same
                        // plan/unit/keyword/scheme appears twice within one unflushed batch, both
                        // entries see no row and both queue an INSERT.
                        string sqlcheck = string.Format(@"select src3 from {0} where src1={1} and src2={2} and src3={3} and scheamId={4}",
                                        LocalBidStrategyTable, ToSqlLiteral(planId), ToSqlLiteral(unitId), ToSqlLiteral(keywordId), scheamid);
                        DataTable ds = sqlData.GetDataTable(sqlcheck);
                        // This is the id SaveBidResult wrote onto the keyword. If it runs first,
                        // the strategy row points at that bid's history row.
                        string historyId = keywordInfo.LastBidHistoryId;
                        // These defaults are what a DELETE binds, since the strategy fields are
                        // set only when a strategy exists.
                        string minbid = "0", maxbid = "0", bidStep = "0";
                        int strategyType = 0;
                        string strategyInfo = "";
                        // Stays null when the scheme id is 0, so such keywords queue nothing.
                        string strSql = null;
                        //保存出价策略
                        if (scheamid != 0)
                        {
                            // A keyword with a strategy is upserted. A keyword whose strategy is
                            // null has its existing row deleted.
                            if (keywordInfo.BidStrategy != null)
                            {
                                BaseStrategy strategy = keywordInfo.BidStrategy;
                                minbid = Math.Round(strategy.MinBid, 2).ToString();
                                maxbid = Math.Round(strategy.MaxBid, 2).ToString();
                                bidStep = Math.Round(strategy.BidStepSize, 2).ToString();
                                strategyType = strategy.Code;
                                strategyInfo = strategy.GetXml;
                                // INSERT when the check found no row, otherwise UPDATE the row
                                // identified by the four key columns.
                                if (ds == null || ds.Rows.Count == 0)
                                {
                                    strSql = string.Format(@"INSERT INTO {0} (id,cid,accid,src1,src2,src3,scheamId,minBid,maxBid,bidStepLength,strategYType,bidHistoryId,strategyInfo,updateTime)
                                                            VALUES
                                                            (null,@cid,@accid,@src1,@src2,@src3,@scheamId,@minBid,@maxBid,@bidStepLength,@strategyType,@bidHistoryId,@strategyInfo
                                                            ,datetime(CURRENT_TIMESTAMP,'localtime'))", LocalBidStrategyTable);
                                }
                                else
                                {
                                    strSql = string.Format(@"update {0} set strategyType=@strategyType,minBid=@minBid,maxBid=@maxBid,bidStepLength=@bidStepLength
                                    ,bidHistoryId=@bidHistoryId,strategyInfo=@strategyInfo,updateTime=datetime(CURRENT_TIMESTAMP,'localtime') where src1=@src1 and src2=@src2 and src3=@src3 and scheamId=@scheamId",
                                    LocalBidStrategyTable);
                                }
                            }
                            else
                            {
                                strSql = string.Format(@"delete from {0} where src1=@src1 and src2=@src2 and src3=@src3 and scheamId=@scheamId", LocalBidStrategyTable);
                            }
                        }

                        // Skipped when nothing was queued, so the lists only ever contain
                        // statements that have parameters.
                        if (!string.IsNullOrEmpty(strSql))
                        {
                            // The same twelve parameters are bound to every statement type. The
                            // DELETE uses only src1, src2, src3 and scheamId.
                            para = new System.Data.SQLite.SQLiteParameter[12];
                            para[0] = new System.Data.SQLite.SQLiteParameter("cid", cid);
                            para[1] = new System.Data.SQLite.SQLiteParameter("accid", accid);
                            para[2] = new System.Data.SQLite.SQLiteParameter("src1", planId);
                            para[3] = new System.Data.SQLite.SQLiteParameter("src2", unitId);
                            para[4] = new System.Data.SQLite.SQLiteParameter("src3", keywordId);
                            para[5] = new System.Data.SQLite.SQLiteParameter("scheamId", scheamid);
                            para[6] = new System.Data.SQLite.SQLiteParameter("minBid", minbid);
                            para[7] = new System.Data.SQLite.SQLiteParameter("maxBid", maxbid);
                            para[8] = new System.Data.SQLite.SQLiteParameter("bidStepLength", bidStep);
                            para[9] = new System.Data.SQLite.SQLiteParameter("strategyType", strategyType);
                            para[10] = new System.Data.SQLite.SQLiteParameter("bidHistoryId", historyId);
                            para[11] = new System.Data.SQLite.SQLiteParameter("strategyInfo", strategyInfo);
                            sqlList.Add(strSql);
                            paraList.Add(para);
                        }
                        // Flushes every 20000 statements, each batch in its own transaction. A
                        // later failure therefore leaves the batches already flushed committed.
                        if (sqlList.Count == 20000)
                        {
                            sqlData.Transaction(sqlList.ToArray(), paraList.ToArray());
                            sqlList.Clear();
                            paraList.Clear();
                        }
                    }
                    // Writes the final partial batch, or the whole list if it stayed under 20000.
                    if (sqlList.Count > 0)
                    {
                        sqlData.Transaction(sqlList.ToArray(), paraList.ToArray());
                        sqlList.Clear();
                        paraList.Clear();
                    }
                }
            }
            catch (Exception exec)
            {
                CLLog.Error(exec.Message, exec);
            }
            finally
            {
                if (sqlData != null) sqlData.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }


        /// <summary>
        /// Returns the keyword rows whose des3 equals the given keyword. If a plan is given, only
        /// rows whose des1 and des2 match the plan and unit case-insensitively are kept. Returns an
        /// empty list when nothing matches, or the rows collected so far when an exception is
        /// caught.
        /// </summary>
        public List<DataRow> GetDesRow(string accName, string plan, string unit, string keyword)
        {
            SQLite.SQLite sqlData = null;
            List<DataRow> list = new List<DataRow>();
            try
            {
                string PlanTableName, UnitTableName, KeywordTableName;
                int accId = RENTETIXCache.GetAccID(accName);
                // Table names are built here by appending the account id directly, not through
                // getEnterpriseTableNameByAccid.
                PlanTableName = "AD1_" + accId;
                UnitTableName = "AD2_" + accId;
                KeywordTableName = "AD3_" + accId;

                sqlData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);

                string sql = @"select temp.accid as accid,temp.src1 as src1,temp.des1 as des1,temp.src2 as src2,temp.des2 as des2,temp.src3 as src3,temp.des3 as des3 
                                                ,temp.matchType as matchType,temp.pause as pause,temp.status as status,temp.price as price,temp.maxPrice as maxPrice,temp.quality as quality,temp.mobilequality as mobilequality,temp.priceRatio as priceRatio
                                        from ({2} left join {1} on {2}.src1={1}.src1 and {2}.src2={1}.src2 left join {0} on {1}.src1 = {0}.src1) temp where temp.des3='{3}'";
                // Quotes in the keyword are doubled before it is placed inside the literal. A null
                // keyword throws here, and the method then returns an empty list.
                string strSql = string.Format(sql, PlanTableName, UnitTableName, KeywordTableName, keyword.Replace("'", "''"));

                DataTable result = sqlData.GetDataTable(strSql);
                if (result != null)
                {
                    string temPlan, temUnit, temKeyword;
                    foreach (DataRow item in result.Rows)
                    {
                        temPlan = item["des1"].ToString();
                        temUnit = item["des2"].ToString();
                        temKeyword = item["des3"].ToString();
                        // With plan "Spring" and unit "A", a row with des1 "spring" and des2 "a"
                        // is kept. An empty or null plan keeps every row. The unit is read only
                        // when a plan is given.
                        if (string.IsNullOrEmpty(plan) ||
                            (plan.ToLower() == temPlan.ToLower() && unit.ToLower() == temUnit.ToLower()))
                            list.Add(item);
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
            return list;
        }

        /// <summary>
        /// Same quoting as in FrmBid_Dao: wraps the value in single quotes and doubles inner
        /// quotes, and null becomes ''.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }
    }
}
