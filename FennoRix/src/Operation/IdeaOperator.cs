/*
 * Stores, checks and reads ad creative rows for one customer id (cid) in MySQL, with each table
 * name resolved per cid through CidConfigHelper. The batch methods AddIdea, UpdateIdea and
 * DeleteIdea handle each item in the same order: they run checkUnitExistWithSrc2, then an idea
 * check, and only then the write. They collect one IdeaOpResult per item, in input order. A
 * creative is matched by cid, accid, src1, src2 and seid, except in updateIdeaBySrc3 and
 * GetIdeaBySrc3, which match on src3. Every database method uses the one conn field and closes it
 * when done. Deletes only set pause to -1, and every read except GetIdeaBySeId skips such rows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using MySQLPackage;
using MySql.Data.MySqlClient;
using FennoRix.Util;
using FennoRix.Entity;

namespace FennoRix.Operation
{
	/// <summary>
    /// 创意操作持久层
	/// </summary>
    public class IdeaOperator
    {
        /// <summary>
        /// 高级操作类
        /// </summary>
        private AdvancedOperator advancedOperator = new AdvancedOperator();
        /// <summary>
        /// Prefix used in every log message from this class, so failures can be traced to this
        /// operator.
        /// </summary>
        private static readonly string method = "FennoRix.IdeaOperator";

        /// <summary>
        /// 获取Mysql连接
        /// </summary>
        /// <returns></returns>
        private MySqlConnection getMySqlConnection(int cid)
        {
            // The connection is created only on the first call for this instance, using that
            // call's cid. Every later call returns the cached object, whatever cid it is given.
            // The table name, by contrast, is looked up again from each call's own cid.
            if (conn == null)
                conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.Master,cid);
            // Callers assign the returned object back to conn, so the field and the local value
            // stay the same object.
            return conn;
        }
       

        /// <summary>
        /// 关闭链接
        /// </summary>
        private void closeMySqlConnection()
        {
            // Leaves the field pointing at the closed connection. The next getMySqlConnection call
            // therefore returns that same object instead of creating a new one.
            if (conn != null)
                conn.Close();
        }

        /// <summary>
        /// Shared by every method of the instance. Each method closes it when it finishes, so one
        /// instance should not be used by two callers at the same time.
        /// </summary>
        private MySqlConnection conn = null;

        /// <summary>
        /// 参数值，null转为DBNull
        /// </summary>
        private static object dbValue(object value)
        {
            // Wrapping null in DBNull makes the driver send SQL NULL. In the WHERE clauses below,
            // a null key then matches no row, because "= NULL" is never true in SQL.
            return value ?? DBNull.Value;
        }

        /// <summary>
        /// 执行添加AD_BASE.AD2_Idea(专用)
        /// </summary>
        /// <param name="ideaInfo"></param>
        /// <returns></returns>
        public IdeaOpResult addIdeaSpecific(int cid, Idea ideaInfo)
        {
            // The result is tagged ADD. Its code is set to SUCCESS or FAIL on every path that
            // reaches the return below.
            IdeaOpResult opResult = new IdeaOpResult(OpResult.OPER_TYPE.ADD);
            String sql = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                // All 24 columns are written from the Idea as given, createtime and updatetime
                // included. The caller must therefore fill both times; the database is not asked
                // to supply them.
                sql = "INSERT INTO {0}(cid,accid,uid,src1,src2,src3,des1,des2,des3,des4,des5,url,trackingurl,seid,ukey,pause,status,tag,adtype,imageurl,width,height,createtime,updatetime)values(@cid,@accid,@uid,@src1,@src2,@src3,@des1,@des2,@des3,@des4,@des5,@url,@trackingurl,@seid,@ukey,@pause,@status,@tag,@adtype,@imageurl,@width,@height,@createtime,@updatetime)";
                // The table name is resolved per customer, so the same cid must be used for the
                // table and the connection.
                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid));
                // Fields that are cast straight to object are sent without a null check. The
                // fields passed through dbValue may be null and are stored as SQL NULL.
                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@cid", (object)cid),
                    new MySqlParameter("@accid", (object)ideaInfo.Accid),
                    new MySqlParameter("@uid", (object)ideaInfo.Uid),
                    new MySqlParameter("@src1", dbValue(ideaInfo.Src1)),
                    new MySqlParameter("@src2", dbValue(ideaInfo.Src2)),
                    new MySqlParameter("@src3", dbValue(ideaInfo.Src3)),
                    new MySqlParameter("@des1", dbValue(ideaInfo.Des1)),
                    new MySqlParameter("@des2", dbValue(ideaInfo.Des2)),
                    new MySqlParameter("@des3", dbValue(ideaInfo.Des3)),
                    new MySqlParameter("@des4", dbValue(ideaInfo.Des4)),
                    new MySqlParameter("@des5", dbValue(ideaInfo.Des5)),
                    new MySqlParameter("@url", dbValue(ideaInfo.Url)),
                    new MySqlParameter("@trackingurl", dbValue(ideaInfo.TrackingUrl)),
                    new MySqlParameter("@seid", dbValue(ideaInfo.SeId)),
                    new MySqlParameter("@ukey", dbValue(ideaInfo.Ukey)),
                    new MySqlParameter("@pause", (object)ideaInfo.Pause),
                    new MySqlParameter("@status", (object)ideaInfo.Status),
                    new MySqlParameter("@tag", (object)ideaInfo.Tag),
                    new MySqlParameter("@adtype", (object)ideaInfo.Adtype),
                    new MySqlParameter("@imageurl", dbValue(ideaInfo.Imageurl)),
                    new MySqlParameter("@width", (object)ideaInfo.Width),
                    new MySqlParameter("@height", (object)ideaInfo.Height),
                    new MySqlParameter("@createtime", (object)ideaInfo.CreateTime),
                    new MySqlParameter("@updatetime", (object)ideaInfo.UpdateTime)
                };
                // ExecuteNonQuery returns the number of affected rows. For this single-row insert,
                // that is one on success.
                int ret = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parameters);
                // One affected row means the insert happened. On success the caller's own object
                // is returned as MyIdea. No id is read back, so its id field is not filled in by
                // this method.
                if (ret > 0)
                {
                    opResult.code = OpResult.STATUS.SUCCESS;
                    opResult.MyIdea = ideaInfo;
                }
                else
                {
                    opResult.code = OpResult.STATUS.FAIL;
                }
            }
            catch (Exception e)
            {
                // Database errors are logged and turned into a FAIL result with FAIL_TYPE.DB
                // instead of being thrown. A batch caller therefore still gets one result per
                // item.
                opResult.code = OpResult.STATUS.FAIL;
                // FAIL_TYPE.DB marks a database or runtime error. It is kept apart from the
                // validation fail types set by the check methods.
                opResult.failType = OpResult.FAIL_TYPE.DB;
                // The user-facing message comes from the fail type alone; the exception text is
                // not copied into the result.
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                // The logged SQL holds only the placeholders here, so the inserted values do not
                // appear in the log.
                String errMsg = "[" + method + "] addIdeaSpecific创意异常,sql=" + sql;
                Utility.log.Error(errMsg, e);
            }
            finally
            {
                // The connection is closed even after a success, so the next step in a batch
                // reuses the same conn object.
                conn.Close();
            }
            // No exception leaves this method. Every outcome comes back as the result object.
            return opResult;
        }

        /// <summary>
        /// 检查单元存在
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <returns></returns>
        private IdeaOpResult checkUnitExistWithSrc2(int cid, int accid, string src1, string src2)
        {
            // This runs before any database access. If it returns FAIL, that result goes to the
            // caller unchanged and no connection is touched.
            IdeaOpResult validateUnitResult = advancedOperator.validateUnitSrc2Idea(src2);
            if (validateUnitResult.code == OpResult.STATUS.FAIL)
            {
                return validateUnitResult;
            }
            IdeaOpResult opResult = new IdeaOpResult(OpResult.OPER_TYPE.CHECK);
            //验证单元存在
            String sql = string.Empty;
            MySqlDataReader rd = null;
            try
            {
                conn = getMySqlConnection(cid);
                // This counts live rows in the unit table, not the creative table. A unit whose
                // pause is -1 counts as missing.
                sql = "select count(*) from {0} where cid={1} and accid={2} and pause<>-1 and src1=@src1 and src2=@src2";
                // cid and accid are ints and are formatted straight into the SQL text. The string
                // keys are passed as parameters.
                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.AD2", cid), cid, accid);
                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@src1", dbValue(src1)),
                    new MySqlParameter("@src2", dbValue(src2))
                };
                // The reader stays bound to conn until the finally block closes it.
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, parameters);
                // If no row is read, or the value does not parse as an int, code stays at whatever
                // the IdeaOpResult constructor sets.
                if (rd.Read())
                {
                    // COUNT(*) comes back as one value, which is read as text and parsed. For
                    // example, a count of 3 gives SUCCESS, and a count of 0 gives FAIL with
                    // UNITNOEXIST.
                    String count = rd[0].ToString();
                    int adCount = 0;
                    if (int.TryParse(count, out adCount))
                    {
                        if (adCount > 0)
                        {
                            //合法
                            opResult.code = OpResult.STATUS.SUCCESS;
                        }
                        else
                        {
                            opResult.code = OpResult.STATUS.FAIL;
                            opResult.failType = OpResult.FAIL_TYPE.UNITNOEXIST;
                            opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                String errMsg = "[" + method + "] checkUnitExistWithSrc2异常 ,sql=" + sql;
                Utility.log.Error(errMsg, e);
            }
            finally
            {
                // The reader is closed before the connection it reads from.
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return opResult;
        }

        /// <summary>
        /// 检查创意存在
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <param name="des3"></param>
        /// <param name="seid"></param>
        /// <returns></returns>
        private IdeaOpResult checkIdeaExist(int cid, int accid, string src1, string src2, String des3, string seid)
        {
            // validateIdea checks des3 and seid before the query. Des3 is used only by this
            // validation, never in the SQL.
            IdeaOpResult validateResult = advancedOperator.validateIdea(des3, seid);
            if (validateResult.code == OpResult.STATUS.FAIL)
            {
                return validateResult;
            }
            IdeaOpResult opResult = new IdeaOpResult(OpResult.OPER_TYPE.CHECK);
            String sql = string.Empty;
            MySqlDataReader rd = null;
            try
            {
                conn = getMySqlConnection(cid);
                // The key is cid, accid, src1, src2 and seid, counting only rows whose pause is
                // not -1. This is the same key used by the update and delete paths.
                sql = "SELECT cid,accid,uid,src1,src2,src3,des1,des2,des3,des4,des5,url,trackingurl,seid,ukey,pause,status,tag,createtime,updatetime " +
                                    " from {0} where cid={1} and accid={2} and pause<>-1 and src1=@src1 and src2=@src2 and seid=@seid";
                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), cid, accid);
                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@src1", dbValue(src1)),
                    new MySqlParameter("@src2", dbValue(src2)),
                    new MySqlParameter("@seid", dbValue(seid))
                };
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, parameters);
                // Only the first matching row is looked at. With no match, Read returns false and
                // neither branch runs. The result then keeps the constructor's code, and AddIdea
                // stops an item only when that code is FAIL.
                if (rd.Read())
                {
                    // rd[0] is the first selected column, cid, not a row count.
                    string count = rd[0].ToString();
                    int adCount = 0;
                    // For example, a matched row with cid 5 parses to 5, which is greater than 0,
                    // so the creative is reported as existing.
                    if (int.TryParse(count, out adCount))
                    {
                        if (adCount > 0)
                        {
                            opResult.code = OpResult.STATUS.FAIL;
                            opResult.failType = OpResult.FAIL_TYPE.IDEAEXIST;
                            opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                            // The reader is still on the matched row, so BuildIdea can copy that
                            // row into the result for the caller.
                            opResult.MyIdea = BuildIdea(rd);
                        }
                        else
                        {
                            // This branch is reached only when a row matched but its first column
                            // parsed to 0 or less.
                            opResult.code = OpResult.STATUS.SUCCESS;
                            //创意不存在时，不构造idea对象
                        }
                    }
                }
            }
            catch (Exception e)
            {
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                String errMsg = "[" + method + "] checkIdeaExist异常 ,sql=" + sql;
                Utility.log.Error(errMsg, e);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return opResult;
        }

        /// <summary>
        /// 添加创意
        /// </summary>
        /// <param name="ideaList"></param>
        /// <returns></returns>
        public List<IdeaOpResult> AddIdea(List<Idea> ideaList, int cid)
        {
            // The output has exactly one entry per input idea, in the same order, whichever step
            // ended that item.
            List<IdeaOpResult> addRetList = new List<IdeaOpResult>();
            // A null list throws at once, before any result is produced. An empty list returns an
            // empty result list.
            foreach (Idea idea in ideaList)
            {
                //先检查必要条件：1.单元是否存在，若存在跳至2；2.创意是否已经存在，若存在返回创意信息
                IdeaOpResult unitCheckResult = checkUnitExistWithSrc2(cid, idea.Accid, idea.Src1, idea.Src2);
                if (unitCheckResult.code == OpResult.STATUS.FAIL)
                {
                    addRetList.Add(unitCheckResult);
                }
                else
                {
                    // An existing live creative with the same key comes back as FAIL IDEAEXIST,
                    // with the stored row in MyIdea. No insert is tried for it.
                    IdeaOpResult ideaCheckResult = checkIdeaExist(cid, idea.Accid, idea.Src1, idea.Src2, idea.Des3, idea.SeId);
                    if (ideaCheckResult.code == OpResult.STATUS.FAIL)
                    {
                        addRetList.Add(ideaCheckResult);
                    }
                    else
                    {
                        // addIdeaSpecific never throws, so one item's database error is recorded
                        // in its result and the loop goes on.
                        IdeaOpResult addResult = addIdeaSpecific(cid, idea);
                        addRetList.Add(addResult);
                    }
                }
            }
            // Each step already closes the shared connection, so this is a final close after the
            // loop.
            closeMySqlConnection();
            return addRetList;
        }
      
		/// <summary>
        /// 执行Src3更新创意
		/// </summary>
		/// <param name="ideaInfo"></param>
		/// <returns></returns>
        public IdeaOpResult updateIdeaBySrc3(int cid, Idea ideaInfo)
		{
			// Unlike updateIdeaSpecific, this method can change src1, src2, adtype, imageurl,
			// width and height. It finds its row by src3 alone within the cid and accid.
			IdeaOpResult opResult = new IdeaOpResult(OpResult.OPER_TYPE.UPDATE);
			// A no-op assignment so every optional clause can be appended with a leading comma. If
			// no field is set, the statement still parses.
			string updateSql = "id=id";
            List<MySqlParameter> parameters = new List<MySqlParameter>();
			// Null string fields mean "leave unchanged". An empty string is written as empty,
			// except for SeId, where an empty value is also skipped.
			if (ideaInfo.Des1 != null)
			{
                // Each set field adds a "col=@col" fragment together with a parameter of the same
                // name. The fragment and the parameter must be added together, or the statement
                // and its parameters will not match.
                updateSql += ",des1=@des1";
                parameters.Add(new MySqlParameter("@des1", ideaInfo.Des1));
			}
			if (!string.IsNullOrEmpty(ideaInfo.SeId))
			{
				updateSql += ",seid=@seid";
                parameters.Add(new MySqlParameter("@seid", ideaInfo.SeId));
			}
			if (ideaInfo.Des2 != null)
			{
                updateSql += ",des2=@des2";
                parameters.Add(new MySqlParameter("@des2", ideaInfo.Des2));
			}
			if (ideaInfo.Des3 != null)
			{
                updateSql += ",des3=@des3";
                parameters.Add(new MySqlParameter("@des3", ideaInfo.Des3));
			}
			if (ideaInfo.Des4 != null)
			{
                updateSql += ",des4=@des4";
                parameters.Add(new MySqlParameter("@des4", ideaInfo.Des4));
			}
			if (ideaInfo.Des5 != null)
			{
                updateSql += ",des5=@des5";
                parameters.Add(new MySqlParameter("@des5", ideaInfo.Des5));
			}
			if (ideaInfo.Src1!= null)
			{
				 updateSql += ",src1=@src1";
                 parameters.Add(new MySqlParameter("@src1", ideaInfo.Src1));
			}
            if (ideaInfo.Src2 != null)
			{
				updateSql += ",src2=@src2";
                parameters.Add(new MySqlParameter("@src2", ideaInfo.Src2));
			}
			if (ideaInfo.Url != null)
			{
                updateSql += ",url=@url";
                parameters.Add(new MySqlParameter("@url", ideaInfo.Url));
			}
			if (ideaInfo.TrackingUrl != null)
			{
                updateSql += ",trackingurl=@trackingurl";
                parameters.Add(new MySqlParameter("@trackingurl", ideaInfo.TrackingUrl));
			}
			// Sentinels meaning "leave unchanged": -1 for Pause and Status, 0 for Tag, Adtype,
			// Width and Height, and DateTime.MinValue for times. With these sentinels a field
			// cannot be set to its sentinel value, so this method cannot soft-delete a row by
			// setting pause to -1.
			if (ideaInfo.Pause != -1)
			{
				// Integer fields are concatenated straight into the SQL text instead of being
				// passed as parameters. For example, Pause 0 adds ",pause=0".
				updateSql += ",pause=" + ideaInfo.Pause;
			}
			if (ideaInfo.Status != -1)
			{
				updateSql += ",status=" + ideaInfo.Status;
			}
			if (ideaInfo.Tag != 0)
			{
				updateSql += ",tag=" + ideaInfo.Tag;
			}
            if (ideaInfo.Adtype != 0) {
                updateSql += ",adtype=" + ideaInfo.Adtype;
            }
            if (ideaInfo.Imageurl != null) {
                updateSql += ",imageurl=@imageurl";
                parameters.Add(new MySqlParameter("@imageurl", ideaInfo.Imageurl));
            }
            if (ideaInfo.Width != 0) {
                updateSql += ",width=" + ideaInfo.Width;
            }
            if (ideaInfo.Height != 0) {
                updateSql += ",height=" + ideaInfo.Height;
            }
			// Trace: with only Des1 = "a" and Pause = 1 set, and every other field null or at its
			// sentinel, the SET text becomes "id=id,des1=@des1,pause=1". It carries one parameter.
			if (ideaInfo.UpdateTime != DateTime.MinValue)
			{
				updateSql += ",updatetime=@updatetime";
				parameters.Add(new MySqlParameter("@updatetime", ideaInfo.UpdateTime));
			}
			//更新数据库操作
            string sql = string.Empty;
            try
			{
                conn = getMySqlConnection(cid);
				// The WHERE clause has no pause filter, so rows already marked with pause -1 can
				// also be updated here.
				sql = "UPDATE {0} SET {1} WHERE cid={2} and accid={3}  and src3=@wsrc3 ";
				sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), updateSql, cid, ideaInfo.Accid);
                // The WHERE key gets a separate @wsrc3 name so it does not collide with SET
                // parameters.
                parameters.Add(new MySqlParameter("@wsrc3", dbValue(ideaInfo.Src3)));
                // The @wsrc3 parameter is added last, after all SET parameters. The whole list is
                // passed as one array.
                int ret = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parameters.ToArray());
				// If no row has this src3 under the cid and accid, no row is affected and the
				// result is FAIL with no fail type set.
				if (ret > 0)
				{
					opResult.code = OpResult.STATUS.SUCCESS;
				}
				else
				{
					opResult.code = OpResult.STATUS.FAIL;
				}
			}
			catch (Exception e)
			{
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
				String errMsg = "[" + method + "] updateIdeaSpecific创意异常,sql=" + sql;
				Utility.log.Error(errMsg, e);
				// Unlike the other write methods, this one rethrows after logging. On an error the
				// caller gets the exception, not the FAIL result built just above.
				throw e;
			}
			finally
			{
                // Runs after a rethrow as well, so the connection is closed on every path out of
                // the method.
                if (conn != null)
				conn.Close();
			}
			return opResult;
		}
        /// <summary>
        /// 执行更新创意
        /// </summary>
        /// <param name="ideaInfo"></param>
        /// <returns></returns>
        public IdeaOpResult updateIdeaSpecific(int cid, Idea ideaInfo)
        {
            // This builds its SET list in the same way as updateIdeaBySrc3, with the same sentinel
            // rules. It never changes src1, src2, adtype, imageurl, width or height, because those
            // columns form or sit beside the match key.
            IdeaOpResult opResult = new IdeaOpResult(OpResult.OPER_TYPE.UPDATE);
            string updateSql = "id=id";
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            if (ideaInfo.Des1 != null)
            {
                updateSql += ",des1=@des1";
                parameters.Add(new MySqlParameter("@des1", ideaInfo.Des1));
            }
            if (!string.IsNullOrEmpty(ideaInfo.SeId))
            {
                // SeId is also in the WHERE clause. When set, it is written back with the same
                // value it was matched on, so seid never changes through this method.
                updateSql += ",seid=@seid";
                parameters.Add(new MySqlParameter("@seid", ideaInfo.SeId));
            }
            if (ideaInfo.Des2 != null)
            {
                updateSql += ",des2=@des2";
                parameters.Add(new MySqlParameter("@des2", ideaInfo.Des2));
            }
            if (ideaInfo.Des3 != null)
            {
                updateSql += ",des3=@des3";
                parameters.Add(new MySqlParameter("@des3", ideaInfo.Des3));
            }
            if (ideaInfo.Des4 != null)
            {
                updateSql += ",des4=@des4";
                parameters.Add(new MySqlParameter("@des4", ideaInfo.Des4));
            }
            if (ideaInfo.Des5 != null)
            {
                updateSql += ",des5=@des5";
                parameters.Add(new MySqlParameter("@des5", ideaInfo.Des5));
            }
            if (ideaInfo.Url != null)
            {
                updateSql += ",url=@url";
                parameters.Add(new MySqlParameter("@url", ideaInfo.Url));
            }
            if (ideaInfo.TrackingUrl != null)
            {
                updateSql += ",trackingurl=@trackingurl";
                parameters.Add(new MySqlParameter("@trackingurl", ideaInfo.TrackingUrl));
            }
            if (ideaInfo.Pause != -1)
            {
                updateSql += ",pause=" + ideaInfo.Pause;
            }
            if (ideaInfo.Status != -1)
            {
                updateSql += ",status=" + ideaInfo.Status;
            }
            if (ideaInfo.Tag != 0)
            {
                updateSql += ",tag=" + ideaInfo.Tag;
            }
            // Only this method lets the create time be overwritten.
            if (ideaInfo.CreateTime != DateTime.MinValue)
            {
                updateSql += ",createtime=@createtime";
                parameters.Add(new MySqlParameter("@createtime", ideaInfo.CreateTime));
            }
            if (ideaInfo.UpdateTime != DateTime.MinValue)
            {
                updateSql += ",updatetime=@updatetime";
                parameters.Add(new MySqlParameter("@updatetime", ideaInfo.UpdateTime));
            }
            //更新数据库操作
            string sql = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                // The row is found by src1, src2 and seid, not by src3. src3 is used only for the
                // re-read after a success.
                sql = "UPDATE {0} SET {1} WHERE cid={2} and accid={3}  and src1=@wsrc1 and src2=@wsrc2 and seid=@wseid";
                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), updateSql, cid, ideaInfo.Accid);
                // The w-prefixed names keep the WHERE values apart from any SET parameter of the
                // same column, such as @seid.
                parameters.Add(new MySqlParameter("@wsrc1", dbValue(ideaInfo.Src1)));
                parameters.Add(new MySqlParameter("@wsrc2", dbValue(ideaInfo.Src2)));
                parameters.Add(new MySqlParameter("@wseid", dbValue(ideaInfo.SeId)));
                // ExecuteNonQuery reports the number of rows the UPDATE affected.
                int ret = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parameters.ToArray());
                if (ret > 0)
                {
                    opResult.code = OpResult.STATUS.SUCCESS;
                    // On success, the stored row is re-read so the caller gets values from the
                    // database rather than the input. This can be null if the row no longer
                    // matches, for example if its pause is -1.
                    opResult.MyIdea = GetIdeaBySrc3(cid, ideaInfo.Accid, ideaInfo.Src1, ideaInfo.Src2, ideaInfo.Src3);
                }
                else
                {
                    opResult.code = OpResult.STATUS.FAIL;
                }
            }
            catch (Exception e)
            {
                // GetIdeaBySrc3 runs inside this try and rethrows on error. So a failure in the
                // re-read after a successful update is also reported here as FAIL with
                // FAIL_TYPE.DB.
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                String errMsg = "[" + method + "] updateIdeaSpecific创意异常,sql=" + sql;
                Utility.log.Error(errMsg, e);
            }
            finally
            {
                // The re-read in GetIdeaBySrc3 has already closed conn on success. This second
                // close acts on the same object.
                if (conn != null)
                    conn.Close();
            }
            return opResult;
        }

        /// <summary>
        /// 检查创意存在
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="des3"></param>
        /// <returns></returns>
        private IdeaOpResult checkIdeaExistWithUpdateIdea(int cid, int accid, string src1, string src2, String des3, string seid)
        {
            // Uses validateIdeaSeid rather than the validateIdea used for adds. A FAIL from it is
            // returned unchanged, with no query run.
            IdeaOpResult validateResult = advancedOperator.validateIdeaSeid(des3, seid);
            if (validateResult.code == OpResult.STATUS.FAIL)
            {
                return validateResult;
            }
            // This has the reverse meaning of checkIdeaExist: finding the row gives SUCCESS, and
            // it must exist before an update or delete.
            IdeaOpResult opResult = new IdeaOpResult(OpResult.OPER_TYPE.CHECK);
            String sql = string.Empty;
            MySqlDataReader rd = null;
            try
            {
                conn = getMySqlConnection(cid);
                sql = "SELECT cid,accid,uid,src1,src2,src3,des1,des2,des3,des4,des5,url,trackingurl,seid,ukey,pause,status,tag,createtime,updatetime" +
                       " from {0} where cid={1} and accid={2} and pause<>-1 and src1=@src1 and src2=@src2 and seid=@seid";
                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), cid, accid);
                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@src1", dbValue(src1)),
                    new MySqlParameter("@src2", dbValue(src2)),
                    new MySqlParameter("@seid", dbValue(seid))
                };
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, parameters);
                // As in checkIdeaExist, rd[0] is the cid column. A matched row with a positive cid
                // gives SUCCESS and copies the row into MyIdea. With no row, neither branch runs
                // and MyIdea stays unset.
                if (rd.Read())
                {
                    string count = rd[0].ToString();
                    int adCount = 0;
                    if (int.TryParse(count, out adCount))
                    {
                        if (adCount > 0)
                        {
                            opResult.code = OpResult.STATUS.SUCCESS;
                            opResult.MyIdea = BuildIdea(rd);
                        }
                        else
                        {
                            // This is reached only when a row matched but its cid parsed to 0 or
                            // less.
                            opResult.code = OpResult.STATUS.FAIL;
                            opResult.failType = OpResult.FAIL_TYPE.IDEANOEXIST;
                            opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                String errMsg = "[" + method + "] checkIdeaExistWithUpdateIdea异常 ,sql=" + sql;
                Utility.log.Error(errMsg, e);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return opResult;
        }

        /// <summary>
        /// 更新创意
        /// </summary>
        /// <param name="ideaList"></param>
        /// <returns></returns>
        public List<IdeaOpResult> UpdateIdea(List<Idea> ideaList, int cid)
        {
            // Same item flow as AddIdea. The difference is that the idea must already exist, and
            // the write is updateIdeaSpecific.
            List<IdeaOpResult> updateRetList = new List<IdeaOpResult>();
            foreach (Idea idea in ideaList)
            {
                //先检查必要条件：1.单元是否存在，若存在跳至2；2.创意是否已经存在，若存在返回创意信息
                IdeaOpResult unitCheckResult = checkUnitExistWithSrc2(cid, idea.Accid, idea.Src1, idea.Src2);
                if (unitCheckResult.code == OpResult.STATUS.FAIL)
                {
                    updateRetList.Add(unitCheckResult);
                }
                else
                {
                    // Reaching the else branch below requires a result that is not FAIL. Only the
                    // SUCCESS branch of checkIdeaExistWithUpdateIdea fills MyIdea.
                    IdeaOpResult ideaCheckResult = checkIdeaExistWithUpdateIdea(cid, idea.Accid, idea.Src1, idea.Src2, idea.Des3, idea.SeId);
                    if (ideaCheckResult.code == OpResult.STATUS.FAIL)
                    {
                        updateRetList.Add(ideaCheckResult);
                    }
                    else
                    {
                        IdeaOpResult updateResult = null;
                        // src3 is taken from the stored row because callers identify the creative
                        // by src1, src2 and seid, while the re-read after the update needs src3.
                        idea.Src3 = ideaCheckResult.MyIdea.Src3;
                        // updateIdeaSpecific catches its own errors, so every item gets a result
                        // even when the database fails.
                        updateResult = updateIdeaSpecific(cid, idea);
                        updateRetList.Add(updateResult);
                    }
                }
            }
            // Because each step has already closed conn, this last close has nothing left open to
            // finish.
            closeMySqlConnection();
            return updateRetList;
        }

        /// <summary>
        /// 获取某单元下所有正常的创意
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <returns></returns>
        public List<Idea> GetIdeaByUnitId(int cid, int accid, String src1, String src2)
        {
            // Returns every live creative in the unit given by src1 and src2. The list is empty
            // when there are none. Errors are rethrown rather than returned in a result.
            List<Idea> ideaList = new List<Idea>();
            MySqlDataReader rd = null;
            string sql = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                sql = "SELECT cid,accid,uid,src1,src2,src3,des1,des2,des3,des4,des5,url,trackingurl,seid,ukey,pause,status,tag,createtime,updatetime "
                            + "FROM {0} WHERE cid={1} AND accid={2} AND pause<>-1 and src1=@src1 AND src2=@src2";

                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), cid, accid);
                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@src1", dbValue(src1)),
                    new MySqlParameter("@src2", dbValue(src2))
                };
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, parameters);
                // Each row goes through BuildIdea, so a row whose numeric or date columns fail to
                // parse stops the whole read with an exception.
                while (rd.Read())
                {
                    Idea idea = new Idea();
                    // The new Idea() is replaced at once by the object BuildIdea returns.
                    idea = BuildIdea(rd);
                    ideaList.Add(idea);
                }
            }
            catch (Exception e)
            {
                String errMsg = "[" + method + "] GetIdeaByUnitId异常,sql=" + sql;
                Utility.log.Error(errMsg, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                // The reader is closed first, then the shared connection, through the helper that
                // checks for null.
                closeMySqlConnection();
            }
            return ideaList;
        }

        /// <summary>
        /// 获取某单元下的一个创意
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <param name="src3"></param>
        /// <returns></returns>
        public Idea GetIdeaBySrc3(int cid, int accid, String src1, String src2, String src3)
        {
            // Returns null when no live row matches. If several rows share this key, only the
            // first one read is returned.
            Idea idea = null;
            MySqlDataReader rd = null;
            string sql = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                sql = "SELECT cid,accid,uid,src1,src2,src3,des1,des2,des3,des4,des5,url,trackingurl,seid,ukey,pause,status,tag,createtime,updatetime "
                            + "FROM {0} WHERE cid={1} AND accid={2} AND pause<>-1 and src1=@src1 and src2=@src2 and src3=@src3";

                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), cid, accid);
                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@src1", dbValue(src1)),
                    new MySqlParameter("@src2", dbValue(src2)),
                    new MySqlParameter("@src3", dbValue(src3))
                };
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, parameters);
                // Reads only one row; any further matching rows are ignored.
                if (rd.Read())
                {
                    idea = BuildIdea(rd);
                }
            }
            catch (Exception e)
            {
                String errMsg = "[" + method + "] GetIdeaBySrc3创意异常,sql=" + sql;
                Utility.log.Error(errMsg, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                // Closes the shared connection. When this method is called from
                // updateIdeaSpecific, that connection is also the caller's.
                conn.Close();
            }
            return idea;
        }

        /// <summary>
        /// 通过seid获取该客户下所有创意
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="seid"></param>
        /// <returns></returns>
        public List<Idea> GetIdeaBySeId(int cid, int accid, String seid)
        {
            // Returns all rows with this seid under the cid and accid. Since the query has no
            // pause filter, rows with pause -1 are included.
            List<Idea> ideaList = new List<Idea>();
            MySqlDataReader rd = null;
            // The SQL is built outside the try, so an error from the table-name lookup is not
            // logged here.
            string sql = "SELECT cid,accid,uid,src1,src2,src3,des1,des2,des3,des4,des5,url,trackingurl,seid,ukey,pause,status,tag,createtime,updatetime "
                            + "FROM {0} WHERE cid={1} AND accid={2} AND seid=@seid";
            // cid and accid are formatted into the SQL text, and only seid is passed as a
            // parameter.
            sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), cid, accid);
            MySqlParameter[] parameters = new MySqlParameter[]
            {
                new MySqlParameter("@seid", dbValue(seid))
            };
            try
            {
                conn = getMySqlConnection(cid);
                // The connection is opened only after the SQL and its parameters are ready.
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql, parameters);
                // Every row read is added, so the list is empty when no row matches.
                while (rd.Read())
                {
                    Idea idea = new Idea();
                    idea = BuildIdea(rd);
                    ideaList.Add(idea);
                }
            }
            catch (Exception e)
            {
                String errMsg = "[" + method + "] GetAllIdea创意异常,sql=" + sql;
                Utility.log.Error(errMsg, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }
                // Closes the shared connection without the null check used elsewhere.
                conn.Close();
            }
            return ideaList;
        }

        /// <summary>
        /// 根据rd构造Idea
        /// </summary>
        /// <param name="rd"></param>
        /// <returns></returns>
        public Idea BuildIdea(MySqlDataReader rd)
        {
            // Columns are read by name, so the reader must include all 20 listed columns. The
            // selects in this class list exactly these. adtype, imageurl, width and height are not
            // read, so they keep the defaults of a new Idea.
            Idea idea = new Idea();
            try
            {
                // Numbers are read as text and then parsed. A NULL numeric column gives an empty
                // string, and int.Parse throws on it.
                idea.Cid = int.Parse(rd["cid"].ToString());
                idea.Accid = int.Parse(rd["accid"].ToString());
                idea.Uid = int.Parse(rd["uid"].ToString());
                // A NULL text column becomes an empty string, not null, because DBNull.ToString
                // returns an empty string. Passing the built Idea to an update would then write
                // empty strings.
                idea.SeId = rd["seid"].ToString();
                idea.Src1 = rd["src1"].ToString();
                idea.Src2 = rd["src2"].ToString();
                idea.Src3 = rd["src3"].ToString();
                idea.Des1 = rd["des1"].ToString();
                idea.Des2 = rd["des2"].ToString();
                idea.Des3 = rd["des3"].ToString();
                idea.Des4 = rd["des4"].ToString();
                idea.Des5 = rd["des5"].ToString();
                idea.Ukey = rd["ukey"].ToString();
                idea.Url = rd["url"].ToString();
                idea.TrackingUrl = rd["trackingurl"].ToString();
                idea.Pause = int.Parse(rd["pause"].ToString());
                idea.Status = int.Parse(rd["status"].ToString());
                idea.Tag = int.Parse(rd["tag"].ToString());
                // Dates round-trip through their text form. DateTime.Parse reads that text in the
                // current culture.
                idea.CreateTime = DateTime.Parse(rd["createtime"].ToString());
                idea.UpdateTime = DateTime.Parse(rd["updatetime"].ToString());
            }
            catch (Exception e)
            {
                String errMsg = "[" + method + "] BuildIdea创意异常：";
                Utility.log.Error(errMsg, e);
                // Rethrows after logging, so each caller's own catch or finally still runs.
                throw e;
            }
            return idea;
        }

        /// <summary>
        /// 执行删除创意
        /// </summary>
        /// <param name="ideaInfo"></param>
        /// <returns></returns>
        private IdeaOpResult deleteIdeaSpecific(int cid, Idea ideaInfo)
        {
            // The result is tagged as an UPDATE operation, since the delete is carried out as an
            // UPDATE statement.
            IdeaOpResult opResult = new IdeaOpResult(OpResult.OPER_TYPE.UPDATE);
            // This is a soft delete: the row stays, but with pause set to -1 every filtered query
            // here treats it as gone.
            string updateSql = "id=id";
            updateSql += ",pause=-1";
            
			// The update time is the server's local clock.
			updateSql += ",updatetime=@updatetime";
           
            //更新数据库操作
            string sql = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                // The pause<>-1 filter makes deleting an already-deleted row affect zero rows,
                // which gives FAIL.
                sql = "UPDATE {0} SET {1} WHERE cid={2} and accid={3} and pause<>-1 and src1=@src1 and src2=@src2 and seid=@seid";
                sql = string.Format(sql, CidConfigHelper.GetTableName("AD_BASE.Idea", cid), updateSql, cid, ideaInfo.Accid);
                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@src1", dbValue(ideaInfo.Src1)),
                    new MySqlParameter("@src2", dbValue(ideaInfo.Src2)),
                    new MySqlParameter("@seid", dbValue(ideaInfo.SeId)),
                    new MySqlParameter("@updatetime", DateTime.Now)
                };
                // The @updatetime value is the current local time, taken when the parameters are
                // built.
                int ret = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, parameters);
                if (ret > 0)
                {
                    opResult.code = OpResult.STATUS.SUCCESS;
                }
                else
                {
                    // FAIL without a fail type means no row matched the key at the moment of the
                    // update.
                    opResult.code = OpResult.STATUS.FAIL;
                }
            }
            catch (Exception e)
            {
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                String errMsg = "[" + method + "] deleteIdeaSpecific异常,sql=" + sql;
                Utility.log.Error(errMsg, e);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            return opResult;
        }

        /// <summary>
        /// 删除创意列表
        /// </summary>
        /// <param name="ideaList"></param>
        /// <returns></returns>
        public List<IdeaOpResult> DeleteIdea(List<Idea> ideaList, int cid)
        {
            // Same checks and order as UpdateIdea. The creative must exist and be live before it
            // is marked deleted. Des3 is passed only for validation.
            List<IdeaOpResult> updateRetList = new List<IdeaOpResult>();
            foreach (Idea idea in ideaList)
            {
                //先检查必要条件：1.单元是否存在，若存在跳至2；2.创意是否已经存在，若存在返回创意信息
                IdeaOpResult unitCheckResult = checkUnitExistWithSrc2(cid, idea.Accid, idea.Src1, idea.Src2);
                if (unitCheckResult.code == OpResult.STATUS.FAIL)
                {
                    updateRetList.Add(unitCheckResult);
                }
                else
                {
                    // The row that checkIdeaExistWithUpdateIdea returns is not used here; only its
                    // code decides whether the delete runs.
                    IdeaOpResult ideaCheckResult = checkIdeaExistWithUpdateIdea(cid, idea.Accid, idea.Src1, idea.Src2, idea.Des3, idea.SeId);
                    if (ideaCheckResult.code == OpResult.STATUS.FAIL)
                    {
                        updateRetList.Add(ideaCheckResult);
                    }
                    else
                    {
                        //检验没问题，设Pause位-1
                        IdeaOpResult updateResult = deleteIdeaSpecific(cid, idea);
                        // deleteIdeaSpecific catches its own errors, so the loop goes on to the
                        // next item.
                        updateRetList.Add(updateResult);
                    }
                }
            }
            // A final close of the shared connection after all items are done.
            closeMySqlConnection();
            return updateRetList;
        }
    }
}
