/*
 * Reads and writes rows of the AD_MEDIA.Channel table. Each query opens its own admedia connection
 * from ConnectionFactory and closes it in finally. AddChannel picks the next channelid through
 * GetMaxChannelId, UpdateChannel builds its SET list only from the fields the Channel holds as
 * set, and both listing methods turn each reader row into a Channel through BuildChannel. Each
 * method logs any exception through Utility.log with the method tag and rethrows it, so callers
 * see exceptions rather than a FAIL result for those cases.
 */
using System;
using System.Collections.Generic;
using MySQLPackage;
using MySql.Data.MySqlClient;
using FennoRix.Entity;
using System.Data;
using System.Data.SqlClient;
using FennoRix.Util;

namespace FennoRix.Operation
{
    public class ChannelOperator
    {
        /// <summary>
        /// Prefix, in square brackets, at the start of every error message logged here.
        /// </summary>
        private static readonly string method = "FennoRix.ChannelOperator";
        /// <summary>
        /// Static, so it serialises adds across all ChannelOperator instances in this process; it
        /// has no effect on other processes writing the same table.
        /// </summary>
        private static readonly object addChannelLock = new object();

        /// <summary>
        /// Returns an ADD result with SUCCESS when the insert reports at least one affected row,
        /// and FAIL when it reports none.
        /// </summary>
        public OpResult AddChannel(Channel channelInfo)
        {
            lock (addChannelLock)
            {
            // The id is MAX(channelid)+1, read on a separate connection before the insert;
            // concurrent adds are serialised by addChannelLock. On an empty table MAX is NULL,
            // which leaves GetMaxChannelId at -1, so the first channel gets 0.
            int channelid = this.GetMaxChannelId()+1;//通过最大id+1添加自定义id
            OpResult operResult = new OpResult(OpResult.OPER_TYPE.ADD);

            string strSql = "INSERT INTO {0}(mediaid,channelid,channelname,channeltypeid,createtime,updatetime)values({1},{2},@channelname,{3},@createtime,@updatetime)";
            // Ids are formatted straight into the SQL text. The name and the timestamps are bound
            // as parameters.
            strSql = string.Format(strSql, "AD_MEDIA.Channel", channelInfo.MediaId, channelid, channelInfo.ChannelTypeId);
            // A null ChannelName is stored as the empty string, not as NULL.
            MySqlParameter[] parms = new MySqlParameter[] { new MySqlParameter("@channelname", channelInfo.ChannelName ?? ""),
                new MySqlParameter("@createtime", channelInfo.CreateTime), new MySqlParameter("@updatetime", channelInfo.UpdateTime) };
            MySqlConnection conn = null;
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.BACKUPFIRST, "admedia");

                int codeInt = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, strSql, parms);
                if (codeInt > 0)
                {
                    operResult.code = OpResult.STATUS.SUCCESS;
                }
                else
                {
                    operResult.code = OpResult.STATUS.FAIL;
                }
            }
            catch (Exception e)
            {
                operResult.code = OpResult.STATUS.FAIL;
                string errorString = "[" + method + "] AddChannel渠道异常：";
                Utility.log.Error(errorString, e);
                throw e;

            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return operResult;
            }
        }

        /// <summary>
        /// 取出最大channelid
        /// </summary>
        /// <returns></returns>
        private int GetMaxChannelId()
        {
            // The MAX value is read as text and turned into an int by int.Parse; a value that does
            // not fit an int makes the parse throw, which is logged and rethrown.
            int maxid=-1;
            MySqlConnection conn = null;
            MySqlDataReader dr = null;
            string strSql = string.Format("SELECT MAX(channelid) as channelid FROM {0}", "AD_MEDIA.Channel");
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.BACKUPFIRST, "admedia");
                dr = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, strSql);
                if (dr.Read() && dr["channelid"] != DBNull.Value)
                {
                    maxid = int.Parse(dr["channelid"].ToString());
                }
            }
            catch (Exception e)
            {
                string errorString = "[" + method + "] GetAllMedia媒体异常：";
                Utility.log.Error(errorString, e);
                throw e;

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return maxid;
        }

        /// <summary>
        /// Rows are matched on mediaid and channelid, not on Id. FAIL means the server reported no
        /// affected row for that pair.
        /// </summary>
        public OpResult UpdateChannel(Channel channelInfo)
        {
            OpResult operResult = new OpResult(OpResult.OPER_TYPE.UPDATE);
            // The no-op id=id keeps the SET list non-empty and lets each optional field be
            // appended with a leading comma. For example, name "News", ChannelTypeId -1 and a set
            // UpdateTime give "id=id,channelname=@channelname,updatetime=@updatetime".
            string updateContent="id=id";
            List<MySqlParameter> parms = new List<MySqlParameter>();
            if (channelInfo.ChannelName != null)
            {
                updateContent += ",channelname=@channelname";
                parms.Add(new MySqlParameter("@channelname", channelInfo.ChannelName));
            }
            if (channelInfo.ChannelTypeId != -1)
            {
                // channeltypeid is an int and goes straight into the SQL text; only the name and
                // the time are bound as parameters.
                updateContent += ",channeltypeid=" + channelInfo.ChannelTypeId;
            }
            if (channelInfo.UpdateTime != DateTime.MinValue)
            {
                updateContent += ",updatetime=@updatetime";
                parms.Add(new MySqlParameter("@updatetime", channelInfo.UpdateTime));
            }
            string strSql = "UPDATE {0} SET {1} WHERE mediaid={2} and channelid={3}";
            strSql = string.Format(strSql, "AD_MEDIA.Channel", updateContent, channelInfo.MediaId, channelInfo.ChannelId);
            MySqlConnection conn = null;
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.BACKUPFIRST, "admedia");

                int codeInt = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, strSql, parms.ToArray());
                if (codeInt > 0)
                {
                    operResult.code = OpResult.STATUS.SUCCESS;
                }
                else
                {
                    operResult.code = OpResult.STATUS.FAIL;
                }
            }
            catch (Exception e)
            {
                operResult.code = OpResult.STATUS.FAIL;
                string errorString = "[" + method + "] UpdateChannel渠道异常：";
                Utility.log.Error(errorString, e);
                throw e;

            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return operResult;
        }

        /// <summary>
        /// Returns every channel of one media as a new list, which is empty when none match.
        /// mediaId is formatted into the WHERE clause as an integer.
        /// </summary>
        public List<Channel> GetChannelByMediaId(int mediaId)
        {
            List<Channel> channelList = new List<Channel>();
            MySqlConnection conn = null;
            MySqlDataReader dr = null;
            string strSql = string.Format("SELECT mediaid,channelid,channelname,channeltypeid,createtime,updatetime FROM {0} WHERE mediaid={1}", "AD_MEDIA.Channel",mediaId);
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.BACKUPFIRST, "admedia");
                dr = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, strSql);
                while (dr.Read())
                {
                    Channel channel=new Channel ();
                    channel = BuildChannel(dr);
                    channelList.Add(channel);
                }
            }
            catch (Exception e)
            {
                string errorString = "[" + method + "] GetChannelByMediaId渠道异常：";
                Utility.log.Error(errorString, e);
                throw e;

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return channelList;
        }

        /// <summary>
        /// Same columns and mapping as GetChannelByMediaId, but with no WHERE clause, so the whole
        /// table is loaded into one list.
        /// </summary>
        public List<Channel> GetAllChannel()
        {
            List<Channel> channelList = new List<Channel>();
            MySqlConnection conn = null;
            MySqlDataReader dr = null;
            string strSql = string.Format("SELECT mediaid,channelid,channelname,channeltypeid,createtime,updatetime FROM {0}", "AD_MEDIA.Channel");
            try
            {
                conn = ConnectionFactory.GetInstance().CreateNormalConnection(ReadFlag.BACKUPFIRST, "admedia");
                dr = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, strSql);
                while (dr.Read())
                {
                    Channel channel = new Channel();
                    channel = BuildChannel(dr);
                    channelList.Add(channel);
                }
            }
            catch (Exception e)
            {
                string errorString = "[" + method + "] GetAllChannel渠道异常：";
                Utility.log.Error(errorString, e);
                throw e;

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return channelList;
        }

        /// <summary>
        /// Copies the six selected columns of the reader's current row into a new Channel, so the
        /// caller must have called Read first. Id is not read and stays -1. Each value goes through
        /// ToString, so a NULL name becomes "" while a NULL number or time makes Parse throw, which
        /// is logged and rethrown.
        /// </summary>
        public Channel BuildChannel(MySqlDataReader rd)
        {
            Channel channel = new Channel();
            try
            {
                channel.MediaId = Int32.Parse(rd["mediaid"].ToString());
                channel.ChannelId = Int32.Parse(rd["channelid"].ToString());
                channel.ChannelTypeId = Int32.Parse(rd["channeltypeid"].ToString());
                channel.ChannelName = rd["channelname"].ToString();
                // Timestamps are turned into text and parsed back, both with the current thread
                // culture.
                channel.CreateTime = DateTime.Parse(rd["createtime"].ToString());
                channel.UpdateTime = DateTime.Parse(rd["updatetime"].ToString());

            }
            catch (Exception e)
            {
                string errorString = "[" + method + "] BuildChannel渠道异常：";
                Utility.log.Error(errorString, e);
                throw e;
            }
            return channel;
        }
    }
}
