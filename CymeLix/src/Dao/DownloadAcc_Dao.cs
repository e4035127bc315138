/*
 * Reads and writes account download results in the DOWNLOAD_INFO table of the AGDATA database.
 * Each method gets its own connection from CommonDaoUtil, does its work and closes the connection
 * in finally, so the methods share no state and can be called in any order. Writes are batched per
 * call: one parameterized statement is built per account info, and all of them are passed to a
 * single Transaction call. Exceptions are logged and not rethrown, so callers learn of a failure
 * only through a null result or not at all.
 */
using NorraTor.Common;
using NorraTor.Function;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;

namespace CymeLix.Dao
{
    internal class DownloadAcc_Dao
    {
        /// <summary>
        /// 获取下载账户的结果信息
        /// </summary>
        /// <returns></returns>
        public List<int> GetDownloadAccountResultInfo()
        {        
            SQLite.SQLite m_sqlite_AGData = null;
            // Stays null if the connection or query throws, or if GetDataTable returns null, so
            // callers must tell null (failure) apart from an empty list (a table with no rows).
            List<int> accIDList = null;
            // Reused for every row. int.TryParse sets it to 0 when a value doesn't parse, so such
            // a row is added as 0 rather than skipped; for example, ACCID values "5" and "x" give
            // [5, 0].
            int accID =0;
            try
            {
                m_sqlite_AGData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);                
                string strSql = "SELECT ACCID FROM DOWNLOAD_INFO";
                DataTable data = m_sqlite_AGData.GetDataTable(strSql);
                if (null != data)
                {
                    accIDList = new List<int>();
                    foreach (DataRow row in data.Rows)
                    {
                        int.TryParse(row["ACCID"].ToString(), out accID);
                        accIDList.Add(accID);
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AGData != null) m_sqlite_AGData.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            return accIDList;
        }

        /// <summary>
        /// 添加下载账户的结果信息
        /// </summary>
        /// <param name="smbAccInfoList"></param>
        public void AddDownloadAccountResultInfo(List<ObmeZoAccountInfo> smbAccInfoList)
        {
            // A null list returns before the database is touched; an empty list still opens the
            // connection and passes empty arrays to Transaction.
            if (null == smbAccInfoList)
                return;

            SQLite.SQLite m_sqlite_AGData = null;
            string strSql = null;
            SQLiteParameter[] parameterList = null;
            List<string> strSqls = new List<string>();
            List<SQLiteParameter[]> paramLists = new List<SQLiteParameter[]>();
            try
            {
                m_sqlite_AGData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);
                foreach (ObmeZoAccountInfo accInfo in smbAccInfoList)
                {
                    // No column list is given, so the values must follow the table's column order:
                    // null goes to the first column and the four parameters fill the rest.
                    strSql = "INSERT INTO DOWNLOAD_INFO VALUES(null,@ACCID,@DOWNLOADTIME,@STATUS,@MSG)";
                    // A fresh array is needed for each item because every statement keeps its own
                    // parameters until Transaction runs them all.
                    parameterList = new SQLiteParameter[4];
                    parameterList[0] = new SQLiteParameter("ACCID", accInfo.Accid);
                    parameterList[1] = new SQLiteParameter("DOWNLOADTIME", accInfo.DownLoadTime);
                    parameterList[2] = new SQLiteParameter("STATUS", accInfo.Status); 
                    parameterList[3] = new SQLiteParameter("MSG", accInfo.Msg);
                    strSqls.Add(strSql);
                    paramLists.Add(parameterList);
                }
                // Statements and parameter arrays are passed as parallel arrays, with index i of
                // each belonging together; the returned count is not used.
                int count = m_sqlite_AGData.Transaction(strSqls.ToArray(), paramLists.ToArray());
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AGData != null) m_sqlite_AGData.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
        }

         /// <summary>
         /// 更新下载账户的结果信息
         /// </summary>
         /// <param name="smbAccInfoList"></param>
        public void UpdateDownloadAccountResultInfo(List<ObmeZoAccountInfo> smbAccInfoList)
        {
            if (null == smbAccInfoList)
                return;

            SQLite.SQLite m_sqlite_AGData = null;
            string strSql = null;
            SQLiteParameter[] parameterList = null;
            List<string> strSqls = new List<string>();
            List<SQLiteParameter[]> paramLists = new List<SQLiteParameter[]>();
            try
            {
                m_sqlite_AGData = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);
                foreach (ObmeZoAccountInfo accInfo in smbAccInfoList)
                {
                    // Rows are matched by ACCID. An account with no DOWNLOAD_INFO row gets nothing
                    // inserted, and every row sharing that ACCID is overwritten.
                    strSql = "UPDATE DOWNLOAD_INFO SET DOWNLOADTIME = @DOWNLOADTIME,STATUS = @STATUS,MSG = @MSG WHERE ACCID = @ACCID";
                    parameterList = new SQLiteParameter[4];
                    parameterList[0] = new SQLiteParameter("ACCID", accInfo.Accid);
                    parameterList[1] = new SQLiteParameter("DOWNLOADTIME", accInfo.DownLoadTime);
                    parameterList[2] = new SQLiteParameter("STATUS", accInfo.Status);
                    parameterList[3] = new SQLiteParameter("MSG", accInfo.Msg);

                    strSqls.Add(strSql);
                    paramLists.Add(parameterList);
                }
                int count = m_sqlite_AGData.Transaction(strSqls.ToArray(), paramLists.ToArray());
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (m_sqlite_AGData != null) m_sqlite_AGData.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
        }
    }
}
