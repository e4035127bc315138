/*
 * Keeps the saved login accounts and the current account's SEM, GA and domain settings in step
 * with the SQLite database opened with Const.DB_AGSETTING and Const.DB_PASSWORD. Every public
 * operation opens the database, runs its reads or writes, and closes it in a finally block,
 * logging any exception through CLLog rather than rethrowing. GetUserInfo fills the user
 * collection from UserInfo. GetConfig then loads Settings into the user that CurrentUser resolves
 * from UserInfoHelper's logged-in UserID, so it needs GetUserInfo to have run first. SaveConfig
 * and updateDomain turn the current user's settings into upsert and delete statements and hand
 * them, with a parallel parameter array, to one sqlite.Transaction call.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Linq;

using NorraTor.SQLite;
using NorraTor.Common;
using NorraTor.Function;
using NorraTor.Entity;

namespace NorraTor.Common.Config
{
    public class UserConfig
    {
        /// <summary>
        /// Filled by GetUserInfo; this class never clears or replaces it.
        /// </summary>
        private Entity.UserCollection _allUser = new Entity.UserCollection();
        /// <summary>
        /// One SQLite helper reused by every method; each public method pairs OpenDB with CloseDB
        /// around its own work.
        /// </summary>
        private SQLite.SQLite sqlite = null;
        #region 构造函数
        public UserConfig()
        {
            sqlite = new SQLite.SQLite();
        }
        #endregion

        #region 公用方法
        /// <summary>
        /// 从sqlite数据库中读取已保存的用户登录信息
        /// </summary>
        public void GetUserInfo()
        {
            try
            {
                // Only accounts are loaded here; their settings come later from GetConfig.
                sqlite.OpenDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD);

                //读取sql数据
                selectSQLiteByTableUserInfoNoSettings();
            }
            catch (Exception ex1)
            {
                CLLog.Error("执行GETConfigNoSettings()时发生错误！", ex1);
            }
            finally { sqlite.CloseDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD); }
        }

        /// <summary>
        /// 当前用户
        /// </summary>
        public Entity.User CurrentUser
        {
            get
            {
                try
                {
                    if (this._allUser != null)
                    {
                        // The user is looked up by the logged-in account's UserID string; any
                        // exception from this chain or the indexer is logged and null is returned.
                        return this._allUser[UserInfoHelper.GetInstance().Account.AuthHeader.UserID];
                    }
                }
                catch (Exception ex)
                {
                    CLLog.Error("执行this._allUser[Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID]时发生错误！", ex);
                }

                return null;
            }
        }

        /// <summary>
        /// 用户集合
        /// </summary>
        public Entity.UserCollection AllUsers
        {
            get
            {
                return this._allUser;
            }
        }

        /// <summary>
        /// 获取SQLite中的所有配置信息
        /// </summary>
        public void GetConfig()
        {
            try
            {
                sqlite.OpenDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD);

                //读取sql数据
                selectSQLiteByTableUserInfo();
            }
            catch (Exception ex1)
            {
                CLLog.Error("执行GETConfig()时发生错误！", ex1);
            }
            finally { sqlite.CloseDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD); }
        }

        /// <summary>
        /// 将当前的登录用户信息保存至相应的sqlite数据库中
        /// </summary>
        public void UpdateUserInfo()
        {
            try
            {
                sqlite.OpenDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD);

                // A null command means the UserInfo table is missing, and nothing is written.
                string sqlCmd = this.updateUserInfo();
                if (!string.IsNullOrEmpty(sqlCmd))
                {
                    sqlite.ExecuteNonQuery(sqlCmd);
                }
            }
            catch (Exception ex1)
            {
                CLLog.Error("执行SaveConfig()时发生错误！", ex1);
            }
            finally { sqlite.CloseDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD); }
        }

        /// <summary>
        /// 将集合保存至相应的sqlite数据库中
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                // sqls and sqlparas are parallel: sqlparas[i] holds the parameters for sqls[i],
                // and is null for statements whose values are formatted inline.
                List<string> sqls = new List<string>();
                List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
                sqlite.OpenDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD);
                if (this._allUser != null)
                {
                    foreach (Entity.User user in this._allUser)
                    {
                        if (string.IsNullOrEmpty(user.UserName))
                        {
                            continue;
                        }

                        // Only the logged-in account's entry is saved; other users in the
                        // collection are skipped.
                        if (user.UserName == UserInfoHelper.GetInstance().Account.AuthHeader.UserID)
                        {
                            SQLiteParameter[] domainPars;
                            List<string> sql = this.updateTableSettings(user, out domainPars);

                            // Null means the Settings table is missing, so this user contributes
                            // nothing.
                            if (sql == null || sql.Count <= 0)
                            {
                                continue;
                            }

                            sqls.AddRange(sql.ToArray());
                            // The user's last statement, the delete of the domains no longer
                            // listed, takes domainPars.
                            sqlparas.AddRange(new SQLiteParameter[sqls.Count - 1 - sqlparas.Count][]);
                            // Example: with no earlier statements and 35 from this user, 34 nulls
                            // pad sqlparas to index 34, and domainPars lands at index 34, next to
                            // the delete.
                            sqlparas.Add(domainPars);
                        }
                    }
                }

                // All statements run in one transaction call. The insert-or-update choice for each
                // statement was made by queries during building, so it reflects the database as it
                // was before this transaction.
                sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            }
            catch (Exception ex1)
            {
                CLLog.Error("执行SaveConfig()时发生错误！", ex1);
            }
            finally { sqlite.CloseDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD); }
        }

        /// <summary>
        /// 更新configSetting.db主域设置
        /// </summary>
        public void updateDomain()
        {
            try
            {
                // Builds exactly the same statements as SaveConfig through updateTableSettings, so
                // it rewrites every setting of the current user, not only the Domain rows.
                List<string> sqls = new List<string>();
                List<SQLiteParameter[]> sqlparas = new List<SQLiteParameter[]>();
                sqlite.OpenDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD);
                if (this._allUser != null)
                {
                    foreach (Entity.User user in this._allUser)
                    {
                        if (string.IsNullOrEmpty(user.UserName))
                        {
                            continue;
                        }
                        if (user.UserName == UserInfoHelper.GetInstance().Account.AuthHeader.UserID)
                        {
                            SQLiteParameter[] domainPars;
                            List<string> sql = this.updateTableSettings(user, out domainPars);

                            if (sql == null || sql.Count <= 0)
                            {
                                continue;
                            }

                            sqls.AddRange(sql.ToArray());
                            // The user's last statement, the delete of the domains no longer
                            // listed, takes domainPars.
                            sqlparas.AddRange(new SQLiteParameter[sqls.Count - 1 - sqlparas.Count][]);
                            sqlparas.Add(domainPars);
                        }
                    }
                }

                sqlite.Transaction(sqls.ToArray(), sqlparas.ToArray());
            }
            catch (Exception ex1)
            {
                CLLog.Error("执行SaveConfig()时发生错误！", ex1);
            }
            finally { sqlite.CloseDB(Config.Const.DB_AGSETTING, Config.Const.DB_PASSWORD); }
        }

        /// <summary>
        /// 更新SQLite中的UserInfo信息
        /// </summary>
        /// <returns></returns>
        private string updateUserInfo()
        {
            // Returns null when the UserInfo table is absent, which UpdateUserInfo treats as
            // nothing to write.
            if (!sqlite.IsTableExisted("UserInfo")) return null;

            //用户id
            int userId = Common.UserInfoHelper.GetInstance().Account.LoginStatus.UserId;
            //用户账号密码
            string userName = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            string password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
            //是否保存当前密码
            int isSavedPassword = Common.UserInfoHelper.GetInstance().Account.AuthHeader.IsSavedPassword == true ? 1 : 0;
            string strList = string.Empty;

            // Whether a row exists for this userId decides between insert and update.
            DataTable dt = sqlite.GetDataTable(string.Format("select * from UserInfo where userId={0}", userId));

            if (dt == null || dt.Rows.Count == 0)
            {
                userName = CLFunction.GetSQLStringValue(userName);
                password = CLFunction.GetSQLStringValue(password);
                // The insert has no column list, so its values must follow the UserInfo column
                // order: a null first column, then userId, userName, password, login time,
                // savePassword. The time uses the sortable "s" format, which lets loginTime sort
                // chronologically as text.
                strList = string.Format("insert into UserInfo VALUES(null,{0},'{1}','{2}','{3}',{4})",
                    userId,
                    userName,
                    password,
                    DateTime.Now.ToString("s"),
                    isSavedPassword);
            }
            else
            {
                password = CLFunction.GetSQLStringValue(password);
                // An existing row keeps its stored userName; only loginTime, savePassword and
                // password change. The placeholders are numbered out of argument order, so {1} is
                // the time and {3} the password.
                strList = string.Format("UPDATE UserInfo SET loginTime = '{1}',savePassword = {2},password = '{3}' WHERE userId = {0}",
                    userId,
                    DateTime.Now.ToString("s"),
                    isSavedPassword,
                    password);
            }

            return strList;
        }

        /// <summary>
        /// 获取更新与插入sql语句
        /// </summary>
        /// <param name="itemType">itemtype表名部分值</param>
        /// <param name="itemkey">itemkey标签值</param>
        /// <param name="itemName">itemname中文名称值</param>
        /// <param name="itemValue">itemvalue标签值</param>
        /// <returns></returns>
        private string getUpdateSettingSQL(string itemType, string itemkey, string itemName, string itemValue)
        {
            string strList = string.Empty;
            //企业id
            int userCId = Common.UserInfoHelper.GetInstance().Account.UserCID;

            // The existence check runs now, at build time, against the open database; the
            // statement it yields runs later inside the transaction.
            DataTable dt = sqlite.GetDataTable(string.Format("select 1 from Settings where cid={0} and itemKey='{1}'", UserInfoHelper.GetInstance().Account.UserCID, itemkey));

            if (dt == null || dt.Rows.Count == 0)
            {
                itemValue = CLFunction.GetSQLStringValue(itemValue);
                // Insert column order: null id, cid, itemType, itemKey, itemName, itemValue,
                // update time. Only itemValue goes through GetSQLStringValue.
                strList = string.Format("insert into Settings VALUES(null,{0},'{1}','{2}','{3}','{4}','{5}')",
                    userCId,
                    itemType,
                    itemkey,
                    itemName,
                    itemValue,
                    DateTime.Now.ToString("s"));
            }
            else
            {
                itemValue = CLFunction.GetSQLStringValue(itemValue);
                // An update only touches updateTime and itemValue; itemType and itemName keep
                // their stored values.
                strList = string.Format("UPDATE Settings SET updateTime = '{2}',itemValue = '{3}' WHERE cid = {0} and itemKey = '{1}'",
                    userCId,
                    itemkey,
                    DateTime.Now.ToString("s"),
                    itemValue);
            }

            return strList;
        }

        /// <summary>
        /// 获取删除sql语句
        /// </summary>
        /// <param name="itemkey"></param>
        /// <returns></returns>
        private string getDeleteSettingSQL(string itemkey)
        {
            string strList = string.Empty;
            // Deletes the one setting with this key for the current company id; a key with no row
            // deletes nothing.
            strList = string.Format("delete from Settings where cid={0} and itemKey='{1}'", UserInfoHelper.GetInstance().Account.UserCID, itemkey);

            return strList;
        }

        /// <summary>
        /// 组装Settings语句
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private List<string> updateTableSettings(Entity.User user, out SQLiteParameter[] domainPars)
        {
            domainPars = null;
            // A missing Settings table yields null and leaves domainPars null, which callers read
            // as no work.
            if (!sqlite.IsTableExisted("Settings")) return null;

            List<string> sqls = new List<string>();
            try
            {
                sqls.Add(this.getUpdateSettingSQL("SEM", "corpname", "我方名称", user.SEMSettings.CorpName));
                sqls.Add(this.getUpdateSettingSQL("SEM", "corpsite", "我方网站", user.SEMSettings.CorpSite));
                sqls.Add(this.getUpdateSettingSQL("SEM", "CheckedSearchEngines", "勾选平台", user.SEMSettings.CheckedSearchEngines));
                sqls.Add(this.getUpdateSettingSQL("SEM", "MonitorDesDetailYn", "监测描述详情", user.SEMSettings.MonitorDesDetailYn == true ? "1" : "0"));
                sqls.Add(this.getUpdateSettingSQL("SEM", "MonitorAllDomainsYn", "监测所有结果", user.SEMSettings.MonitorAllDomainsYn == true ? "1" : "0"));
                // index ends as the number of competitor sites written, and is the first slot the
                // cleanup loop below deletes.
                int index = 0;
                if (user.SEMSettings.CompetitorSite != null)
                {
                    // Sites are stored one per row as competitorsite1, competitorsite2, and so on.
                    // An empty CompetitorSite still splits into one empty element, so
                    // competitorsite1 is written with an empty value.
                    string[] arrCompetitorSite = user.SEMSettings.CompetitorSite.Split('|');
                    if (arrCompetitorSite != null && arrCompetitorSite.Length > 0)
                    {
                        index = arrCompetitorSite.Length;
                        for (int i = 0; i < arrCompetitorSite.Length; i++)
                        {
                            string itemKey = "competitorsite" + (i + 1).ToString();
                            sqls.Add(this.getUpdateSettingSQL("SEM", itemKey, "竞争对手网站", arrCompetitorSite[i]));
                        }
                    }
                }
                //针对recovery之后竞争对手网站可能变少的问题，将对应的数据库中的数据进行删除
                for (int j = index; j < 5; j++)
                {
                    // Slots above the current count, up to competitorsite5, are deleted. Example:
                    // "a.com|b.com" writes competitorsite1 and 2 and deletes 3, 4 and 5. Null
                    // writes none and deletes all five. Six or more sites delete nothing.
                    string itemKey = "competitorsite" + (j + 1).ToString();
                    sqls.Add(this.getDeleteSettingSQL(itemKey));
                }

                // Numbers and booleans are stored through ToString, so booleans become "True" or
                // "False", which the reader compares upper-cased with "TRUE". The two Yn flags
                // above are stored as "1" or "0" instead.
                sqls.Add(this.getUpdateSettingSQL("SEM", "compete", "超过竞争对手", user.SEMSettings.Compete.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "bidstep", "调价步长", user.SEMSettings.BidStep.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "maxbid", "最高限价", user.SEMSettings.MaxBid.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "checkpageno", "排名监测页数", user.SEMSettings.CheckPageNO.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "leftonly", "只算左侧广告", user.SEMSettings.LeftOnly.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "ignoreleft", "不算左侧广告", user.SEMSettings.IgnoreLeft.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "isExistLocal", "抓取页面路径", user.SEMSettings.IsExistLocal.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "ruleno", "", user.SEMSettings.RuleNO.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "rule_poslb", "", user.SEMSettings.Rule_poslb.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "rule_posub", "", user.SEMSettings.Rule_posub.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "rule_seo_p1", "", user.SEMSettings.Rule_seo_p1.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "rule_seo_p2", "", user.SEMSettings.Rule_seo_p2.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "rule_forever", "", user.SEMSettings.Rule_forever.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "Rule_apppage", "", user.SEMSettings.Rule_apppage.ToString()));
                sqls.Add(this.getUpdateSettingSQL("SEM", "Agent", "", user.SEMSettings.Agent.ToString()));

                sqls.Add(this.getUpdateSettingSQL("GA", "source", "广告来源", user.SEMSettings.Source));
                sqls.Add(this.getUpdateSettingSQL("GA", "medium", "广告媒介", user.SEMSettings.Medium));
                sqls.Add(this.getUpdateSettingSQL("GA", "term", "广告字词", user.SEMSettings.Term));
                sqls.Add(this.getUpdateSettingSQL("GA", "content", "广告内容", user.SEMSettings.Content));
                sqls.Add(this.getUpdateSettingSQL("GA", "campaign", "广告名称", user.SEMSettings.Campaign));
                sqls.Add(this.getUpdateSettingSQL("GA", "ischecked", "是否选中", user.SEMSettings.IsChecked));
                sqls.Add(this.getUpdateSettingSQL("GA", "define", "自定义函数", user.SEMSettings.Define));

                // Domain numbering starts at 1 and advances only for non-empty entries, so the
                // keys stay contiguous and index2 finishes at the count plus one.
                int index2 = 1;
                foreach (string domain in user.SEMSettings.Domains)
                {
                    if (string.IsNullOrEmpty(domain))
                    {
                        continue;
                    }

                    string itemKey = "Domain" + index2.ToString();
                    sqls.Add(this.getUpdateSettingSQL("Domain", itemKey, "", domain));
                    index2++;
                }
                // Removes Domain rows numbered from index2 up, which are left over from a longer
                // earlier list. substr(itemKey,7) is 1-based and skips the six letters of
                // "Domain". Example: two domains write Domain1 and Domain2, index2 is 3, and
                // Domain3 onward are deleted. This is the only parameterised statement, and it
                // must stay last because callers attach domainPars to the final statement.
                sqls.Add("delete from Settings where cid=@cid and itemType='Domain' and cast(substr(itemKey,7) as integer)>=@index");
                domainPars = new SQLiteParameter[] { new SQLiteParameter("cid", UserInfoHelper.GetInstance().Account.UserCID), new SQLiteParameter("index", index2) };
            }
            catch (Exception ex2)
            {
                // After an exception the statements built so far are still returned, and
                // domainPars stays null if the failure came before it was set.
                CLLog.Error("执行insertIntoSQLiteByTableSettings()时发生错误！", ex2);
            }

            return sqls;
        }

        /// <summary>
        /// 查询SQLite中当前用户对应的Settings
        /// </summary>
        private void selectSQLiteByTableUserInfo()
        {
            // CurrentUser can be null when GetUserInfo did not load the logged-in account. Once
            // the Settings table exists, assigning SEMSettings then throws, and GetConfig logs it.
            selectSQLiteByTableSettings(this.CurrentUser);
        }

        /// <summary>
        /// 查询SQLite中表UserInfo，无设置
        /// </summary>
        private void selectSQLiteByTableUserInfoNoSettings()
        {
            if (!sqlite.IsTableExisted("UserInfo")) return;

            int userId = 0;

            // Newest login first, since loginTime is stored in sortable text form; each row
            // becomes a new User added to the collection.
            DataTable dt = sqlite.GetDataTable("select * from UserInfo order by loginTime desc");

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    Entity.User user = new User();
                    user.UserName = dr["userName"].ToString().Trim();
                    user.Password = dr["password"].ToString().Trim();
                    // Only "1" counts as a saved password.
                    user.IsSavedPassword = dr["savePassword"].ToString().Trim() == "1" ? true : false;
                    // A non-numeric userId becomes 0, since TryParse writes 0 on failure.
                    int.TryParse(dr["userId"].ToString().Trim(), out userId);
                    user.UserID = userId;
                    this._allUser.Add(user);
                }
            }
        }

        private void selectSQLiteByTableSettings(Entity.User user)
        {
            if (!sqlite.IsTableExisted("Settings")) return;

            // Loads every SEM, Domain and GA row of the current company id; the user argument only
            // receives the values.
            DataTable dt = sqlite.GetDataTable(string.Format("select * from Settings where cid={0} and (itemType = 'SEM' or itemType = 'Domain' or itemType = 'GA')", UserInfoHelper.GetInstance().Account.UserCID));

            // The settings object is replaced even when no rows come back, so values from an
            // earlier load are dropped.
            user.SEMSettings = new Entity.SEMSettings();

            if (dt != null && dt.Rows.Count > 0)
            {
                string strCompetitorSite = string.Empty;
                //竞争对手索引
                int competitorSiteIndex = 1;
                //域名索引
                int j = 1;
                // Competitor and domain rows are matched only against the next expected key, so
                // they must arrive in ascending number order. A row out of sequence, or after a
                // gap, matches no branch and is ignored. Example: competitorsite1 "a" then
                // competitorsite2 "b" build "a|b|", trimmed to "a|b" at the end.
                string competitorSite = "competitorsite" + competitorSiteIndex.ToString();
                string domains = "domain" + j.ToString();
                string itemKey = string.Empty;
                foreach (DataRow dr in dt.Rows)
                {
                    // Keys are compared lower-cased, which is why stored keys such as Domain1 and
                    // isExistLocal match the lower-case names below.
                    itemKey = dr["itemKey"].ToString().Trim().ToLower();
                    if (itemKey == "corpname")
                    {
                        user.SEMSettings.CorpName = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "corpsite")
                    {
                        user.SEMSettings.CorpSite = dr["itemValue"].ToString();
                    }
                    else if (itemKey == competitorSite)
                    {
                        strCompetitorSite = strCompetitorSite + dr["itemValue"].ToString() + "|";
                        competitorSiteIndex++;
                        competitorSite = "competitorsite" + competitorSiteIndex.ToString();
                    }
                    else if (itemKey == "bidstep")
                    {
                        double result = -1;
                        // Numeric values that fail to parse leave the property at its SEMSettings
                        // default, because assignment happens only when TryParse succeeds.
                        if (double.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.BidStep = result;
                        }
                    }
                    else if (itemKey == "maxbid")
                    {
                        double result = -1;
                        if (double.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.MaxBid = result;
                        }
                    }
                    else if (itemKey == "checkpageno")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.CheckPageNO = result;
                        }
                    }
                    else if (itemKey == "leftonly")
                    {
                        // Boolean flags are true only for a value reading TRUE in any case;
                        // anything else, including empty, gives false.
                        user.SEMSettings.LeftOnly = dr["itemValue"].ToString().ToUpper().Trim() == "TRUE";
                    }
                    else if (itemKey == "ignoreleft")
                    {
                        user.SEMSettings.IgnoreLeft = dr["itemValue"].ToString().ToUpper().Trim() == "TRUE";
                    }
                    else if (itemKey == "ruleno")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.RuleNO = result;
                        }
                    }
                    else if (itemKey == "rule_poslb")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.Rule_poslb = result;
                        }
                    }
                    else if (itemKey == "rule_posub")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.Rule_posub = result;
                        }
                    }
                    else if (itemKey == "rule_seo_p1")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.Rule_seo_p1 = result;
                        }
                    }
                    else if (itemKey == "rule_seo_p2")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.Rule_seo_p2 = result;
                        }
                    }
                    else if (itemKey == "rule_forever")
                    {
                        user.SEMSettings.Rule_forever = dr["itemValue"].ToString().ToUpper().Trim() == "TRUE";
                    }
                    else if (itemKey == "rule_apppage")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.Rule_apppage = result;
                        }
                    }
                    else if (itemKey == "agent")
                    {
                        // Unlike the other numbers, Agent is assigned even when parsing fails, so
                        // a bad value becomes 0.
                        int result = 0;
                        int.TryParse(dr["itemValue"].ToString(), out result);
                        user.SEMSettings.Agent = result;
                    }
                    else if (itemKey == "compete")
                    {
                        int result = 1;
                        if (int.TryParse(dr["itemValue"].ToString(), out result))
                        {
                            user.SEMSettings.Compete = result;
                        }
                    }

                    else if (itemKey == "source")
                    {
                        user.SEMSettings.Source = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "medium")
                    {
                        user.SEMSettings.Medium = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "term")
                    {
                        user.SEMSettings.Term = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "content")
                    {
                        user.SEMSettings.Content = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "campaign")
                    {
                        user.SEMSettings.Campaign = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "ischecked")
                    {
                        user.SEMSettings.IsChecked = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "define")
                    {
                        user.SEMSettings.Define = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "isexistlocal")
                    {
                        user.SEMSettings.IsExistLocal = dr["itemValue"].ToString().ToUpper().Trim() == "TRUE";
                    }
                    else if (itemKey == domains)
                    {
                        // Domains are appended in match order; the expected key moves on to the
                        // next number after each match.
                        user.SEMSettings.Domains.Add(dr["itemValue"].ToString());
                        j++;
                        domains = "domain" + j.ToString();
                    }
                    else if (itemKey == "checkedsearchengines")
                    {
                        user.SEMSettings.CheckedSearchEngines = dr["itemValue"].ToString();
                    }
                    else if (itemKey == "monitordesdetailyn")
                    {
                        // The two Yn flags are true only for exactly "1", matching how
                        // updateTableSettings writes them.
                        user.SEMSettings.MonitorDesDetailYn = dr["itemValue"].ToString() == "1" ? true : false;
                    }
                    else if (itemKey == "monitoralldomainsyn")
                    {
                        user.SEMSettings.MonitorAllDomainsYn = dr["itemValue"].ToString() == "1" ? true : false;
                    }
                }

                // Strips the trailing separator; with no competitor rows this leaves an empty
                // string.
                user.SEMSettings.CompetitorSite = strCompetitorSite.TrimEnd('|');
            }
        }
        #endregion
    }
}
