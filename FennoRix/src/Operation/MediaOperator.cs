/*
 * Reads and writes rows of the AD_MEDIA.Media table in MySQL: it adds a record under the next
 * sequential media number, updates a record's name and update time by media number, and lists
 * every record. AddMedia, GetMaxMediaId, UpdateMedia and GetAllMedia each open their own master
 * connection for the "admedia" key from ConnectionFactory, run one statement through
 * MySqlHelperBase, and close the connection and any reader in finally. Errors are logged with the
 * class tag and rethrown, so an OpResult comes back only when the statement itself completed.
 */
using FennoRix.Entity;
using FennoRix.Util;
using MySql.Data.MySqlClient;
using MySQLPackage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace FennoRix.Operation
{
    public class MediaOperator
    {
        static readonly string method = "FennoRix.MediaOperator";
        /// <summary>
        /// Because the lock is static, it covers every MediaOperator instance in this process, but
        /// it does not coordinate separate processes writing the same table.
        /// </summary>
        private static readonly object addMediaLock = new object();
        public OpResult AddMedia(Media mediaInfo)
        {
            OpResult result = new OpResult(OpResult.OPER_TYPE.ADD);
            lock (addMediaLock)
            {
            // The next media number is one above the current maximum. On an empty table
            // GetMaxMediaId returns -1, so the first media gets 0. The max is read on a separate
            // connection before the insert, so concurrent adds are serialised by addMediaLock.
            int mediaid = GetMaxMediaId() + 1;
            // Only mediaid, the name and the two timestamps are inserted. The caller's Id and
            // MediaId are ignored, and a Media left at its constructor defaults stores
            // DateTime.MinValue timestamps.
            string sql = string.Format("INSERT INTO {0}(mediaid,medianame,createtime,updatetime)values(@mediaid,@medianame,@createtime,@updatetime)", "AD_MEDIA.Media");
            MySqlParameter[] parameters = new MySqlParameter[]
            {
                new MySqlParameter("@mediaid", mediaid),
                new MySqlParameter("@medianame", mediaInfo.MediaName ?? string.Empty),
                new MySqlParameter("@createtime", mediaInfo.CreateTime),
                new MySqlParameter("@updatetime", mediaInfo.UpdateTime)
            };
            MySqlConnection conn = null;

            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.MASTER, "admedia");
                int effectRows = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parameters);
                // SUCCESS needs at least one inserted row. The FAIL set in the catch block never
                // reaches callers, because the exception is rethrown.
                if (effectRows > 0)
                {
                    result.code = OpResult.STATUS.SUCCESS;
                }
                else
                {
                    result.code = OpResult.STATUS.FAIL;
                }

            }
            catch (Exception e)
            {
                result.code = OpResult.STATUS.FAIL;
                string msg = "[" + method + "] AddMedia媒体异常：";
                Utility.log.Error(msg, e);
                throw e;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            }
            return result;
        }
        private int GetMaxMediaId()
        {
            // The value stays -1 when no row is read or when MAX returns NULL, which it does on an
            // empty table.
            int value = -1;
            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            string sql = string.Format("SELECT MAX(mediaid) as mediaid FROM {0}", "AD_MEDIA.Media");
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.MASTER, "admedia");
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, null);
                if (rd.Read() && !(rd["mediaid"] is DBNull))
                {
                    value = int.Parse(rd["mediaid"].ToString());
                }
            }
            catch (Exception ex)
            {
                string msg = "[" + method + "] GetAllMedia媒体异常：";
                Utility.log.Error(msg, ex);
                throw ex;
            }
            finally
            {
                if (rd != null)
                    rd.Close();
                if (conn != null)
                    conn.Close();
            }
            return value;
        }
        public OpResult UpdateMedia(Media mediaInfo)
        {
            OpResult result = new OpResult(OpResult.OPER_TYPE.UPDATE);
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            // id=id is a no-op assignment that starts the SET list. Each optional column can then
            // be appended with a leading comma, and the statement stays valid when neither column
            // is present. For example, with only a name set the clause becomes
            // "id=id,MediaName=@medianame".
            string col = "id=id";
            // CreateTime is never updated by this method.
            if (mediaInfo.MediaName != null)
            {
                col += ",MediaName=@medianame";
                parameters.Add(new MySqlParameter("@medianame", mediaInfo.MediaName));
            }
            if (mediaInfo.UpdateTime != DateTime.MinValue)
            {
                col += ",updatetime=@updatetime";
                parameters.Add(new MySqlParameter("@updatetime", mediaInfo.UpdateTime));
            }
            // The row is matched by mediaid, not by the internal Id.
            parameters.Add(new MySqlParameter("@mediaid", mediaInfo.MediaId));

            string sql = string.Format("UPDATE {0} SET {1} WHERE mediaid=@mediaid", "AD_MEDIA.Media", col);

            MySqlConnection conn = null;
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.MASTER, "admedia");
                int effectRows = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parameters.ToArray());
                // A mediaid that matches no row gives zero affected rows and FAIL, not an
                // exception.
                if (effectRows > 0)
                {
                    result.code = OpResult.STATUS.SUCCESS;
                }
                else
                {
                    result.code = OpResult.STATUS.FAIL;
                }

            }
            catch (Exception e)
            {
                result.code = OpResult.STATUS.FAIL;
                string msg = "[" + method + "] UpdateMedia媒体异常：";
                Utility.log.Error(msg, e);
                throw e;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }

            return result;
        }
        public List<Media> GetAllMedia()
        {
            List<Media> mediaList = new List<Media>();
            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            // With no ORDER BY the rows come back in no defined order. An empty table gives an
            // empty list.
            string sql = string.Format("SELECT mediaid,medianame,createtime,updatetime FROM {0}", "AD_MEDIA.Media");
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.MASTER, "admedia");
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, null);
                while (rd.Read())
                {
                    Media m = new Media();
                    m = BuildMedia(rd);
                    mediaList.Add(m);
                }
            }
            catch (Exception ex)
            {
                string msg = "[" + method + "] GetAllMedia媒体异常：";
                Utility.log.Error(msg, ex);
                throw ex;
            }
            finally
            {
                if (rd != null)
                    rd.Close();
                if (conn != null)
                    conn.Close();
            }

            return mediaList;
        }
        /// <summary>
        /// Reads only the reader's current row and does not advance the reader, so the caller must
        /// already have called Read and got true.
        /// </summary>
        public Media BuildMedia(MySqlDataReader rd)
        {
            Media m = new Media();

            try
            {
                // Each column is converted through its string form. A NULL medianame becomes an
                // empty string. A NULL mediaid or timestamp also gives an empty string, which
                // int.Parse or DateTime.Parse rejects, so the exception is logged and rethrown.
                m.MediaId = int.Parse(rd["mediaid"].ToString());
                m.MediaName = rd["medianame"].ToString();
                // DateTime.Parse uses the current culture's rules to read the driver's string form
                // of the timestamp.
                m.CreateTime = DateTime.Parse(rd["createtime"].ToString());
                m.UpdateTime = DateTime.Parse(rd["updatetime"].ToString());
            }
            catch (Exception ex)
            {
                string msg = "[" + method + "] BuildMedia媒体异常：";
                Utility.log.Error(msg, ex);
                throw ex;
            }
            return m;
        }
    }
}
