/*
 * Stores, looks up and marks keyword rows for a given cid. It builds MySQL statements against
 * table names that CidConfigHelper resolves from "AD_BASE.AD3" for keywords and "AD_BASE.AD2" for
 * the rows checkUnitExistWithSrc2 counts. The batch methods AddKeyword, UpdateKeyword and
 * DeleteKeyword handle their list one keyword at a time: a unit check, then a keyword lookup, then
 * the write, adding exactly one KeywordOpResult per input in input order. Every method goes
 * through the single conn field, which is created once and closed at the end of each call.
 * Deletion never removes rows; it sets pause to -1, and the Get readers skip such rows through
 * pause<>-1.
 */
using System;
using System.Collections.Generic;
using FennoRix.Entity;
using FennoRix.Util;
using System.Data;
using MySql.Data.MySqlClient;
using MySQLPackage;


namespace FennoRix.Operation
{
    /// <summary>
    /// All methods of an instance share the conn field, so overlapping calls on one instance use
    /// the same connection object.
    /// </summary>
    public class KeywordOperator
    {

        /// <summary>
        /// Used only to validate src2 before the unit count query; a failed validation result from
        /// it is returned to the caller as it is.
        /// </summary>
        private AdvancedOperator advancedOperator = new AdvancedOperator();
        /// <summary>
        /// Set lazily by getMySqlConnection and never reset to null, so after the first call every
        /// method reuses this same object. Each method closes it in its finally block or through
        /// closeMySqlConnection.
        /// </summary>
        MySqlConnection conn = null;

        /// <summary>
        /// Creates the connection only while conn is null. The cid therefore matters only on that
        /// first creation: calls with cid 5 and then cid 8 both get back the object built for 5.
        /// </summary>
        private MySqlConnection getMySqlConnection(int cid)
        {
            if (conn == null)
            {
                // Created with ReadFlag.WRITE, so the read queries in this class go through the
                // same write connection as the inserts and updates.
                conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.WRITE, cid);
            }
            return conn;
        }

        /// <summary>
        /// Closes the connection but keeps the reference, so the next getMySqlConnection returns
        /// this same object rather than a new one. The null check makes this a no-op when no method
        /// has run yet.
        /// </summary>
        private void closeMySqlConnection()
        {
            if (conn != null)
            {
                conn.Close();
            }
        }

        private static MySqlParameter buildParameter(string name, string value)
        {
            return new MySqlParameter(name, value ?? string.Empty);
        }

        /// <summary>
        /// 新增关键词
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="keywordInfo"></param>
        /// <returns></returns>
        public KeywordOpResult addKeywordSpecific(int cid, Keyword keywordInfo)
        {
            // Inserts one keyword row. More than zero affected rows gives SUCCESS, with MyKeyword
            // set to the object passed in rather than a re-read row. Zero rows gives FAIL with no
            // failType or message. An exception gives a DB failure that is logged and not
            // rethrown, so callers see failures only through the result code.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.ADD);

            string sql = string.Empty;

            try
            {
                conn = getMySqlConnection(cid);

                // Only the text fields and the two times go in as parameters. Numbers, price and
                // miniprice are formatted into the SQL text.
                sql = string.Format("INSERT INTO {0}(cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime)values({1},{2},{3}, @seid, @src1, @src2, @src3,@des1,@des2,@des3,{4}, @ukey, @url,@trackingurl,'{5}','{6}',{7},{8},{9},{10},@createtime,@updatetime)",
                    CidConfigHelper.GetTableName("AD_BASE.AD3", cid),
                    cid,
                    keywordInfo.Accid,
                    keywordInfo.Uid,
                    (int)keywordInfo.MatchType,
                    keywordInfo.Price,
                    keywordInfo.MiniPrice,
                    keywordInfo.Pause,
                    keywordInfo.Status,
                    keywordInfo.Qs,
                    keywordInfo.Tag
                    );

                // Text values go through buildParameter, so nulls become ''. The two times are
                // bound as given, so a DateTime.MinValue CreateTime is sent unchanged.
                MySqlParameter[] insertParameters = new MySqlParameter[] {
                    buildParameter("@seid", keywordInfo.SeId),
                    buildParameter("@src1", keywordInfo.Src1),
                    buildParameter("@src2", keywordInfo.Src2),
                    buildParameter("@src3", keywordInfo.Src3),
                    buildParameter("@des1", keywordInfo.Des1),
                    buildParameter("@des2", keywordInfo.Des2),
                    buildParameter("@des3", keywordInfo.Des3),
                    buildParameter("@ukey", keywordInfo.Ukey),
                    buildParameter("@url", keywordInfo.Url),
                    buildParameter("@trackingurl", keywordInfo.TrackingUrl),
                    new MySqlParameter("@createtime", keywordInfo.CreateTime),
                    new MySqlParameter("@updatetime", keywordInfo.UpdateTime)
                };

                int rows = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, insertParameters);
                // ExecuteNonQuery reports affected rows; a successful single-row insert gives 1.
                if (rows > 0)
                {
                    opResult.code = OpResult.STATUS.SUCCESS;
                    opResult.MyKeyword = keywordInfo;
                }
                else
                {
                    opResult.code = OpResult.STATUS.FAIL;
                }
            }
            catch (Exception e)
            {
                // The exception is swallowed here, so a database error during a batch add shows up
                // only as this result in the list, and the loop goes on to the next keyword.
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                // The log line includes the class tag from method and the SQL text with its
                // formatted numbers, but not the bound parameter values.
                string msg = "[" + method + "] addKeywordSpecific关键词异常.sql=" + sql;
                Utility.log.Error(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return opResult;
        }
        /// <summary>
        /// 检查推广单元
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <returns></returns>
        private KeywordOpResult checkUnitExistWithSrc2(int cid, int accid, string src1, string src2)
        {

            // Validation of src2 runs before any database access. If it fails, that result, built
            // by AdvancedOperator, is returned and no query runs. Otherwise the method counts rows
            // in the AD2-resolved table matching cid, accid, src1 and src2, and a count above zero
            // means the unit exists.
            KeywordOpResult checkResult = advancedOperator.validateUnitSrc2Keyword(src2);
            if (checkResult.code == OpResult.STATUS.FAIL)
            {
                return checkResult;
            }


            // If no row is read or the count text does not parse, code is never assigned here and
            // keeps whatever the KeywordOpResult constructor set; callers only test for FAIL.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.CHECK);

            string sql = string.Empty;
            MySqlDataReader rd = null;
            try
            {
                conn = getMySqlConnection(cid);
                sql = string.Format("select count(*) from {0} where cid={1} and accid={2} and src1=@src1 and src2=@src2",
                    CidConfigHelper.GetTableName("AD_BASE.AD2", cid), cid, accid);
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql,
                    new MySqlParameter[] { buildParameter("@src1", src1), buildParameter("@src2", src2) });
                if (rd.Read())
                {
                    // Reading through ToString and int.TryParse works whatever integer type the
                    // driver boxes count(*) as. A count of 3 becomes "3", then 3, then SUCCESS; a
                    // count of 0 becomes UNITNOEXIST.
                    string num = rd[0].ToString();
                    int count = 0;
                    if (int.TryParse(num, out count))
                    {
                        if (count > 0)
                        {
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
                // A database error is reported as FAIL with failType DB, which the batch callers
                // treat the same as a missing unit: the keyword is skipped.
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                string msg = "[" + method + "] checkUnitExistWithSrc2异常 ,sql=" + sql;
                Utility.log.Error(msg, e);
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
        /// 检查关键词是否重复存在
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <param name="des3"></param>
        /// <returns></returns>
        private KeywordOpResult checkKeywordExist(int cid, int accid, string src1, string src2, string des3)
        {
            // Duplicate check used by AddKeyword. SUCCESS means no row exists with this cid,
            // accid, src1, src2 and des3. A found row gives FAIL with KEYWORDEXIST and carries the
            // stored keyword. The query has no pause filter, so a row already marked pause=-1 also
            // blocks the add.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.CHECK);

            string sql = string.Empty;
            MySqlDataReader rd = null;
            try
            {
                conn = getMySqlConnection(cid);
                // Ordering by pause ascending, then by newest createtime, decides which row is
                // reported. With stored rows of pause -1 and pause 1, the pause -1 row is
                // returned; among equal pause values the most recent createtime wins.
                sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime from {0} where cid={1} and accid={2} and src1=@src1 and src2=@src2 and des3=@des3 order by pause,createtime DESC limit 1",
                    CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid, accid);


                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql,
                    new MySqlParameter[] { buildParameter("@src1", src1), buildParameter("@src2", src2), buildParameter("@des3", des3) });
                // Only the first row is read, so BuildKeyword is run on exactly the row chosen by
                // the ORDER BY and LIMIT 1.
                if (rd.Read())
                {
                    opResult.code = OpResult.STATUS.FAIL;
                    opResult.failType = OpResult.FAIL_TYPE.KEYWORDEXIST;
                    opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                    // BuildKeyword can throw on a column it cannot parse. That lands in the catch
                    // below and turns the result into a DB failure instead of KEYWORDEXIST.
                    opResult.MyKeyword = BuildKeyword(rd);
                }
                else
                {
                    opResult.code = OpResult.STATUS.SUCCESS;
                }
            }
            catch (Exception e)
            {
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                string msg = "[" + method + "] checkKeywordExist异常 ,sql=" + sql;
                Utility.log.Error(msg, e);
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
        /// 批量新增关键词
        /// </summary>
        /// <param name="keywordList"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        public List<KeywordOpResult> AddKeyword(List<Keyword> keywordList, int cid)
        {

            // Runs the add pipeline per keyword: unit check, duplicate check, insert. A failed
            // check's own result goes into the list and the keyword is skipped. For three keywords
            // where the second's unit is missing, the list holds [add result, unit-check FAIL, add
            // result]. An empty list gives an empty result, and a null list throws at the foreach.
            List<KeywordOpResult> opResult = new List<KeywordOpResult>();

            //逐个检查推广单元是否存在，检查关键词是否已经存在，如果是，设为状态为失败。
            foreach (Keyword k in keywordList)
            {
                //检查推广单元
                KeywordOpResult unitCheckResult = checkUnitExistWithSrc2(cid, k.Accid, k.Src1, k.Src2);
                // The unit check comes first, so a missing unit or an invalid src2 is reported
                // before any keyword query runs for that entry.
                if (unitCheckResult.code == OpResult.STATUS.FAIL)
                {
                    opResult.Add(unitCheckResult);
                    continue;
                }

                //检查关键词是否已经存在
                KeywordOpResult keywordCheckResult = checkKeywordExist(cid, k.Accid, k.Src1, k.Src2, k.Des3);
                // For a duplicate, the result carries the existing row in MyKeyword, so the caller
                // can see which stored keyword blocked the insert.
                if (keywordCheckResult.code == OpResult.STATUS.FAIL)
                {
                    opResult.Add(keywordCheckResult);
                    continue;
                }

                KeywordOpResult addResult = addKeywordSpecific(cid, k);
                opResult.Add(addResult);
            }

            // Each helper already closed conn in its own finally; this closes it once more after
            // the loop and also covers an empty input list.
            closeMySqlConnection();
            return opResult;
        }
        /// <summary>
        /// 更新凤巢端收集的关键词信息，包括匹配模式等
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="keywordInfo"></param>
        /// <returns></returns>
        public KeywordOpResult updateKeywordBySrc3(int cid, Keyword keywordInfo)
        {
            // Updates the rows found by cid, accid and src3, changing only the fields that hold a
            // non-sentinel value. Unlike updateKeywordSpecific, it can rewrite src1 and src2,
            // always writes price and miniprice, never touches createtime, and has no pause
            // filter. Zero affected rows gives FAIL without failType. An exception is logged and
            // then rethrown, so the DB-failure result set in the catch never reaches the caller.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.UPDATE);

            List<MySqlParameter> parameters = new List<MySqlParameter>();
            // "id=id" assigns a column to itself, which lets every optional column be appended as
            // ",col=..." and keeps SET valid when nothing optional is given. With every field at
            // its sentinel the clause becomes "id=id,price=P,miniprice=M".
            string sql = "id=id";
            // A null text field leaves its column unchanged, while an empty string is written as
            // '', so passing "" clears the column.
            if (keywordInfo.Des1 != null)
            {
                sql += ",des1=@setDes1";
                parameters.Add(buildParameter("@setDes1", keywordInfo.Des1));
            }
            if (keywordInfo.Des2 != null)
            {
                sql += ",des2=@setDes2";
                parameters.Add(buildParameter("@setDes2", keywordInfo.Des2));
            }
            if (keywordInfo.Des3 != null)
            {
                sql += ",des3=@setDes3";
                parameters.Add(buildParameter("@setDes3", keywordInfo.Des3));
            }
            if (keywordInfo.Src1 != null)
            {
                sql += ",src1=@setSrc1";
                parameters.Add(buildParameter("@setSrc1", keywordInfo.Src1));
            }
            if (keywordInfo.Src2 != null)
            {
                sql += ",src2=@setSrc2";
                parameters.Add(buildParameter("@setSrc2", keywordInfo.Src2));
            }
            // SeId is checked with IsNullOrEmpty, so an empty SeId also leaves seid unchanged;
            // this method cannot clear seid.
            if (!string.IsNullOrEmpty(keywordInfo.SeId))
            {
                sql += ",seid=@setSeid";
                parameters.Add(buildParameter("@setSeid", keywordInfo.SeId));
            }
            if (keywordInfo.MatchType != Keyword.MATCH_TYPE.UNKNOWN)
            {
                sql += ",matchtype=" + (int)keywordInfo.MatchType;
            }
            if (keywordInfo.Url != null)
            {
                sql += ",url=@setUrl";
                parameters.Add(buildParameter("@setUrl", keywordInfo.Url));
            }
            if (keywordInfo.TrackingUrl != null)
            {
                sql += ",trackingurl=@setTrackingUrl";
                parameters.Add(buildParameter("@setTrackingUrl", keywordInfo.TrackingUrl));
            }
            // Price and MiniPrice are always written, formatted into the text by float-to-string
            // conversion under the current culture; a price of 1.5 adds ",price=1.5", and a 0 is
            // stored as 0.
            sql += ",price=" + keywordInfo.Price;
            sql += ",miniprice=" + keywordInfo.MiniPrice;
            // These sentinels mean "leave unchanged": Pause -1001, Status -1, Qs 0 and Tag 0,
            // together with MatchType UNKNOWN and UpdateTime DateTime.MinValue. Qs and Tag
            // therefore cannot be set to 0 here, while pause can be set to -1.
            if (keywordInfo.Pause != -1001)
            {
                sql += ",pause=" + keywordInfo.Pause;
            }
            if (keywordInfo.Status != -1)
            {
                sql += ",status=" + keywordInfo.Status;
            }
            if (keywordInfo.Qs != 0)
            {
                sql += ",qs=" + keywordInfo.Qs;
            }
            if (keywordInfo.Tag != 0)
            {
                sql += ",tag=" + keywordInfo.Tag;
            }
            if (keywordInfo.Ukey != null)
            {
                sql += ",ukey=@setUkey";
                parameters.Add(buildParameter("@setUkey", keywordInfo.Ukey));
            }

            if (keywordInfo.UpdateTime != DateTime.MinValue)
            {
                sql += ",updatetime=@updatetime";
                parameters.Add(new MySqlParameter("@updatetime", keywordInfo.UpdateTime));
            }

            string sqlUpdate = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                sqlUpdate = string.Format("UPDATE {0} SET {1} WHERE cid={2} and accid={3} and  src3=@src3 ",
                                 CidConfigHelper.GetTableName("AD_BASE.AD3", cid), sql, cid, keywordInfo.Accid);
                // @src3 feeds only the WHERE clause. The set values use @set* names, so a column
                // could be both assigned and matched without a name clash.
                parameters.Add(buildParameter("@src3", keywordInfo.Src3));

                // Every row with this cid, accid and src3 is updated, and the count reflects all
                // of them; any count above zero is SUCCESS.
                int count = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sqlUpdate, parameters.ToArray());
                if (count > 0)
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
                string msg = "[" + method + "] updateKeywordSpecific关键词异常,sql=" + sqlUpdate;
                Utility.log.Error(msg, e);
                // Rethrowing means callers must catch. The code, failType and message set just
                // above are not seen by the caller.
                throw e;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return opResult;
        }
        /// <summary>
        /// 修改关键词
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="keywordInfo"></param>
        /// <returns></returns>
        private KeywordOpResult updateKeywordSpecific(int cid, Keyword keywordInfo, bool queryBySeid)
        {
            // Updates one non-deleted keyword in a unit, keyed by seid, src3 or des3, then
            // re-reads it. Text fields follow the same null-means-unchanged rule as
            // updateKeywordBySrc3. Here, though, price and miniprice are skipped when 0,
            // createtime can be set, and src1 and src2 are only matched, never written. Exceptions
            // are logged and returned as a DB failure, not rethrown.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.UPDATE);
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            string sql = "id=id";
            if (keywordInfo.Des1 != null)
            {
                sql += ",des1=@setDes1";
                parameters.Add(buildParameter("@setDes1", keywordInfo.Des1));
            }
            if (keywordInfo.Des2 != null)
            {
                sql += ",des2=@setDes2";
                parameters.Add(buildParameter("@setDes2", keywordInfo.Des2));
            }
            if (keywordInfo.Des3 != null)
            {
                sql += ",des3=@setDes3";
                parameters.Add(buildParameter("@setDes3", keywordInfo.Des3));
            }
            if (!string.IsNullOrEmpty(keywordInfo.SeId))
            {
                sql += ",seid=@setSeid";
                parameters.Add(buildParameter("@setSeid", keywordInfo.SeId));
            }
            if (keywordInfo.MatchType != Keyword.MATCH_TYPE.UNKNOWN)
            {
                sql += ",matchtype=" + (int)keywordInfo.MatchType;
            }
            if (keywordInfo.Url != null)
            {
                sql += ",url=@setUrl";
                parameters.Add(buildParameter("@setUrl", keywordInfo.Url));
            }
            if (keywordInfo.TrackingUrl != null)
            {
                sql += ",trackingurl=@setTrackingUrl";
                parameters.Add(buildParameter("@setTrackingUrl", keywordInfo.TrackingUrl));
            }
            // Zero means "leave price unchanged" on this path, so a price cannot be set to 0 here;
            // updateKeywordBySrc3 always writes it.
            if (keywordInfo.Price != 0)
            {
                sql += ",price=" + keywordInfo.Price;
            }
            if (keywordInfo.MiniPrice != 0)
            {
                sql += ",miniprice=" + keywordInfo.MiniPrice;
            }
            if (keywordInfo.Pause != -1001)
            {
                sql += ",pause=" + keywordInfo.Pause;
            }
            if (keywordInfo.Status != -1)
            {
                sql += ",status=" + keywordInfo.Status;
            }
            if (keywordInfo.Qs != 0)
            {
                sql += ",qs=" + keywordInfo.Qs;
            }
            if (keywordInfo.Tag != 0)
            {
                sql += ",tag=" + keywordInfo.Tag;
            }
            if (keywordInfo.Ukey != null)
            {
                sql += ",ukey=@setUkey";
                parameters.Add(buildParameter("@setUkey", keywordInfo.Ukey));
            }

            // Setting createtime is possible only here. Leaving CreateTime at DateTime.MinValue
            // keeps the stored value.
            if (keywordInfo.CreateTime != DateTime.MinValue)
            {
                sql += ",createtime=@createtime";
                parameters.Add(new MySqlParameter("@createtime", keywordInfo.CreateTime));
            }
            if (keywordInfo.UpdateTime != DateTime.MinValue)
            {
                sql += ",updatetime=@updatetime";
                parameters.Add(new MySqlParameter("@updatetime", keywordInfo.UpdateTime));
            }

            string sqlUpdate = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                // pause<>-1 keeps rows marked deleted out of the update even when they match every
                // key field.
                sqlUpdate = string.Format("UPDATE {0} SET {1} WHERE cid={2} and accid={3} and pause<>-1 and src1=@src1 and src2=@src2 ",
                                 CidConfigHelper.GetTableName("AD_BASE.AD3", cid), sql, cid, keywordInfo.Accid);
                parameters.Add(buildParameter("@src1", keywordInfo.Src1));
                parameters.Add(buildParameter("@src2", keywordInfo.Src2));

                // After a byseid lookup, UpdateKeyword passes true and the row is matched on
                // @seid. Otherwise a non-empty Src3 matches on src3, and an empty Src3 falls back
                // to des3 among rows with null or empty seid. Because UpdateKeyword copies the
                // stored src3 into the keyword first, a stored src3 of "k1" takes the src3 branch,
                // and only an empty stored src3 reaches des3.
                if (queryBySeid)
                {
                    sqlUpdate += " and seid=@seid";
                    parameters.Add(buildParameter("@seid", keywordInfo.SeId));
                }
                else if (!string.IsNullOrEmpty(keywordInfo.Src3))
                {
                    sqlUpdate += " and src3=@src3";
                    parameters.Add(buildParameter("@src3", keywordInfo.Src3));
                }
                else
                {
                    // On this branch a non-null Des3 is both assigned through @setDes3 and matched
                    // through @des3 with the same value, so the matched row keeps its des3.
                    sqlUpdate += " and des3=@des3 and (seid is null or seid='')";
                    parameters.Add(buildParameter("@des3", keywordInfo.Des3));
                }

                int count = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sqlUpdate, parameters.ToArray());
                if (count > 0)
                {
                    opResult.code = OpResult.STATUS.SUCCESS;
                    // The re-read keys on keywordInfo.Src3. On the des3 branch that value is null
                    // or empty, so the lookup matches src3='' and returns the first such
                    // non-deleted row in the unit, or null. GetKeywordBySrc3 rethrows its errors,
                    // and the catch below turns them into a DB-failure result even though the
                    // update already ran.
                    opResult.MyKeyword = GetKeywordBySrc3(cid, keywordInfo.Accid, keywordInfo.Src1, keywordInfo.Src2, keywordInfo.Src3);
                }
                else
                {
                    opResult.code = OpResult.STATUS.FAIL;
                    // Zero affected rows is reported with failType DB but no errorMsg, unlike the
                    // exception path.
                    opResult.failType = OpResult.FAIL_TYPE.DB;
                }
            }
            catch (Exception e)
            {
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                string msg = "[" + method + "] updateKeywordSpecific关键词异常,sql=" + sqlUpdate;
                Utility.log.Error(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return opResult;
        }
        /// <summary>
        /// 检查关键词是否存在，为修改关键词设计
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <param name="des3"></param>
        /// <param name="src3"></param>
        /// <param name="seid"></param>
        /// <returns></returns>
        private KeywordOpResult checkKeywordExistWithUpdateKeyword(int cid, int accid, string src1, string src2, string des3, string src3, string seid)
        {
            // Looks up the keyword to change or delete: first by src3, then by seid, then by des3
            // among rows without a seid. It records in returnMsg which update route applies,
            // "byseid" or "bydes3". A found row gives SUCCESS with MyKeyword set; no row gives
            // FAIL with KEYWORDNOEXIST. None of the queries filters on pause, so rows marked -1
            // are found too.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.CHECK);

            string sql = string.Empty;
            MySqlDataReader rd = null;
            try
            {
                conn = getMySqlConnection(cid);

                // Lookup priority is src3, then seid, then des3. The src3 branch reports
                // "bydes3", so a keyword found by src3 is later updated through the non-seid
                // path, which matches on its src3.
                if (!string.IsNullOrEmpty(src3))
                {
                    // The src3 query has no ORDER BY or LIMIT. Only the first row the reader
                    // returns is used, and SQL does not define which row that is when several
                    // match.
                    sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime from {0} where cid={1} and accid={2} and src1=@src1 and src2=@src2 and src3=@src3",
                        CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid, accid);

                    opResult.returnMsg = "bydes3";
                }
                else if (!string.IsNullOrEmpty(seid))
                {
                    // When several rows share one seid, ordering by pause and then createtime DESC
                    // picks a pause -1 row ahead of others, and the newest row among equal pause
                    // values.
                    sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime from {0} where cid={1} and accid={2} and src1=@src1 and src2=@src2 and seid=@seid order by pause,createtime DESC limit 1",
                        CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid, accid);

                    opResult.returnMsg = "byseid";
                }
                else if (!string.IsNullOrEmpty(des3))
                {
                    sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime from {0} where cid={1} and accid={2} and src1=@src1 and src2=@src2 and des3=@des3 and (seid is null or seid='') order by pause,createtime DESC limit 1",
                       CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid, accid);

                    opResult.returnMsg = "bydes3";
                }

                // If src3, seid and des3 are all null or empty, no branch runs: sql is still the
                // empty string and returnMsg is unset. All five parameters are bound every time,
                // so one array serves whichever text was built.
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql,
                    new MySqlParameter[] { buildParameter("@src1", src1), buildParameter("@src2", src2), buildParameter("@src3", src3), buildParameter("@seid", seid), buildParameter("@des3", des3) });
                // Only the first row is read and built; any further matches are ignored.
                if (rd.Read())
                {
                    opResult.code = OpResult.STATUS.SUCCESS;
                    opResult.MyKeyword = BuildKeyword(rd);
                }
                else
                {
                    opResult.code = OpResult.STATUS.FAIL;
                    opResult.failType = OpResult.FAIL_TYPE.KEYWORDNOEXIST;
                    opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                }
            }
            catch (Exception e)
            {
                opResult.code = OpResult.STATUS.FAIL;
                opResult.failType = OpResult.FAIL_TYPE.DB;
                opResult.errorMsg = OpResult.GetErrorMsgByFailCode(opResult.failType);
                string msg = "[" + method + "] checkKeywordExistWithUpdateKeyword异常 ,sql=" + sql;
                Utility.log.Error(msg, e);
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
        /// 批量修改关键词
        /// </summary>
        /// <param name="keywordList"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        public List<KeywordOpResult> UpdateKeyword(List<Keyword> keywordList, int cid)
        {
            // Runs the update pipeline per keyword: unit check, lookup through
            // checkKeywordExistWithUpdateKeyword, then updateKeywordSpecific on the route the
            // lookup reported. The list gets one result per input keyword, in order, and a failed
            // check's result takes the place of an update result.
            List<KeywordOpResult> opResult = new List<KeywordOpResult>();
            foreach (Keyword k in keywordList)
            {
                //检查推广单元，防止更新到非本推广计划的关键词
                KeywordOpResult unitCheckResult = checkUnitExistWithSrc2(cid, k.Accid, k.Src1, k.Src2);
                // Because the unit check uses the keyword's own accid, src1 and src2, a keyword
                // whose unit fails here is never looked up or updated.
                if (unitCheckResult.code == OpResult.STATUS.FAIL)
                {
                    opResult.Add(unitCheckResult);
                    continue;
                }

                //检查关键词是否已经存在
                KeywordOpResult keywordCheckResult = checkKeywordExistWithUpdateKeyword(cid, k.Accid, k.Src1, k.Src2, k.Des3, k.Src3, k.SeId);
                if (keywordCheckResult.code == OpResult.STATUS.FAIL)
                {
                    opResult.Add(keywordCheckResult);
                    continue;
                }
                KeywordOpResult updateResult = null;
                // Overwrites the caller's object with the stored src3, so after the call each
                // updated input carries the src3 of the row that was found. The update and its
                // re-read then key on that value, and a NULL src3 column comes back from
                // BuildKeyword as "".
                k.Src3 = keywordCheckResult.MyKeyword.Src3;
                // Only the seid lookup selects the seid update path. Both the src3 and des3
                // lookups use the other path, which matches on src3 when it is known.
                if (keywordCheckResult.returnMsg == "byseid")
                {
                    updateResult = updateKeywordSpecific(cid, k, true);

                }
                else
                {
                    updateResult = updateKeywordSpecific(cid, k, false);
                }
                opResult.Add(updateResult);
            }
            // Each helper has already closed conn in its own finally; this final close also covers
            // an empty list.
            closeMySqlConnection();
            return opResult;
        }

        /// <summary>
        /// 通过src3获取关键词信息
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="src3"></param>
        /// <returns></returns>
        public Keyword GetKeywordBySrc3(int cid, int accid, string src1, string src2, string src3)
        {
            // Returns the first non-deleted row matching cid, accid, src1, src2 and src3, or null
            // when there is none. Errors are logged and rethrown, and the finally closes conn
            // through closeMySqlConnection.
            Keyword k = null;

            MySqlDataReader rd = null;

            string sql = string.Empty;

            try
            {
                conn = getMySqlConnection(cid);
                sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime FROM {0} WHERE cid={1} AND accid={2} AND pause<>-1 and src1=@src1 AND src2=@src2 and src3=@src3",
                                CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid, accid);
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql,
                    new MySqlParameter[] { buildParameter("@src1", src1), buildParameter("@src2", src2), buildParameter("@src3", src3) });
                if (rd.Read())
                {
                    k = BuildKeyword(rd);
                }
            }
            catch (Exception e)
            {
                string msg = "[" + method + "] GetKeywordBySrc3关键词异常,sql=" + sql;
                Utility.log.Error(msg, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }

                this.closeMySqlConnection();
            }
            return k;
        }
        /// <summary>
        /// 通过src3获取关键词信息
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="src3"></param>
        /// <returns></returns>
        public Keyword GetKeywordInfoBySrc3(int cid, string src3)
        {
            // Looks up by cid and src3 alone, without accid, src1 or src2. When a src3 value
            // repeats across those, whichever row the reader returns first is the one built; the
            // result is null when no non-deleted row matches.
            Keyword k = null;

            MySqlDataReader rd = null;

            string sql = string.Empty;

            try
            {
                conn = getMySqlConnection(cid);
                sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime FROM {0} WHERE cid={1} AND pause<>-1 and src3=@src3",
                                CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid);
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql,
                    new MySqlParameter[] { buildParameter("@src3", src3) });
                if (rd.Read())
                {
                    k = BuildKeyword(rd);
                }
            }
            catch (Exception e)
            {
                string msg = "[" + method + "] GetKeywordInfoBySrc3关键词异常,sql=" + sql;
                Utility.log.Error(msg, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }

                this.closeMySqlConnection();
            }
            return k;
        }

        /// <summary>
        /// 通过3级URL判断,编辑关键词时用到
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="des3"></param>
        /// <returns></returns>
        public Keyword GetKeywordByDes3(int cid, int accid, string src1, string src2, string des3)
        {
            // Returns the first non-deleted row in the unit with this des3, or null. There is no
            // ordering, so among several matches any one may come back. Unlike the des3 lookup in
            // checkKeywordExistWithUpdateKeyword, it does not exclude rows that have a seid.
            Keyword k = null;

            MySqlDataReader rd = null;

            string sql = string.Empty;

            try
            {
                conn = getMySqlConnection(cid);
                sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime FROM {0} WHERE cid={1} AND accid={2} AND pause<>-1 and src1=@src1 AND src2=@src2 and des3=@des3",
                                CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid, accid);
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql,
                    new MySqlParameter[] { buildParameter("@src1", src1), buildParameter("@src2", src2), buildParameter("@des3", des3) });
                if (rd.Read())
                {
                    k = BuildKeyword(rd);
                }
            }
            catch (Exception e)
            {
                string msg = "[" + method + "] GetKeywordByDes3关键词异常,sql=" + sql;
                Utility.log.Error(msg, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }

                this.closeMySqlConnection();
            }
            return k;
        }

        /// <summary>
        /// 获取推广单元下所有关键词信息
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="accid"></param>
        /// <param name="src1"></param>
        /// <param name="src2"></param>
        /// <returns></returns>
        public List<Keyword> GetKeywordByUnitId(int cid, int accid, string src1, string src2)
        {
            // Collects every non-deleted keyword for cid, accid, src1 and src2, one Keyword per
            // row in reader order, and returns an empty list when none match. A row that
            // BuildKeyword cannot parse aborts the whole call, with the exception rethrown after
            // logging.
            List<Keyword> lstKeywords = new List<Keyword>();
            MySqlDataReader rd = null;

            string sql = string.Empty;

            try
            {
                conn = getMySqlConnection(cid);
                sql = string.Format("SELECT cid,accid,uid,seid,src1,src2,src3,des1,des2,des3,matchtype,ukey,url,trackingurl,price,miniprice,pause,status,qs,tag,createtime,updatetime FROM {0} WHERE cid={1} AND accid={2} AND pause<>-1 and src1=@src1 AND src2=@src2",
                                CidConfigHelper.GetTableName("AD_BASE.AD3", cid), cid, accid);
                rd = MySqlHelperBase.ExcuteReader(conn, CommandType.Text, sql,
                    new MySqlParameter[] { buildParameter("@src1", src1), buildParameter("@src2", src2) });

                while (rd.Read())
                {
                    Keyword k = new Keyword();
                    k = BuildKeyword(rd);
                    lstKeywords.Add(k);
                }
            }
            catch (Exception e)
            {
                string msg = "[" + method + "] GetAllKeyword关键词异常,sql=" + sql;
                Utility.log.Error(msg, e);
                throw e;
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }

                this.closeMySqlConnection();
            }

            return lstKeywords;
        }

        /// <summary>
        /// 安装感知服务那边的策划修改，删除关键词改为不做物理删除，直接将状态置为-1
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="src3"></param>
        /// <returns></returns>
        public KeywordOpResult DeleteKeywordBySrc3(int cid, string src3)
        {
            // Marks rows instead of removing them: sets pause to -1 and stamps updatetime on every
            // row with this cid and src3, across all accid values and without checking the current
            // pause. At least one affected row gives SUCCESS, none gives FAIL without failType,
            // and exceptions are rethrown after logging.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.DELETE);

            string sql = "id=id";
            sql += ",pause=-1";
            // The timestamp comes from the application clock's local time.
            sql += ",updatetime=@updatetime";


            string sqlDelete = string.Empty;

            try
            {
                conn = getMySqlConnection(cid);
                // The WHERE has only cid and src3, so a src3 shared by rows under different accid
                // or unit values marks all of them.
                sqlDelete = string.Format("UPDATE {0} SET {1} WHERE cid={2} and src3=@src3",
                                 CidConfigHelper.GetTableName("AD_BASE.AD3", cid), sql, cid);

                int count = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sqlDelete,
                    new MySqlParameter[] { buildParameter("@src3", src3), new MySqlParameter("@updatetime", DateTime.Now) });
                if (count > 0)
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
                string msg = "[" + method + "] deleteKeywordSpecific关键词异常,sql=" + sqlDelete;
                Utility.log.Error(msg, e);
                throw e;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }


            return opResult;
        }

        //激活关键词
        public KeywordOpResult ActiveKeywordBySrc3(int cid, string src3)
        {
            // Reverses DeleteKeywordBySrc3: sets pause to 1 and stamps updatetime on every row
            // with this cid and src3, including rows marked -1, which makes them visible again to
            // the pause<>-1 readers. The result is created with OPER_TYPE.DELETE, the same type
            // the delete methods use.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.DELETE);

            string sql = "id=id";
            sql += ",pause=1";
            sql += ",updatetime=@updatetime";


            string sqlDelete = string.Empty;

            try
            {
                conn = getMySqlConnection(cid);
                sqlDelete = string.Format("UPDATE {0} SET {1} WHERE cid={2} and src3=@src3",
                                 CidConfigHelper.GetTableName("AD_BASE.AD3", cid), sql, cid);

                int count = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sqlDelete,
                    new MySqlParameter[] { buildParameter("@src3", src3), new MySqlParameter("@updatetime", DateTime.Now) });
                if (count > 0)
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
                string msg = "[" + method + "] deleteKeywordSpecific关键词异常,sql=" + sqlDelete;
                Utility.log.Error(msg, e);
                // As in DeleteKeywordBySrc3, the failure result built above does not reach the
                // caller because the exception is rethrown.
                throw e;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }


            return opResult;
        }
        /// <summary>
        /// 删除某个关键词
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="keywordInfo"></param>
        /// <returns></returns>
        private KeywordOpResult deleteKeywordSpecific(int cid, Keyword keywordInfo)
        {
            // Marks one keyword in a unit with pause -1. The key is seid when given, else src3,
            // else des3 among rows with no seid, and only rows not already marked are touched. All
            // five key parameters are always bound, and only those named by keyFilter are used.
            // Exceptions become a DB-failure result instead of propagating.
            KeywordOpResult opResult = new KeywordOpResult(OpResult.OPER_TYPE.DELETE);

            string sql = "id=id";
            sql += ",pause=-1";
            sql += ",updatetime=@updatetime";
            string sqlDelete = string.Empty;
            try
            {
                conn = getMySqlConnection(cid);
                // A keyword with an empty SeId and Src3 "k1" gives "src3=@src3"; with both empty
                // it gives the des3 filter limited to rows whose seid is null or ''.
                string keyFilter = !string.IsNullOrEmpty(keywordInfo.SeId) ? "seid=@seid"
                    : !string.IsNullOrEmpty(keywordInfo.Src3) ? "src3=@src3"
                    : "des3=@des3 and (seid is null or seid='')";
                sqlDelete = string.Format("UPDATE {0} SET {1} WHERE cid={2} and accid={3} and src1=@src1 and src2=@src2 and pause<>-1 and {4}",
               CidConfigHelper.GetTableName("AD_BASE.AD3", cid), sql, cid,

               keywordInfo.Accid, keyFilter);

                int count = MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sqlDelete,
                    new MySqlParameter[] { buildParameter("@src1", keywordInfo.Src1), buildParameter("@src2", keywordInfo.Src2), buildParameter("@seid", keywordInfo.SeId), buildParameter("@src3", keywordInfo.Src3), buildParameter("@des3", keywordInfo.Des3), new MySqlParameter("@updatetime", DateTime.Now) });
                // Deleting the same keyword a second time affects no rows because of pause<>-1, so
                // it returns FAIL.
                if (count > 0)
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
                string msg = "[" + method + "] deleteKeywordSpecific关键词异常,sql=" + sqlDelete;
                Utility.log.Error(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }
            return opResult;
        }
        /// <summary>
        /// 批量删除关键词
        /// </summary>
        /// <param name="keywordList"></param>
        /// <param name="cid"></param>
        /// <returns></returns>
        public List<KeywordOpResult> DeleteKeyword(List<Keyword> keywordList, int cid)
        {
            // Runs the delete pipeline per keyword: unit check, existence lookup, then
            // deleteKeywordSpecific, with one result per input in order. The lookup also finds
            // rows already marked -1, so such a keyword passes the check and then gets FAIL from
            // the delete, which affects zero rows.
            List<KeywordOpResult> opResult = new List<KeywordOpResult>();
            // The existence check below only decides whether to continue; its lookup route is not
            // used. The delete matches on seid when given, else src3, else des3 among rows with no seid.
            foreach (Keyword k in keywordList)
            {
                //检查推广单元，防止删除到非本推广计划的关键词
                KeywordOpResult unitCheckResult = checkUnitExistWithSrc2(cid, k.Accid, k.Src1, k.Src2);
                if (unitCheckResult.code == OpResult.STATUS.FAIL)
                {
                    opResult.Add(unitCheckResult);
                    continue;
                }

                //检查关键词是否已经存在
                KeywordOpResult keywordCheckResult = checkKeywordExistWithUpdateKeyword(cid, k.Accid, k.Src1, k.Src2, k.Des3, k.Src3, k.SeId);
                if (keywordCheckResult.code == OpResult.STATUS.FAIL)
                {
                    opResult.Add(keywordCheckResult);
                    continue;
                }
                KeywordOpResult deleteResult = deleteKeywordSpecific(cid, k);
                opResult.Add(deleteResult);
            }
            closeMySqlConnection();
            return opResult;
        }

        /// <summary>
        /// Copies the current reader row onto a new Keyword by column name, so it relies on the
        /// SELECT lists in this class naming all 22 columns. Text columns go through ToString, so
        /// NULL becomes "". Numeric and date columns are parsed from their string form, so a NULL
        /// there throws FormatException; any error is logged and rethrown.
        /// </summary>
        public Keyword BuildKeyword(MySqlDataReader rd)
        {
            Keyword keyword = new Keyword();
            try
            {
                keyword.Cid = int.Parse(rd["cid"].ToString());
                keyword.Accid = int.Parse(rd["accid"].ToString());
                keyword.Uid = int.Parse(rd["uid"].ToString());
                keyword.SeId = rd["seid"].ToString();
                keyword.Src1 = rd["src1"].ToString();
                keyword.Src2 = rd["src2"].ToString();
                keyword.Src3 = rd["src3"].ToString();
                keyword.Des1 = rd["des1"].ToString();
                keyword.Des2 = rd["des2"].ToString();
                keyword.Des3 = rd["des3"].ToString();
                // The cast unboxes the column value, so it succeeds only when the driver boxes
                // matchtype as the enum's underlying type; any other boxed numeric type throws
                // InvalidCastException.
                keyword.MatchType = (Keyword.MATCH_TYPE)rd["matchtype"];
                keyword.Ukey = rd["ukey"].ToString();
                keyword.Url = rd["url"].ToString();
                keyword.TrackingUrl = rd["trackingurl"].ToString();
                // ToString and float.Parse both use the current culture, so a stored 2.5 becomes
                // "2.5" and parses back to 2.5f.
                keyword.MiniPrice = float.Parse(rd["miniprice"].ToString());
                keyword.Price = float.Parse(rd["price"].ToString());
                keyword.Pause = int.Parse(rd["pause"].ToString());
                keyword.Status = int.Parse(rd["status"].ToString());
                keyword.Qs = int.Parse(rd["qs"].ToString());
                keyword.Tag = int.Parse(rd["tag"].ToString());
                // The value goes through DateTime.ToString() in its default format, which has no
                // fractional seconds, so createtime and updatetime come back truncated to whole
                // seconds.
                keyword.CreateTime = DateTime.Parse(rd["createtime"].ToString());
                keyword.UpdateTime = DateTime.Parse(rd["updatetime"].ToString());
            }
            catch (Exception e)
            {
                // The exception is rethrown, so every caller's own catch also logs it with its SQL
                // text.
                string msg = "[" + method + "] BuildKeyword异常：";
                Utility.log.Error(msg, e);
                throw e;
            }
            return keyword;
        }

        /// <summary>
        /// 方法名
        /// </summary>
        private static readonly string method = "FennoRix.KeywordOperator";

    }
}
