/*
 * Reads, replaces and deletes the timing-collection task record in a table of the bidding-rank
 * SQLite database. Each method opens its own connection through CommonDaoUtil and builds its SQL
 * with string.Format. Any exception is logged through CLLog instead of being thrown, and the
 * connection is closed in a finally block. SetTimingTaskInfoToDB clears the table before
 * inserting, so GetTimingTaskInfoFromDB reads back the task written last. The two delete methods
 * remove one row by id or every row.
 */
using System;
using System.Linq;
using NorraTor.Function;
using CymeLix.Entity;
using NorraTor.Common;
using System.Data;

namespace CymeLix.Dao
{
    /// <summary>
    /// 监测: 定时采集
    /// </summary>
    class TimingTask_Dao
    {
        public TimingTask_Dao()
        {

        }

        /// <summary>
        /// Returns an empty TimingTaskInfo when no row matches or the query fails. Errors are only
        /// logged.
        /// </summary>
        public TimingTaskInfo GetTimingTaskInfoByIdFromDB(int id)
        {
            TimingTaskInfo tti = new TimingTaskInfo();
            SQLite.SQLite db = null;
            try
            {
                // Each call opens a fresh connection, and the finally block closes it whether the
                // query succeeds or throws.
                db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                //连接数据库
                string sql = string.Format("select id, type, schemeId, timingRule, status,area, createTime, modifyTime, lastRunTime from {0} where id = {1}",
                    GlobalSetting.TimingBidTaskTable, id);
                DataTable dt = db.GetDataTable(sql);
                // A null table or zero rows leaves tti exactly as constructed, which callers
                // cannot tell apart from a failed query.
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // A DBNull or non-numeric value makes Convert throw. The catch then logs it,
                    // and the method returns tti with only the fields assigned before that column.
                    tti.Id = Convert.ToInt32(dr["id"]);
                    // The "Type" value is read only to check that it converts; the task object
                    // does not store it.
                    int type = Convert.ToInt32(dr["Type"]);
                    tti.SchemeId = Convert.ToInt32(dr["schemeId"]);
                    tti.TimingRule = Convert.ToString(dr["timingRule"]);
                    tti.Status = Convert.ToInt32(dr["status"]);
                    tti.RegionId = Convert.ToInt32(dr["area"]);
                    tti.CreateTime = Convert.ToString(dr["createTime"]);
                    tti.ModifyTime = Convert.ToString(dr["modifyTime"]);
                    tti.LastRunTime = Convert.ToString(dr["lastRunTime"]);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                // This opens DB_AGBIDDINGRANKDATA but closes with DB_AGDATA arguments. If
                // getSQLiteByDBName throws, db is still null here and there is nothing to close.
                if (db != null)
                    db.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            return tti;

        }

        public void DeleteTimingTaskInfoByIdFromDB(int id)
        {
            SQLite.SQLite db = null;
            try
            {
                db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                // Because id is an int, formatting it into the SQL yields a plain number. A
                // missing id deletes nothing and raises no error.
                string sql = string.Format("delete from {0} where id={1}", GlobalSetting.TimingBidTaskTable, id);
                db.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (db != null)
                    db.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// 监测: 定时任务设置, 抓取状态信息
        /// </summary>
        public TimingTaskInfo GetTimingTaskInfoFromDB()
        {
            // Only the first row with status = 1 is read. SetTimingTaskInfoToDB keeps at most one
            // row in the table.
            TimingTaskInfo tti = new TimingTaskInfo();
            SQLite.SQLite db = null;
            try
            {
                db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                //连接数据库
                string sql = string.Format("select id, type, schemeId, timingRule, status,area, createTime, modifyTime, lastRunTime from {0} where status = 1",
                    GlobalSetting.TimingBidTaskTable);
                DataTable dt = db.GetDataTable(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    tti.Id = Convert.ToInt32(dr["id"]);
                    // The column is selected as "type", yet the lookup by "Type" still resolves,
                    // because DataTable falls back to a case-insensitive column name match when
                    // there is no exact one.
                    int type = Convert.ToInt32(dr["Type"]);
                    tti.SchemeId = Convert.ToInt32(dr["schemeId"]);
                    tti.TimingRule = Convert.ToString(dr["timingRule"]);
                    tti.Status = Convert.ToInt32(dr["status"]);
                    tti.RegionId = Convert.ToInt32(dr["area"]);
                    tti.CreateTime = Convert.ToString(dr["createTime"]);
                    tti.ModifyTime = Convert.ToString(dr["modifyTime"]);
                    tti.LastRunTime = Convert.ToString(dr["lastRunTime"]);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (db != null)
                    db.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            return tti;
        }

        /// <summary>
        /// 监测: 定时采集, 插入当前抓取任务状态信息
        /// </summary>
        public void SetTimingTaskInfoToDB(TimingTaskInfo tti)
        {
            SQLite.SQLite db = null;
            try
            {
                db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                //清空表中原有的记录
                string sql = string.Format("delete from {0}", GlobalSetting.TimingBidTaskTable);
                db.ExecuteNonQuery(sql);
                //添加当前记录
                string timingRule = tti.TimingRule == null ? null : tti.TimingRule.Replace("'", "''");
                sql = string.Format(
                    "Insert into {0}(type, schemeId, timingRule, status, area, createTime, modifyTime) \r\n                                    values('{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}')",
                    GlobalSetting.TimingBidTaskTable, (int)AutoTaskType.TYPE_KEYWORDS, tti.SchemeId, timingRule, (int)AutoTaskStatus.TIMING_ENABLE, tti.RegionId, DateTime.Now.ToString(), DateTime.Now.ToString());
                db.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (db != null)
                    db.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// 从数据库中删除采集任务信息
        /// </summary>
        public void DelTimingTaskInfoInDB()
        {
            SQLite.SQLite db = null;
            try
            {
                db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                //清空表中原有的记录
                string sql = string.Format("delete from {0}", GlobalSetting.TimingBidTaskTable);
                // Unlike DeleteTimingTaskInfoByIdFromDB, this removes every row. Afterwards
                // GetTimingTaskInfoFromDB finds nothing and returns an unfilled TimingTaskInfo.
                db.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (db != null)
                    db.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
        }
    }
}
