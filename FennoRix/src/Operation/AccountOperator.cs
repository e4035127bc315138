/*
 * Reads and writes advertising account rows for one cid in MySQL. Each method resolves the
 * physical table with CidConfigHelper.GetTableName and opens its own per-cid connection from
 * ConnectionFactory. Writes, the accid lookup and GetAccountByCid use the ReadFlag.Write
 * connection, while the other reads use the overload without a flag. Every read maps rows through
 * BuildAccount. Failures inside the try blocks are logged with a method tag and rethrown after the
 * reader and connection are closed. AddAccount relies on GetMaxAccid for the new accid, and
 * UpdateAccount relies on the Account constructor's sentinel defaults to decide which columns to
 * set.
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
    public class AccountOperator
    {
        /// <summary>
        /// Tag put in front of each log message written by this class.
        /// </summary>
        private static readonly string method = "FennoRix.AccountOperator";
        /// <summary>
        /// Static, so it serialises AddAccount across all AccountOperator instances in the process;
        /// it has no effect on other processes writing the same table.
        /// </summary>
        private static readonly object addAccountLock = new object();
        /// <summary>
        /// 添加广告户账户
        /// </summary>
        /// <param name="accountInfo"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        public OpResult AddAccount(Account accountInfo, int cid)
        {
            OpResult result = new OpResult(OpResult.OPER_TYPE.ADD);

            MySqlConnection conn = null;
            // The lock spans both the accid read and the insert; releasing it between them would
            // let two adds read the same maximum.
            lock (addAccountLock)
            {
            // The next accid is the current maximum plus one, read on a separate connection before
            // the insert; concurrent adds are serialised by addAccountLock.
            int accid = GetMaxAccid(cid)+1;

            // Numeric and float values are formatted straight into the SQL text, while every
            // string field and date goes through a parameter; floats therefore take the thread
            // culture's ToString form.
            string sql = "INSERT INTO {0}(cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,budget,balance,errcode,errmsg,checktime,quota,pause,deleteflag,createtime,updatetime)values({1},{2},@accname,@accpass,@token,@devtoken,{3},{4},@clientid,@mccname,@mccpass,@mccclientid,'{5}','{6}',{7},@errmsg,@checktime,{8},{9},{10},@createtime,@updatetime)";
            // Slots are {0} table, {1} cid, {2} new accid, {3} media, {4} channel, {5} and {6}
            // budget and balance inside quotes, {7} errcode, {8} quota, {9} pause, {10}
            // deleteflag. For example, cid 3 whose largest accid is 12 inserts accid 13.
            sql = string.Format(sql,
                CidConfigHelper.GetTableName("AD_BASE.Account", cid),
                cid,
                accid,
                accountInfo.MediaId,
                accountInfo.ChannelId,
                accountInfo.Budget,
                accountInfo.Balance,
                accountInfo.ErrCode,
                accountInfo.Quota,
                accountInfo.Pause,
                accountInfo.DeleteFlag);

            // Null strings are sent as empty strings; the three dates are sent as they are,
            // including the DateTime.MinValue default.
            MySqlParameter[] parms = new MySqlParameter[]
            {
                new MySqlParameter("@accname", accountInfo.AccName ?? string.Empty),
                new MySqlParameter("@accpass", accountInfo.AccPass ?? string.Empty),
                new MySqlParameter("@token", accountInfo.Token ?? string.Empty),
                new MySqlParameter("@devtoken", accountInfo.DevToken ?? string.Empty),
                new MySqlParameter("@clientid", accountInfo.ClientId ?? string.Empty),
                new MySqlParameter("@mccname", accountInfo.MccName ?? string.Empty),
                new MySqlParameter("@mccpass", accountInfo.MccPass ?? string.Empty),
                new MySqlParameter("@mccclientid", accountInfo.MccClientId ?? string.Empty),
                new MySqlParameter("@errmsg", accountInfo.ErrMsg ?? string.Empty),
                new MySqlParameter("@checktime", accountInfo.CheckTime),
                new MySqlParameter("@createtime", accountInfo.CreateTime),
                new MySqlParameter("@updatetime", accountInfo.UpdateTime)
            };

            try
            {
                // The insert runs on a second connection, opened after GetMaxAccid has closed its
                // own.
                conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.Write, cid);
                int resCnt = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parms);
                // Success is judged by the affected-row count; an insert that affects no row
                // reports FAIL without an exception.
                if (resCnt > 0)
                    result.code = OpResult.STATUS.SUCCESS;
                else
                    result.code = OpResult.STATUS.FAIL;
            }
            catch (Exception e)
            {
                // The code is set before rethrowing, but the caller receives the exception, not
                // this result.
                result.code = OpResult.STATUS.FAIL;
                string strErrorLog = "[" + method + "] AddAccount账户异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                // conn stays null if CreateCidConnection itself threw, hence the check; otherwise
                // the connection is closed on both the success and rethrow paths.
                if (conn != null)
                    conn.Close();
            }
            }

            return result;
        }

        /// <summary>
        /// 修改广告户账户
        /// </summary>
        /// <param name="accountInfo"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        public OpResult UpdateAccount(Account accountInfo, int cid)
        {
            OpResult result = new OpResult(OpResult.OPER_TYPE.UPDATE);

            List<MySqlParameter> parms = new List<MySqlParameter>();
            // A no-op assignment keeps the SET list valid when no field is set and lets every
            // later clause start with a comma; with only Token set the list is id=id,token=@token.
            string optsql = "id=id";
            // Strings are included whenever they are not null, so an empty string does overwrite
            // the column.
            if (accountInfo.AccName != null)
            {
                optsql += ",accname=@accname";
                parms.Add(new MySqlParameter("@accname", accountInfo.AccName));
            }
            if (accountInfo.AccPass != null)
            {
                optsql += ",accpass=@accpass";
                parms.Add(new MySqlParameter("@accpass", accountInfo.AccPass));
            }
            if (accountInfo.Token != null)
            {
                optsql += ",token=@token";
                parms.Add(new MySqlParameter("@token", accountInfo.Token));
            }
            if (accountInfo.DevToken != null)
            {
                optsql += ",devtoken=@devtoken";
                parms.Add(new MySqlParameter("@devtoken", accountInfo.DevToken));
            }
            // Integer fields are appended as literals rather than parameters, and -1 marks them as
            // unset.
            if (accountInfo.MediaId != -1) 
                optsql += ",mediaid=" + accountInfo.MediaId;
            if (accountInfo.ChannelId != -1)
                optsql += ",channelid=" + accountInfo.ChannelId;
            if (accountInfo.ClientId != null)
            {
                optsql += ",clientid=@clientid";
                parms.Add(new MySqlParameter("@clientid", accountInfo.ClientId));
            }

            if (accountInfo.MccName != null)
            {
                optsql += ",mccname=@mccname";
                parms.Add(new MySqlParameter("@mccname", accountInfo.MccName));
            }
            if (accountInfo.MccPass != null)
            {
                optsql += ",mccpass=@mccpass";
                parms.Add(new MySqlParameter("@mccpass", accountInfo.MccPass));
            }
            if (accountInfo.MccClientId != null)
            {
                optsql += ",mccclientid=@mccclientid";
                parms.Add(new MySqlParameter("@mccclientid", accountInfo.MccClientId));
            }

            // Non-zero floats are appended in their ToString form; 0 is treated as unset.
            if (accountInfo.Budget != 0f)
                optsql += ",budget=" + accountInfo.Budget;
            if (accountInfo.Balance != 0f)
                optsql += ",balance=" + accountInfo.Balance;

            if (accountInfo.ErrCode != -1)
                optsql += ",errcode=" + accountInfo.ErrCode;
            if (accountInfo.ErrMsg != null)
            {
                optsql += ",errmsg=@errmsg";
                parms.Add(new MySqlParameter("@errmsg", accountInfo.ErrMsg));
            }
            // CheckTime and UpdateTime treat DateTime.MinValue as unset; CreateTime is not part of
            // any update built here.
            if (accountInfo.CheckTime != DateTime.MinValue)
            {
                optsql += ",checktime=@checktime";
                parms.Add(new MySqlParameter("@checktime", accountInfo.CheckTime));
            }

            if (accountInfo.Pause != -1)
                optsql += ",pause=" + accountInfo.Pause;

            // Quota uses 0 as unset, matching its constructor default instead of the -1 used by
            // the other ints.
            if (accountInfo.Quota != 0)
                optsql += ",quota=" + accountInfo.Quota;
            if (accountInfo.DeleteFlag != -1)
                optsql += ",deleteflag=" + accountInfo.DeleteFlag;
            // updatetime changes only when the caller sets UpdateTime; this method does not stamp
            // the current time.
            if (accountInfo.UpdateTime != DateTime.MinValue)
            {
                optsql += ",updatetime=@updatetime";
                parms.Add(new MySqlParameter("@updatetime", accountInfo.UpdateTime));
            }

            MySqlConnection conn = null;
            try
            {
                conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.Write, cid);
                // The row is found by cid and Accid, so the caller must set Accid; Id plays no
                // part.
                string sql = "UPDATE {0} SET {1} WHERE cid={2} and accid={3}";
                sql = string.Format(sql,
                    CidConfigHelper.GetTableName("AD_BASE.Account",cid),
                    optsql,
                    cid,
                    accountInfo.Accid);
                int resCnt = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parms.ToArray());
                if (resCnt > 0)
                    result.code = OpResult.STATUS.SUCCESS;
                else
                    result.code = OpResult.STATUS.FAIL;
            }
            catch (Exception e)
            {
                result.code = OpResult.STATUS.FAIL;
                string strErrorLog = "[" + method + "] UpdateAccount账户异常：";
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
        /// 查询最大的accid
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        private int GetMaxAccid(int cid)
        {
            // Stays -1 only if the query returns no row at all.
            int accid = -1;
            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            // On an empty table MAX returns NULL, which counts as 0, so the first accid is 1.
            string sql = string.Format("SELECT MAX(accid) AS accid FROM {0}", CidConfigHelper.GetTableName("AD_BASE.Account",cid));
            try
            {
                // Reads through the ReadFlag.Write connection, the same kind AddAccount then
                // inserts with.
                conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.Write, cid);
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql);
                if (rd.Read())
                {
                    // The value is converted through its text form; a table whose largest accid is
                    // 12 returns 12, and AddAccount then inserts 13.
                    accid = rd["accid"] == DBNull.Value ? 0 : int.Parse(rd["accid"].ToString());
                }
            }
            catch (Exception e)
            {
                string strErrorLog = "[" + method + "] GetMaxAccid账户异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                // The reader is closed before its connection.
                if (rd != null)
                    rd.Close();
                if (conn != null)
                    conn.Close();
            }
            return accid;
        }

        /// <summary>
        /// 根据accid查询账户
        /// </summary>
        /// <param name="accid"></param>
        /// <returns></returns>
        public Account GetAccountByAccid(int cid, int accid)
        {
            // Returned unchanged when no row matches, so a miss yields an Account with Accid -1
            // rather than null.
            Account act = new Account();

            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            // Opened before the try, so a connection failure propagates without being logged here.
            conn = ConnectionFactory.GetInstance().CreateCidConnection(cid);
            // cid and accid are formatted into the SQL as integers; only this lookup excludes rows
            // whose deleteflag is not 0.
            string sql = string.Format("SELECT cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,budget,balance,errcode,errmsg,checktime,pause,quota,deleteflag,createtime,updatetime FROM {0} WHERE cid={1} and accid={2} and deleteflag=0", 
                            CidConfigHelper.GetTableName("AD_BASE.Account", cid),
                            cid,
                            accid);

            try
            {
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql);
                // Only the first row is mapped.
                if (rd.Read())
                {
                    act = BuildAccount(rd);
                }
            }
            catch (Exception e)
            {
                string strErrorLog = "[" + method + "] GetAccountByAccid账户异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                    rd.Close();
                if (conn != null)
                    conn.Close();
            }
            return act;
        }

        /// <summary>
        /// 根据accname查询账户
        /// </summary>
        /// <param name="accname"></param>
        /// <returns></returns>
        public Account GetAccountByAccname(int cid,string accname)
        {
            // A miss returns this default Account, with Accid still -1.
            Account act = new Account();

            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            conn = ConnectionFactory.GetInstance().CreateCidConnection(cid);
            // There is no deleteflag filter here, so a deleted account can be returned. If several
            // rows share the name, only the first one read is used, and no ORDER BY fixes which
            // one that is.
            string sql = string.Format("SELECT cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,budget,balance,errcode,errmsg,checktime,pause,quota,deleteflag,createtime,updatetime FROM {0} WHERE cid={1} and accname=@accname", 
                CidConfigHelper.GetTableName("AD_BASE.Account", cid),
                cid);

            try
            {
                // A null name is sent as an empty string, which matches rows whose accname is
                // empty.
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, new MySqlParameter("@accname", accname ?? string.Empty));
                if (rd.Read())
                {
                    act = BuildAccount(rd);
                }
            }
            catch (Exception e)
            {
                string strErrorLog = "[" + method + "] GetAccountByAccname账户异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                    rd.Close();
                // conn was assigned before the try, so it is not null here.
                conn.Close();
            }
            return act;
        }

        /// <summary>
        /// 查询所有账户
        /// </summary>
        /// <returns>账户列表</returns>
        public List<Account> GetAllAccount(int cid)
        {
            // Stays empty, not null, when the cid has no rows.
            List<Account> actlist = new List<Account>();

            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            conn = ConnectionFactory.GetInstance().CreateCidConnection(cid);
            // Returns every row for the cid, including deleted rows and rows of every channel.
            string sql = string.Format("SELECT cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,budget,balance,errcode,errmsg,checktime,pause,quota,deleteflag,createtime,updatetime FROM {0} WHERE cid={1}", 
                CidConfigHelper.GetTableName("AD_BASE.Account", cid),
                cid);

            try
            {
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql);
                while (rd.Read())
                {
                    Account act = new Account();
                    act = BuildAccount(rd);
                    actlist.Add(act);
                }
            }
            catch (Exception e)
            {
                string strErrorLog = "[" + method + "] GetAllAccount账户异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                    rd.Close();
                conn.Close();
            }
            return actlist;
        }
        
        /// <summary>
        /// 获取客户的所有账户列表
        /// </summary>
        /// <returns></returns>
        public List<Account> GetAccountByCid(int cid)
        {
            List<Account> actlist = new List<Account>();

            MySqlConnection conn = null;
            MySqlDataReader rd = null;
            // Unlike GetAllAccount, this reads through the ReadFlag.Write connection.
            conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.Write, cid);
            // Only channel ids 1, 4 and 5 are returned, with no deleteflag filter.
            string sql = string.Format("SELECT cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,budget,balance,errcode,errmsg,checktime,pause,quota,deleteflag,createtime,updatetime FROM {0} WHERE cid={1} AND channelid in(1,4,5)", 
                CidConfigHelper.GetTableName("AD_BASE.Account", cid),
                cid);

            try
            {
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql);
                while (rd.Read())
                {
                    Account act = new Account();
                    act = BuildAccount(rd);
                    actlist.Add(act);
                }
            }
            catch (Exception e)
            {
                // Errors from this method are logged under the GetAllAccount tag.
                string strErrorLog = "[" + method + "] GetAllAccount账户异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                    rd.Close();
                conn.Close();
            }
            return actlist;
        }

        /// <summary>
        /// 构造账户对象
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public Account BuildAccount(MySqlDataReader rd)
        {
            // Maps the reader's current row by column name, converting each value through its
            // string form. It does not advance the reader, so the caller must call Read first.
            Account act = new Account();
            try
            {
                // A NULL column's ToString is empty, so int.Parse throws on it; the exception is
                // logged and rethrown, which aborts the whole query for the caller.
                act.Cid = int.Parse(rd["cid"].ToString());
                act.Accid = int.Parse(rd["accid"].ToString());
                // NULL string columns become empty strings rather than null, so an Account loaded
                // here and passed to UpdateAccount writes every string column back.
                act.AccName = rd["accname"].ToString();
                act.AccPass = rd["accpass"].ToString();
                act.Token = rd["token"].ToString();

                // The swap happens only in memory: the stored token keeps its value, unless this
                // Account is later passed to UpdateAccount, which writes the replacement.
                if (act.Token == "YOUR_DEFAULT_INVALID_TOKEN")//如果是缺省无效tokn，采用默认token
                    act.Token = "YOUR_DEFAULT_TOKEN";

                act.DevToken = rd["devtoken"].ToString();
                act.MediaId = int.Parse(rd["mediaid"].ToString());

                act.ChannelId = int.Parse(rd["channelid"].ToString());
                act.ClientId = rd["clientid"].ToString();
                act.MccName = rd["mccname"].ToString();
                act.MccPass = rd["mccpass"].ToString();
                act.MccClientId = rd["mccclientid"].ToString();

                act.Budget = float.Parse(rd["budget"].ToString());
                act.Balance = float.Parse(rd["balance"].ToString());
                act.ErrCode = int.Parse(rd["errcode"].ToString());
                act.ErrMsg = rd["errmsg"].ToString();
                // Empty text means a NULL column, so the date stays at DateTime.MinValue;
                // otherwise DateTime.Parse reads the value's string form.
                if (!string.IsNullOrEmpty(rd["checktime"].ToString()))
                    act.CheckTime = DateTime.Parse(rd["checktime"].ToString());

                act.Quota = int.Parse(rd["quota"].ToString());

                act.Pause = int.Parse(rd["pause"].ToString());

                act.DeleteFlag = int.Parse(rd["deleteflag"].ToString());
                if (!string.IsNullOrEmpty(rd["createtime"].ToString()))
                    act.CreateTime = DateTime.Parse(rd["createtime"].ToString());
                if (!string.IsNullOrEmpty(rd["updatetime"].ToString()))
                    act.UpdateTime = DateTime.Parse(rd["updatetime"].ToString());
            }
            catch (Exception e)
            {
                string strErrorLog = "[" + method + "] BuildAccount账户异常：";
                Utility.log.Error(strErrorLog, e);
                throw e;
            }
            return act;
        }
    }
}
