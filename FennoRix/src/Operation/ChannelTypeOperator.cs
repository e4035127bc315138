/*
 * Stores and lists channel types in the shared AD_MEDIA.ChannelType table, with each call opening
 * its own write connection to the "admedia" store and closing it in a finally block. The add and
 * update methods report SUCCESS only when the database reports more than zero affected rows. Reads
 * turn each row into a ChannelType through BuildChannelType. Errors thrown inside the try blocks
 * are logged with the class prefix and then rethrown, so callers must handle exceptions rather
 * than check for a FAIL code. Apart from that log prefix, the methods share no state and need no
 * call order.
 */
using FennoRix.Entity;
using FennoRix.Util;
using MySQLPackage;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data; 

namespace FennoRix.Operation
{
    public class ChannelTypeOperator
    {
        /// <summary>
        /// Only used as a prefix in log messages.
        /// </summary>
        private static readonly string method = "FennoRix.ChannelTypeTypeOperator";
        /// <summary>
        /// 添加渠道类型
        /// </summary>
        /// <param name="channelTypeInfo"></param>
        /// <returns></returns>
        public OpResult AddChannelType(ChannelType channelTypeInfo)
        {
            OpResult result = new OpResult(OpResult.OPER_TYPE.ADD);

            // The column is spelled "channeltpyeid" in the table and entity; the spelling must
            // stay as is to match.
            string sql = "INSERT INTO {0}(channeltpyeid,channeltypename,createtime,updatetime)values({1},@channeltypename,@createtime,@updatetime)";
            // The id is formatted straight into the SQL text, so the caller chooses it and it is
            // not taken from the table; only the name and the dates go through parameters.
            sql = string.Format(sql,
                "AD_MEDIA.ChannelType",
                channelTypeInfo.ChannelTpyeId);

            MySqlConnection conn = null;
            try
            {
                // Channel types live in one shared store, not a per-cid one, so no cid is taken.
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.Write, "admedia");
                // A null name is stored as an empty string, while both dates are written as given,
                // with no MinValue check like the one in the update path.
                int resCnt = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, new MySqlParameter("@channeltypename", channelTypeInfo.ChannelTypeName ?? string.Empty),
                    new MySqlParameter("@createtime", channelTypeInfo.CreateTime), new MySqlParameter("@updatetime", channelTypeInfo.UpdateTime));
                if (resCnt > 0)
                    result.code = OpResult.STATUS.SUCCESS;
                else
                    result.code = OpResult.STATUS.FAIL;
            }
            catch (Exception e)
            {
                // This FAIL code is never returned, because the exception is rethrown two lines
                // below.
                result.code = OpResult.STATUS.FAIL;
                string strErrorLog = "[" + method + "] AddChannelType渠道类型异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }

            return result;
        }

        /// <summary>
        /// 修改渠道类型
        /// </summary>
        /// <param name="channelTypeInfo"></param>
        /// <returns></returns>
        public OpResult UpdateChannelType(ChannelType channelTypeInfo)
        {
            OpResult result = new OpResult(OpResult.OPER_TYPE.UPDATE);

            List<MySqlParameter> parms = new List<MySqlParameter>();
            // If the name is null and UpdateTime is MinValue, the statement becomes "SET id=id",
            // which only reassigns id to itself and changes no data.
            string optsql = "id=id";
            if (channelTypeInfo.ChannelTypeName != null)
            {
                optsql += ",channeltypename=@channeltypename";
                parms.Add(new MySqlParameter("@channeltypename", channelTypeInfo.ChannelTypeName));
            }
            // Same "unset" convention as accounts: a null name or MinValue date leaves that column
            // unchanged.
            if(channelTypeInfo.UpdateTime != DateTime.MinValue)
            {
                optsql += ",updatetime=@updatetime";
                parms.Add(new MySqlParameter("@updatetime", channelTypeInfo.UpdateTime));
            }

            // Rows are matched by id alone, and createtime is never touched by an update.
            string sql = "UPDATE {0} SET {1} WHERE channeltpyeid={2}";
            sql = string.Format(sql,
                "AD_MEDIA.ChannelType",
                optsql,
                channelTypeInfo.ChannelTpyeId);             

            MySqlConnection conn = null;
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.Write, "admedia");
                // Zero affected rows, for example when no row has this id, gives FAIL rather than
                // an exception.
                int resCnt = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parms.ToArray());
                if (resCnt > 0)
                    result.code = OpResult.STATUS.SUCCESS;
                else
                    result.code = OpResult.STATUS.FAIL;
            }
            catch (Exception e)
            {
                result.code = OpResult.STATUS.FAIL;
                string strErrorLog = "[" + method + "] UpdateChannelType渠道类型异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }

            return result;
        }

        /// <summary>
        /// 查询所有渠道类型
        /// </summary>
        /// <returns>渠道类型列表</returns>
        public List<ChannelType> GetAllChannelType()
        {
            List<ChannelType> typelist = new List<ChannelType>();

            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            string sql = string.Format("SELECT channeltpyeid,channeltypename,createtime,updatetime FROM {0}",
                "AD_MEDIA.ChannelType");

            try
            {
                // The read also goes through the write connection, the same one the add and update
                // methods use.
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.Write, "admedia");
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql);
                // Every row is read with no filter, so an empty table gives an empty list, not
                // null.
                while (rd.Read())
                {
                    ChannelType cht = new ChannelType();
                    cht = BuildChannelType(rd);
                    typelist.Add(cht);
                }
            }
            catch (Exception e)
            {
                // On error the partly filled list is dropped, and the exception reaches the caller
                // after logging.
                string strErrorLog = "[" + method + "] GetChannelByMediaId渠道异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                // The reader is closed before its connection; both are null-checked because either
                // open step may have failed.
                if (rd != null)
                    rd.Close();
                if (conn != null)
                    conn.Close();
            }
            return typelist;
        }
        
        /// <summary>
        /// 构造渠道类型对象
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public ChannelType BuildChannelType(MySqlDataReader rd)
        {
            ChannelType cht = new ChannelType();
            try
            {
                // A NULL id reads as an empty string, and int.Parse then throws a FormatException,
                // which is logged and rethrown below.
                cht.ChannelTpyeId = int.Parse(rd["channeltpyeid"].ToString());
                // A NULL name reads back as an empty string rather than null, so it cannot be told
                // apart from a stored empty name.
                cht.ChannelTypeName = rd["channeltypename"].ToString();
                // Unlike BuildAccount, empty dates are not skipped here, so a NULL createtime or
                // updatetime throws.
                cht.CreateTime = DateTime.Parse(rd["createtime"].ToString());
                cht.UpdateTime = DateTime.Parse(rd["updatetime"].ToString());
            }
            catch (Exception e)
            {
                string strErrorLog = "[" + method + "] BuildChannelType渠道异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }

            return cht;
        }
    }
}
