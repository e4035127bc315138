/*
 * Stores and loads per-account client settings as key/value rows in a local SQLite settings
 * database, and records execution-time entries in a separate bidding-rank database. setSettingInfo
 * is the single write path: every public setter funnels through it, and it inserts or updates one
 * row keyed by the current user's cid, the 'Enterprise' item type and an item key.
 * GetValsaTiaSettings reads those rows back into the shared CustomSetting instance. The text forms
 * written by the setters are the ones it parses, so the two sides must change together. Each
 * method opens its own database handle, and errors are logged rather than thrown to callers.
 */
using System;
using System.Collections.Generic;
using SQLite;
using NorraTor.Function;
using System.Data;
using NorraTor.Common;
using CymeLix.Utils.Common;
namespace CymeLix.Dao
{
    /// <summary>
    /// Holds no database handle between calls, so instances can be created freely; the only
    /// per-instance state is the key-to-description table built in the constructor.
    /// </summary>
    class Setting_Dao
    {
        #region 成员
        /// <summary>
        /// 参数-标示对应关系
        /// </summary>
        private Dictionary<string, string> itemDesDic = null;

        /// <summary>
        /// 是否保持原始价格
        /// </summary>
        public string Str_IsKeepOldPrice = "IsKeepOldPrice";

        /// <summary>
        /// 保存文件时限
        /// </summary>
        public string Str_KeepHistroyFileLimitedTime = "KeepHistroyFileLimitedTime";
        /// <summary>
        /// 是否区分URL大小写
        /// </summary>
        public string Str_IsUrlCaseSensitive = "IsUrlCaseSensitive";
        /// <summary>
        /// 我的网址
        /// </summary>
        public string Str_OurDomain = "OurDomain";
        /// <summary>
        /// 是否获取前三页的排名
        /// </summary>
        public string Str_IsFetch3Pages = "IsFetch3Pages";
        /// <summary>
        /// 最高出价
        /// </summary>
        public string Str_DefaultMaxBid = "MaxBid";

        /// <summary>
        /// 竞争对手
        /// </summary>
        public string Str_Rivals = "Rivals";

        //万象 设置参数异地地域
        public string Str_RegionId = "RegionId"; 

        /// <summary>
        /// 设置云输入验证码的上限次数
        /// </summary>
        public string Str_DailyCloudUsedCnt = "DailyCloudUsedCnt";

        /// <summary>
        /// 设置地域对应关系
        /// </summary>
        public string Str_RegionMapping = "RegionMapping"; 
        #endregion

        public Setting_Dao()
        {
            // Supplies the itemDes column when a key is first inserted; any key passed to
            // setSettingInfo must be added here, or the insert branch throws KeyNotFoundException
            // and nothing is written.
            itemDesDic = new Dictionary<string, string>();
            itemDesDic.Add(Str_IsKeepOldPrice, "调回原始价格");
            itemDesDic.Add(Str_KeepHistroyFileLimitedTime, "保存文件时限");
            itemDesDic.Add(Str_IsUrlCaseSensitive, "是否区分URL大小写");
            itemDesDic.Add(Str_OurDomain, "推广网址");
            itemDesDic.Add(Str_IsFetch3Pages, "是否获取前三页的排名");
            itemDesDic.Add(Str_DefaultMaxBid, "默认最高出价");
            itemDesDic.Add(Str_Rivals, "竞争对手");
            itemDesDic.Add(Str_RegionId, "异地地域ID");
            itemDesDic.Add(Str_DailyCloudUsedCnt, "每日输入输入验证码次数");
            itemDesDic.Add(Str_RegionMapping, "方案-地域对应关系");
        }
        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="itemKey">参数Key</param>
        /// <param name="itemValue">参数的值</param>
        private void setSettingInfo(string itemKey, string itemValue)
        {
            SQLite.SQLite sqlite = null;
            try
            {
                // Every row read or written here is scoped to the logged-in account's cid, so each
                // account keeps its own settings in the shared file.
                int cid = NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID;
                sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGSETTING);
                // Looks for an existing row for this account, type and key to decide between
                // insert and update; itemKey is placed straight into the SQL text, which works for
                // the fixed Str_ keys used by callers.
                string strSql = "select * from Settings where cid={0} and itemType='Enterprise' and itemKey = '{1}'";
                DataTable table = sqlite.GetDataTable(string.Format(strSql, cid, itemKey));
                string sql = null;
                System.Data.SQLite.SQLiteParameter[] parameters = null;
                // A missing row, or a null table, takes the insert path, so the first save of a
                // key creates its row and later saves overwrite the value in place.
                if (table == null || table.Rows.Count == 0)
                {
                    // The null first column lets SQLite assign the row id; the remaining six
                    // values must match the Settings table's column order.
                    sql = "insert into Settings VALUES(null,@cid,@itemType,@itemKey,@itemDes,@itemValue,@updateTime)";
                    parameters = new System.Data.SQLite.SQLiteParameter[6];
                    parameters[0] = new System.Data.SQLite.SQLiteParameter("cid", cid);
                    parameters[1] = new System.Data.SQLite.SQLiteParameter("itemType", "Enterprise");
                    parameters[2] = new System.Data.SQLite.SQLiteParameter("itemKey", itemKey);
                    parameters[3] = new System.Data.SQLite.SQLiteParameter("itemDes", itemDesDic[itemKey]);
                    parameters[4] = new System.Data.SQLite.SQLiteParameter("itemValue", itemValue);
                    // The timestamp uses the sortable "s" format, for example 2024-03-05T09:30:00,
                    // which GetValsaTiaSettings later parses back with Convert.ToDateTime to
                    // decide whether the daily count is stale.
                    parameters[5] = new System.Data.SQLite.SQLiteParameter("updateTime", DateTime.Now.ToString("s"));
                }
                else
                {
                    // Only itemValue and the timestamp change; itemDes and itemType keep whatever
                    // the row was created with.
                    sql = "update Settings set itemValue=@itemValue,updatetime=@updateTime where cid=@cid and itemKey =@itemKey";
                    parameters = new System.Data.SQLite.SQLiteParameter[4];
                    parameters[0] = new System.Data.SQLite.SQLiteParameter("cid", cid);
                    parameters[1] = new System.Data.SQLite.SQLiteParameter("itemKey", itemKey);
                    parameters[2] = new System.Data.SQLite.SQLiteParameter("itemValue", itemValue);
                    parameters[3] = new System.Data.SQLite.SQLiteParameter("updateTime", DateTime.Now.ToString("s"));
                }
                // Runs the single statement through the transaction helper, which takes parallel
                // arrays of statements and their parameter sets.
                sqlite.Transaction(new string[] { sql }, new System.Data.SQLite.SQLiteParameter[][] { parameters });
            }
            catch (Exception ex)
            {
                // Failures such as a missing database or an unknown key are logged and swallowed,
                // so callers get no signal that the value was not stored.
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                // The handle is closed even after an error; if opening the database itself threw,
                // sqlite is still null and no close is attempted.
                if (sqlite != null)
                    sqlite.CloseDB(Const.DB_AGSETTING, Const.DB_PASSWORD);
            }
        }
        /// <summary>
        /// 设置参数
        /// </summary>
        public void SetSettingsInfos()
        {
            try
            {
                // Persists five fields of the shared CustomSetting, each as its own
                // insert-or-update, so a failure on one key does not stop the others.
                CustomSetting setting = CustomSetting.GetInstance();
                setSettingInfo(Str_OurDomain, setting.Domain);
                setSettingInfo(Str_KeepHistroyFileLimitedTime, setting.KeepHistroyFileLimitedTime);
                // bool.ToString writes "True" or "False", which the loader accepts by upper-casing
                // and comparing with "TRUE".
                setSettingInfo(Str_IsUrlCaseSensitive, setting.IsUrlCaseSensitive.ToString());
                setSettingInfo(Str_DefaultMaxBid, setting.DefaultMaxBid.ToString());
                setSettingInfo(Str_Rivals, setting.Rivals);
                // The log line also reports RegionId, although this method does not store that
                // value.
                CLLog.Error(string.Format("设置的我方域名：{0}\t保存记录时间：{1}\t是否大小写：{2}\t最高限价：{3}\t竞争对手域名：{4}\tregionId：{5}",
                    setting.Domain, setting.KeepHistroyFileLimitedTime, setting.IsUrlCaseSensitive.ToString(),
                                    setting.DefaultMaxBid.ToString(), setting.Rivals, setting.RegionId));
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        public DataTable GetExcuteTimeInfo()
        {
            SQLite.SQLite sqlite = null;
            DataTable table = null;
            try
            {              
                // Reads every row of the table named by GlobalSetting.ExecuteTimeInfoDB from the
                // bidding-rank database rather than from the settings database.
                sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                string executeTimeInfo = GlobalSetting.ExecuteTimeInfoDB;
                string sql = string.Format("select * from {0}", executeTimeInfo);
                table = sqlite.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (sqlite != null)
                    sqlite.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
            // Returns null if opening or querying failed, so callers must check before using the
            // table.
            return table;
        }

        public void InsertExcuteTimeInfo()
        {
            // DateTime.Today has a midnight time part, so the stored value records only the day
            // the entry was first made.
            DateTime dateTimeNow = DateTime.Today;
            SQLite.SQLite sqlite = null;
            string executeTimeInfo = GlobalSetting.ExecuteTimeInfoDB;
            try
            {
               
                sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                string sql = string.Format("select * from {0}", executeTimeInfo);
                DataTable table = sqlite.GetDataTable(sql);
                bool isExist = false;
                // Scans the rows in memory for one whose ckey equals GlobalSetting.CKEY; a match
                // means this key is already recorded.
                if (table != null && table.Rows.Count > 0)
                {
                    DataRow[] rows = table.Select();
                    foreach (DataRow row in rows)
                    {
                        string ckey = row["ckey"].ToString();
                        if (GlobalSetting.CKEY == ckey)
                        {
                            isExist = true;
                            break;
                        }
                    }
                }
                // Inserts at most one row per ckey, and an existing row's date is never refreshed,
                // so the first recorded day is kept.
                if (!isExist)
                {
                    List<string> sqls = new List<string>();
                    System.Data.SQLite.SQLiteParameter[] parameters = new System.Data.SQLite.SQLiteParameter[2];
                    parameters[0] = new System.Data.SQLite.SQLiteParameter("ckey", GlobalSetting.CKEY);
                    parameters[1] = new System.Data.SQLite.SQLiteParameter("dateTime", dateTimeNow.Date); 
                    string insertsql = "insert into ExecuteTimeInfo values(null,@ckey,@dateTime)";
                    sqls.Add(insertsql);
                    List<System.Data.SQLite.SQLiteParameter[]> parameersSet = new List<System.Data.SQLite.SQLiteParameter[]>();
                    parameersSet.Add(parameters);
                    sqlite.Transaction(sqls.ToArray(), parameersSet.ToArray());
                }
               
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                if (sqlite != null)
                    sqlite.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// 获取企业客户端相关设置
        /// </summary>
        public void GetValsaTiaSettings()
        {
            SQLite.SQLite sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGSETTING);
            try
            {
                // Resets the mapping to five default source regions, each mapped to 0, before
                // anything else; these defaults remain even when the early return below skips
                // loading.
                CustomSetting.GetInstance().RegionMapping.Clear();
                CustomSetting.GetInstance().RegionMapping.Add(41, 0);
                CustomSetting.GetInstance().RegionMapping.Add(42, 0);
                CustomSetting.GetInstance().RegionMapping.Add(43, 0);
                CustomSetting.GetInstance().RegionMapping.Add(51, 0);
                CustomSetting.GetInstance().RegionMapping.Add(52, 0);
                // With no Settings table, for example on a first run, only the region defaults are
                // applied and the other CustomSetting fields keep their current values.
                if (!sqlite.IsTableExisted("Settings")) return;
                // Loads every Enterprise row for the current account in one query and dispatches
                // on the key of each row.
                DataTable table = sqlite.GetDataTable(string.Format("select * from Settings where cid={0} and itemType='Enterprise'", UserInfoHelper.GetInstance().Account.UserCID));
                CustomSetting setting = CustomSetting.GetInstance();

                if (table != null && table.Rows.Count > 0)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // Keys are compared upper-cased on both sides, so a row stored as
                        // "keephistroyfilelimitedtime" still matches.
                        if (row["itemKey"].ToString().ToUpper() == Str_KeepHistroyFileLimitedTime.ToUpper())
                        {
                            setting.KeepHistroyFileLimitedTime = row["itemValue"].ToString();
                        }
                        else if (row["itemKey"].ToString().ToUpper() == Str_IsUrlCaseSensitive.ToUpper())
                        {
                            // Any stored text other than "true" in some letter case, after
                            // trimming, gives false, including an empty value.
                            setting.IsUrlCaseSensitive = row["itemValue"].ToString().ToUpper().Trim() == "TRUE";
                        }
                        else if (row["itemKey"].ToString().ToUpper() == Str_OurDomain.ToUpper())
                        {
                            setting.Domain = row["itemValue"].ToString().Trim();
                            // A stored domain containing ';' is discarded and left null rather
                            // than used.
                            if (!string.IsNullOrEmpty(setting.Domain) && setting.Domain.Contains(";"))
                                CustomSetting.GetInstance().Domain = null;
                        }
                        else if (row["itemKey"].ToString().ToUpper() == Str_DefaultMaxBid.ToUpper())
                            float.TryParse(row["itemValue"].ToString(), out setting.DefaultMaxBid);
                        else if (row["itemKey"].ToString().ToUpper() == Str_Rivals.ToUpper())
                        {
                            // The list is emptied first, so a stored empty value leaves no rivals.
                            // A value "a.com|b.com" yields two entries, and empty pieces between
                            // adjacent '|' are kept as empty strings.
                            setting.RivalList.Clear();
                            if (!row.IsNull("itemValue") && !string.IsNullOrEmpty(row["itemValue"].ToString()))
                            {
                                string str = row["itemValue"].ToString();
                                string[] rs = str.Split('|');
                                if (rs != null)
                                {
                                    int length = rs.Length;
                                    for (int j = 0; j < length; j++)
                                    {
                                        setting.RivalList.Add(rs[j]);
                                    }
                                }
                            }
                        }
                        else if (row["itemKey"].ToString().ToUpper() == Str_RegionId.ToUpper())
                        {
                            if (!row.IsNull("itemValue") && !string.IsNullOrEmpty(row["itemValue"].ToString()))
                            {
                                string regionIdStr = row["itemValue"].ToString();
                                // int.TryParse writes 0 to RegionId when the text is not a number;
                                // an empty or NULL value leaves the previous RegionId unchanged.
                                int.TryParse(regionIdStr, out setting.RegionId);
                            }
                        }
                        else if (row["itemKey"].ToString().ToUpper() == Str_RegionMapping.ToUpper())
                        {
                            if (!row.IsNull("itemValue") && !string.IsNullOrEmpty(row["itemValue"].ToString()))
                            {
                                string regionMappingStr = row["itemValue"].ToString();
                                // A value "41,3|52,7" sets the mapping for 41 to 3 and adds or
                                // updates 52 with 7. A non-numeric part parses as 0.
                                foreach (string mapStr in regionMappingStr.Split('|'))
                                {
                                    string[] tmp = mapStr.Split(',');
                                    int srcRegion = 0, desRegion = 0;
                                    int.TryParse(tmp[0], out srcRegion);
                                    // A piece without a comma makes tmp[1] throw, which jumps to
                                    // the catch and skips the remaining rows and the daily-count
                                    // step.
                                    int.TryParse(tmp[1], out desRegion);

                                    // Defaults from the reset above are overwritten, and source
                                    // regions not among them are added.
                                    if (CustomSetting.GetInstance().RegionMapping.ContainsKey(srcRegion))
                                    {
                                        CustomSetting.GetInstance().RegionMapping[srcRegion] = desRegion;
                                    }
                                    else
                                    {
                                        CustomSetting.GetInstance().RegionMapping.Add(srcRegion, desRegion);
                                    }
                                }
                            }
                        }
                    }
                }
                // The daily counter's timestamp decides whether its stored count still applies to
                // today.
                DataTable dailyCloudTable = sqlite.GetDataTable(string.Format("select itemValue,updateTime from Settings where cid={0} and itemKey='{1}' and itemType='Enterprise'", NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID,Str_DailyCloudUsedCnt));
                if (dailyCloudTable != null && dailyCloudTable.Rows.Count > 0)
                {
                    DateTime dt = Convert.ToDateTime(dailyCloudTable.Rows[0]["updateTime"]);
                     DateTime tNow = DateTime.Now;
                     tNow = tNow.Date;
                    // Only calendar days are compared: a count saved yesterday at 23:00 and read
                    // today at 00:05 gives a difference of one day, so the count is reset.
                    if (tNow.Subtract(dt.Date).Days > 0)
                    {
                        CustomSetting.GetInstance().DailyCloudUsedCnt = 0;
                        // Deleting the stale row means the next SetDailyCloudUsedCnt inserts a
                        // fresh row with today's timestamp.
                        sqlite.ExecuteNonQuery(string.Format("delete from Settings where cid={0} and itemKey='{1}' and itemType='Enterprise'",UserInfoHelper.GetInstance().Account.UserCID,Str_DailyCloudUsedCnt));
                    }
                    else
                    {
                        // A count saved earlier today is restored; text that does not parse gives
                        // 0.
                        int.TryParse(dailyCloudTable.Rows[0]["itemValue"].ToString(), out setting.DailyCloudUsedCnt); 
                    }
                }
                else
                {
                    // With no stored count, the day starts from zero.
                    CustomSetting.GetInstance().DailyCloudUsedCnt = 0;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetValsaTiaSettings()时发生错误！", ex);
            }
            finally
            {
                // The handle is obtained before the try, so it is always non-null here and is
                // closed even after the early return.
                sqlite.CloseDB(Const.DB_AGSETTING, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// Serializes RegionMapping in the same "src,dest|src,dest" form that
        /// GetValsaTiaSettings parses, with no trailing separator.
        /// </summary>
        public void SetRegionMappingToSettingDB()
        {
            try
            {
                string value = "";
                int i = 0;
                CustomSetting setting = CustomSetting.GetInstance();
                foreach (KeyValuePair<int, int> pair in setting.RegionMapping)
                {
                    value += pair.Key;
                    value += ",";
                    value += pair.Value;
                    // Appends '|' after every pair except the last; for the mapping 41→0 and 42→5
                    // the result is "41,0|42,5", and an empty mapping stores an empty string.
                    if (i < setting.RegionMapping.Count - 1) value += "|";
                    i++;
                }
                // Written under the RegionMapping key, so the next GetValsaTiaSettings call
                // applies it on top of the five defaults.
                setSettingInfo(Str_RegionMapping, value);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        public void SetDailyCloudUsedCnt(int cnt)
        {
            // Saving refreshes updateTime to now, which is the timestamp the daily reset in
            // GetValsaTiaSettings and GetDailyUsedCntDate compare against.
            setSettingInfo(Str_DailyCloudUsedCnt, cnt.ToString());
            // The in-memory count is updated even if the database write failed, because
            // setSettingInfo swallows its errors.
            CustomSetting.GetInstance().DailyCloudUsedCnt = cnt;
        }
        /// <summary>
        /// 更新推广网站
        /// </summary>
        public void UpdateCorpSite()
        {
            // Saves only the domain and default maximum bid, each through a separate
            // insert-or-update.
            setSettingInfo(Str_OurDomain, CustomSetting.GetInstance().Domain);
            setSettingInfo(Str_DefaultMaxBid, CustomSetting.GetInstance().DefaultMaxBid.ToString());
        }
        internal DateTime GetDailyUsedCntDate()
        {
            // Falls back to the current time when the counter has no row or the query fails, so a
            // missing counter reads as belonging to today.
            DateTime date = DateTime.Now;
            try
            {
                string sql = string.Format("select updateTime from Settings where cid={0} and itemKey='{1}' and itemType='Enterprise'", UserInfoHelper.GetInstance().Account.UserCID, Str_DailyCloudUsedCnt);
                SQLite.SQLite sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGSETTING);
                DataTable table = sqlite.GetDataTable(sql);
                // A null table makes this line throw, and the catch then leaves the fallback time
                // in place.
                if (table.Rows.Count > 0)
                {
                    DataRow row = table.Rows[0];
                    date = Convert.ToDateTime(row["updateTime"]);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return date;
        }
    }
}
