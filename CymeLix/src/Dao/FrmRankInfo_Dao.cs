/*
 * Writes, reads and clears per-account latest-rank rows in the rank-data SQLite database. Each
 * method turns an account ID into a per-account table name using GlobalSetting.LatestRankDB. Where
 * a name is given, the ID is first looked up from the account name. Each method then opens the
 * database through CommonDaoUtil and closes it in finally, even after an error. Failures are
 * logged, not thrown, so the only failure signal a caller sees is a null DataTable from the query.
 * Rows are keyed by plan, unit and keyword ids (src1, src2, src3) plus device.
 */
using NorraTor.RENTETIX;
using System;
using NorraTor.Common;
using NorraTor.Function;
using System.Data;
using CymeLix.Entity;
using System.Data.SQLite;
using System.Collections.Generic;
using SQLite;

/// <summary>
/// 排名查看Dao
/// </summary>
namespace CymeLix.Dao
{
    class FrmRankInfo_Dao
    {
        /// <summary>
        /// 插入最新排名
        /// </summary>
        public void InsertLatestRankInfo(string accName, List<LatestRankInfo> latestRankInfoList)
        {
            // A null or empty list returns at once, before any lookup or database open.
            if (latestRankInfoList == null || latestRankInfoList.Count == 0)
                return;

            SQLite.SQLite sqliteObj = null;
            string sql = null;
            SQLiteParameter[] parameters = null;

            List<string> lstSql = new List<string>();
            List<SQLiteParameter[]> lstParameters = new List<SQLiteParameter[]>();

            try
            {
                int accID = RENTETIXCache.GetAccID(accName);
                string dbTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accID, GlobalSetting.LatestRankDB);
                // The database is opened only after the table name is resolved, so a failed lookup
                // leaves sqliteObj null and finally skips CloseDB.
                sqliteObj = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);

                string executeTime, src1, src2, src3,  rank;

                foreach (LatestRankInfo info in latestRankInfoList)
                {
                    // The timestamp is taken per row in the sortable "s" pattern
                    // (year-month-dayThour:minute:second), so rows in one batch can differ by a
                    // second.
                    executeTime = DateTime.Now.ToString("s");
                    src1 = info.PlanId;
                    src2 = info.UnitId;
                    src3 = info.KeywordId;
                    rank = info.Rank;

                    // Each statement needs its own parameter array; reusing one array would make
                    // every queued statement carry the last item's values.
                    parameters = new SQLiteParameter[6];
                    parameters[0] = new SQLiteParameter("executeTime", executeTime);
                    parameters[1] = new SQLiteParameter("src1", src1);
                    parameters[2] = new SQLiteParameter("src2", src2);
                    parameters[3] = new SQLiteParameter("src3", src3);
                    parameters[4] = new SQLiteParameter("rank", rank);
                    parameters[5] = new SQLiteParameter("device", info.Device);

                    // With no column list, the first column receives null and the six values fill
                    // the remaining columns in declaration order, so the table must have exactly
                    // seven columns in that order.
                    sql = string.Format("insert into " + dbTableName + " values (null,@executeTime,@src1,@src2,@src3,@rank,@device)");
                    lstSql.Add(sql);
                    lstParameters.Add(parameters);
                }
                //执行插入
                sqliteObj.Transaction(lstSql.ToArray(), lstParameters.ToArray());
            }
            catch (Exception ex)
            {
                // Any error, including a failed account or table lookup, is only logged; nothing
                // is retried and the caller is not told.
                CLLog.Error("执行InsertLatestRankInfo时发生错误，错误原因为：" + ex);
            }
            finally {
                if (sqliteObj != null)
                    sqliteObj.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }



        /// <summary>
        /// 更新最新排名
        /// </summary>
        public void UpdateLatestRankInfo(string accName, List<LatestRankInfo> latestRankInfoList)
        {
            // As with insert, an empty or null list opens no database.
            if (latestRankInfoList == null || latestRankInfoList.Count == 0)
                return;

            SQLite.SQLite sqliteObj = null;
            string sql = null;
            SQLiteParameter[] parameters = null;

            List<string> lstSql = new List<string>();
            List<SQLiteParameter[]> lstParameters = new List<SQLiteParameter[]>();

            try
            {
                int accID = RENTETIXCache.GetAccID(accName);
                string dbTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accID, GlobalSetting.LatestRankDB);
                sqliteObj = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);

                string executeTime, src1, src2, src3, rank;

                foreach (LatestRankInfo info in latestRankInfoList)
                {
                    executeTime = DateTime.Now.ToString("s");
                    src1 = info.PlanId;
                    src2 = info.UnitId;
                    src3 = info.KeywordId;
                    rank = info.Rank;

                    // The executeTime and device parameters are filled here too; the update
                    // statement below binds all six parameters.
                    parameters = new SQLiteParameter[6];
                    parameters[0] = new SQLiteParameter("executeTime", executeTime);
                    parameters[1] = new SQLiteParameter("src1", src1);
                    parameters[2] = new SQLiteParameter("src2", src2);
                    parameters[3] = new SQLiteParameter("src3", src3);
                    parameters[4] = new SQLiteParameter("rank", rank);
                    parameters[5] = new SQLiteParameter("device", info.Device);
                    

                    // A row changes only when plan, unit, keyword and device all match, and only
                    // executeTime and rank are rewritten; a key that was never inserted matches
                    // nothing and adds no row.
                    sql = string.Format("update " + dbTableName + " set executeTime = @executeTime,rank = @rank where src1=@src1 and src2=@src2 and src3=@src3 and device=@device");
                    lstSql.Add(sql);
                    lstParameters.Add(parameters);
                }
                //执行更新
                sqliteObj.Transaction(lstSql.ToArray(), lstParameters.ToArray());
            }
            catch (Exception ex)
            {
                CLLog.Error("执行UpdateLatestRankInfo时发生错误，错误原因为：" + ex);
            }
            finally
            {
                if (sqliteObj != null)
                    sqliteObj.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }


        /// <summary>
        /// 查询最新排名
        /// </summary>
        /// <returns>最新排名信息</returns>
        public DataTable GetLatestRankInfo(string accName, int device)
        {
            SQLite.SQLite sqliteObj = null;
            DataTable dt = null;

            try
            {
                int accID = RENTETIXCache.GetAccID(accName);

                // A negative account ID returns null before the database is opened, so finally
                // finds sqliteObj still null.
                if (accID < 0)
                    return null;

                string dbTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accID, GlobalSetting.LatestRankDB);

                // Device is written into the SQL as a number, e.g. device 1 gives "where device =
                // 1", so rows for other devices are left out.
                string sql = string.Format("select executeTime,src1,src2,src3,rank,device from {0} where device = {1}", dbTableName,device);

                sqliteObj = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                dt = sqliteObj.GetDataTable(sql);
                
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetLatestRankInfo时发生错误，错误原因为：" + ex);
            }
            finally
            {
                if (sqliteObj != null)
                    sqliteObj.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
            // dt stays null when any step threw, so callers must treat null as either an unknown
            // account or an error.
            return dt;
        }



        /// <summary>
        /// 删除最新排名
        /// </summary>
        public void DeleteLatestRankInfo(int accid)
        {
            SQLite.SQLite sqliteObj = null;
            try
            {
                string dbTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.LatestRankDB);
                // There is no where clause, so every row for this account on all devices is
                // removed.
                string sql = string.Format("delete from {0}", dbTableName);
                sqliteObj = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);

                // The delete runs only when the table exists, so an account without a rank table
                // is a no-op rather than an SQL error.
                if (sqliteObj.IsTableExisted(dbTableName))
                {
                    sqliteObj.ExecuteNonQuery(sql);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行DeleteLatestRankInfo时发生错误，错误原因为：" + ex);
            }
            finally {
                if (sqliteObj != null)
                    sqliteObj.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// 更新最新排名
        /// </summary>
        public void UpdateLatestRankInfo(int accid,string src1,string src2,string src3,string rankInfo, int device)
        {
            SQLite.SQLite sqliteObj = null;
            try
            {
                string dbTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accid, GlobalSetting.LatestRankDB);
                // The timestamp comes from SQLite in local time, not from DateTime.Now as in the
                // list-based update.
                string sql = string.Format("update {0} set executeTime = datetime(CURRENT_TIMESTAMP,'localtime'),rank = @rank where src1=@src1 and src2=@src2 and src3=@src3 and device=@device", dbTableName);
                SQLiteParameter[] parameters = new SQLiteParameter[5];
                parameters[0] = new SQLiteParameter("rank", rankInfo);
                parameters[1] = new SQLiteParameter("src1", src1);
                parameters[2] = new SQLiteParameter("src2", src2);
                parameters[3] = new SQLiteParameter("src3", src3);
                parameters[4] = new SQLiteParameter("device", device);
                sqliteObj = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);

                // A single statement is wrapped as a one-item batch so it uses the same
                // Transaction call as the list methods.
                sqliteObj.Transaction(new string[] { sql }, new SQLiteParameter[][] { parameters });
            }
            catch (Exception ex)
            {
                CLLog.Error("执行DeleteLatestRankInfo时发生错误，错误原因为：" + ex);
            }
            finally
            {
                if (sqliteObj != null)
                    sqliteObj.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }
    }
}
