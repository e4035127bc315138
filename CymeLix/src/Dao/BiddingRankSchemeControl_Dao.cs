/*
 * Reads and clears per-account data in two SQLite databases: the ad data database and the bidding
 * rank database. Each account in GlobalSetting.AccountList is mapped to its own account-specific
 * table names (AD1, AD2, bidStrategySettings, LocalBidResultHistory_, BidStrategySettings_), and
 * the queries run against those tables. Every public method opens its own connection, either
 * through CommonDaoUtil or by calling OpenDB directly, and closes it in a finally block. Failures
 * are logged and do not propagate. Each method then returns null, false or the partial result it
 * holds at that point. IsTableExistIgnoreCase is the one helper that takes an already-open
 * connection from its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NorraTor.RENTETIX;
using NorraTor.Entity;
using SQLite;
using NorraTor.Common;
using NorraTor.Function;
using CymeLix.Entity;

namespace CymeLix.Dao
{
    class BiddingRankSchemeControl_Dao
    {



        /// <summary>
        /// Returns true as soon as any account's AD1 table has at least one row whose priceRatio is
        /// non-empty. It returns false when no account qualifies, when no such table exists, or
        /// when an error is logged before a match is found.
        /// </summary>
        public  bool IsTableContainsNecessaryColumn()
        {
            bool ret = false;
            SQLite.SQLite sqlite = null;
            try
            {
                sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(NorraTor.Common.Const.DB_AGDATA);
                foreach (ZallaBexInfo accInfo in GlobalSetting.AccountList)
                {
                    int accId = RENTETIXCache.GetAccID(accInfo.Accname);
                    string adGroupTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accId, "AD1");
                    // Accounts whose AD1 table has not been created yet are skipped rather than
                    // treated as an error.
                    if (!sqlite.IsTableExisted(adGroupTableName))
                    {
                        continue;
                    }

                    string sql = string.Format("select priceRatio from {0}", adGroupTableName);
                    DataTable adGroupDataTable = sqlite.GetDataTable(sql);
                    if (adGroupDataTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in adGroupDataTable.Rows)
                        {
                            // A NULL priceRatio comes back as DBNull, whose ToString is empty, so
                            // NULL counts the same as an empty string.
                            if (row["priceRatio"].ToString() != string.Empty)
                            {
                                ret = true;
                                break;
                            }
                        }

                        // The inner break only leaves the row loop, so this second break is needed
                        // to stop scanning the remaining accounts.
                        if (ret)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行IsTableContainsNecessaryColumn时发生错误，错误原因为：" + err);
            }
            finally
            {
                if (sqlite != null)
                    sqlite.CloseDB(NorraTor.Common.Const.DB_AGDATA, NorraTor.Common.Const.DB_PASSWORD);
            }

            return ret;
        }
        /// <summary>
        /// Deletes every bidStrategySettings row of the given scheme from each account's table. It
        /// does nothing when there are no accounts. If one account's delete throws, the rest are
        /// skipped, and deletes already run for earlier accounts stay in place.
        /// </summary>
        public  void ClearAllAccountStrategyInDB(int scheme)
        {
            List<ZallaBexInfo> accList = GlobalSetting.AccountList;
            if (accList == null || accList.Count == 0) return;

            SQLite.SQLite sqlite = null;
            try
            {
                sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(NorraTor.Common.Const.DB_AGBIDDINGRANKDATA);
                foreach (ZallaBexInfo accInfo in accList)
                {
                    int accId = RENTETIXCache.GetAccID(accInfo.Accname);

                    string tableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accId, "bidStrategySettings");
                    // For example, scheme 2 produces "delete from <account table> where scheamId =
                    // 2", using the column name exactly as it is spelled here.
                    string sql = string.Format("delete from {0} where scheamId = {1}", tableName, scheme);
                    sqlite.ExecuteNonQuery(sql);
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行ClearAllAccountStrategyInDB时发生错误，错误原因为：" + err);
            }
            finally
            {
                if (sqlite != null)
                    sqlite.CloseDB(NorraTor.Common.Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }
        /// <summary>
        /// Builds one flat tree table of accounts, ad groups and keywords for a tree control. Each
        /// row has nodeid, parentid, des and imageindex, and children point to their parent's
        /// nodeid. Any exception discards the whole table and returns null.
        /// </summary>
        public  DataTable GetAllAccountDataTable()
        {
            DataTable accTable = null;
            SQLite.SQLite sqlite = null;
            try
            {
                List<ZallaBexInfo> accList = GlobalSetting.AccountList;
                if (accList == null || accList.Count < 0)
                {
                    return null;
                }

                sqlite = CommonDaoUtil.GetInstance().getSQLiteByDBName(NorraTor.Common.Const.DB_AGDATA);
                accTable = new DataTable();
                accTable.Columns.Add("nodeid");
                accTable.Columns.Add("parentid");
                accTable.Columns.Add("des");
                accTable.Columns.Add("imageindex");

                // The id and image columns are typed Int64, so the merged rows from the SQL
                // selects land in numeric columns; des stays a string.
                accTable.Columns["nodeid"].DataType = Type.GetType("System.Int64");
                accTable.Columns["parentid"].DataType = Type.GetType("System.Int64");
                accTable.Columns["imageindex"].DataType = Type.GetType("System.Int64");

                DataRow row;
                string sql2;
                string sql3;
                foreach (ZallaBexInfo accInfo in accList)
                {
                    row = accTable.NewRow();
                    row["nodeid"] = RENTETIXCache.GetAccID(accInfo.Accname);
                    // A parentid of -1 marks an account as a root node.
                    row["parentid"] = -1;
                    row["des"] = accInfo.Accname;
                    // Account image index is 1 when paused and 0 otherwise; ad groups and keywords
                    // use the ranges above these, set in the queries below.
                    row["imageindex"] = accInfo.IsPaused ? 1 : 0;
                    accTable.Rows.Add(row);

                    string adGroupTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accInfo.Accid, "AD1");
                    string keywordTableName = CommonDaoUtil.GetInstance().getEnterpriseTableNameByAccid(accInfo.Accid, "AD2");
                    // The account row has already been added, so an account without both AD tables
                    // still appears as a leaf node.
                    if (!IsTableExistIgnoreCase(sqlite, adGroupTableName) || !IsTableExistIgnoreCase(sqlite, keywordTableName))
                    {
                        continue;
                    }

                    // The pause flag is offset per level: an ad group with pause = 1 gets
                    // imageindex 3, and a keyword with pause = 0 gets 4. Ad groups hang under
                    // parentid accid, and keywords hang under their ad group's src1.
                    sql2 = string.Format("select src1 as nodeid, CAST(accid as long) as parentid, des1 as des, pause + 2 as imageindex from {0}", adGroupTableName);
                    sql3 = string.Format("select src2 as nodeid, src1 as parentid, des2 as des, pause + 4 as imageindex from {0}", keywordTableName);
                    DataTable adGroupDataTable = sqlite.GetDataTable(sql2);
                    DataTable keywordDataView = sqlite.GetDataTable(sql3);

                    // Ad groups are merged only if the keyword query also returned rows, so an
                    // account with ad groups but no keywords shows no children.
                    if (adGroupDataTable == null || adGroupDataTable.Rows.Count == 0 || keywordDataView == null || keywordDataView.Rows.Count == 0)
                    {
                        continue;
                    }
                    // The SQL aliases match accTable's column names, so Merge appends the rows
                    // into the same four columns.
                    accTable.Merge(adGroupDataTable);
                    accTable.Merge(keywordDataView);
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行GetAllAccountDataTable时发生错误，错误原因为：" + err);
                accTable = null;
            }
            finally
            {
                if (sqlite != null)
                    sqlite.CloseDB(NorraTor.Common.Const.DB_AGDATA, Const.DB_PASSWORD);
            }

            return accTable;
        }
        /// <summary>
        /// Checks whether a table exists by comparing names from sqlite_master in lower case, so
        /// "ad1_5" matches "AD1_5". It returns false for a null connection, an empty name or a
        /// query error.
        /// </summary>
        public  bool IsTableExistIgnoreCase(SQLite.SQLite sqlite, string tableName)
        {
            if (sqlite == null || string.IsNullOrEmpty(tableName)) return false;

            bool isTableExitIgnoreCase = false;
            try
            {
                string sql = "SELECT * FROM sqlite_master WHERE type='table'";
                DataTable dt = sqlite.GetDataTable(sql);
                if (dt != null && dt.Rows.Count != 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (tableName.ToLower().Equals(dr["name"].ToString().ToLower()))
                        {
                            isTableExitIgnoreCase = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行IsTableExistIgnoreCase()时发生错误，错误原因为：" + err);
            }
            finally
            {
                // This only clears the local parameter. The connection stays open and remains
                // owned by the caller.
                sqlite = null;
            }

            return isTableExitIgnoreCase;
        }
        /// <summary>
        /// Collects bid results from every account's LocalBidResultHistory_&lt;accid&gt; table into
        /// one dictionary keyed by bidHistoryId. It returns null when no account has rows. If a row
        /// fails to parse, the error is logged and the entries gathered so far are returned.
        /// </summary>
        public  Dictionary<string, BidHistoryInfo> GetBidResultDataFromDB()
        {
            Dictionary<string, BidHistoryInfo> retDic = null;
            SQLite.SQLite sqlite = null;
            try
            {
                sqlite = new SQLite.SQLite();
                sqlite.OpenDB(NorraTor.Common.Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
                int count = GlobalSetting.AccountList.Count;
                for (int i = 0; i < count; i++)
                {
                    int accid = GlobalSetting.AccountList[i].Accid;
                    string strSql = string.Format(@"SELECT bidHistoryId,bidSuccessYn,originalBid,afterwardBid,originalRank,afterwardRank,msg FROM LocalBidResultHistory_" + accid + "");
                    DataTable dt = sqlite.GetDataTable(strSql);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        if (retDic == null)
                        {
                            retDic = new Dictionary<string, BidHistoryInfo>();
                        }
                        string tradeid;
                        BidHistoryInfo bidhistoryInfo;
                        foreach (DataRow row in dt.Rows)
                        {
                            tradeid = row["bidHistoryId"].ToString();
                            // Keys are shared across accounts, so when an id repeats, the first
                            // row read wins and later ones are ignored.
                            if (!retDic.ContainsKey(tradeid))
                            {
                                bidhistoryInfo = new BidHistoryInfo();
                                // A bidSuccessYn of 1 means success; any other integer means
                                // failure. A non-numeric value throws and ends the scan.
                                bidhistoryInfo.Bidresult = int.Parse(row["bidSuccessYn"].ToString()) == 1;
                                bidhistoryInfo.LastBid = double.Parse(row["originalBid"].ToString());
                                bidhistoryInfo.CurrentBid = double.Parse(row["afterwardBid"].ToString());
                                bidhistoryInfo.LastRankInfo = row["originalRank"].ToString();
                                bidhistoryInfo.CurrentRankInfo = row["afterwardRank"].ToString();
                                // A NULL msg is stored as an empty string, so consumers never see
                                // null here.
                                bidhistoryInfo.Msg = row.IsNull("msg") == true ? "" : row["msg"].ToString();
                                retDic.Add(tradeid, bidhistoryInfo);
                            }
                        }
                        dt = null;
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("GetBidResultDataFromDB()", ex);
            }
            finally
            {
                if (null!=sqlite)
                sqlite.CloseDB(NorraTor.Common.Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
            return retDic;
        }
        /// <summary>
        /// Returns every row of BidStrategySettings_&lt;accid&gt; for one account, or null if the
        /// table cannot be read.
        /// </summary>
        public  DataTable GetKeywordBiddingDataFromDB(int accid)
        {
            DataTable dt = null;
            SQLite.SQLite sqlite = null;
            try
            {
                sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
                string strSql = string.Format(@"SELECT * FROM BidStrategySettings_{0}", accid);
                dt = sqlite.GetDataTable(strSql);
            }
            catch (Exception ex)
            {
                CLLog.Error("GetKeywordBiddingDataFromDB()", ex);
            }
            finally
            {
                if (null != sqlite)
                    sqlite.CloseDB(NorraTor.Common.Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
            return dt;
        }
        /// <summary>
        /// Maps each account id in DOWNLOAD_INFO to its download status (Name), formatted download
        /// time (Value) and message (AddtionalValue). It returns null when the table has no rows or
        /// when any row fails to parse.
        /// </summary>
        public  Dictionary<int, NameValuePair> GetMediaAccountsInformation()
        {
            SQLite.SQLite sqlite = null;
            Dictionary<int, NameValuePair> retDic = null;
            try
            {

                sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGDATA, NorraTor.Common.Const.DB_PASSWORD);
                string strSql = "SELECT * FROM DOWNLOAD_INFO";
                DataTable dt = sqlite.GetDataTable(strSql);
                if (dt != null)
                {
                    int accId;
                    NameValuePair nameValuePair;
                    foreach (DataRow row in dt.Rows)
                    {
                        accId = int.Parse(row["ACCID"].ToString());
                        if (retDic == null)
                        {
                            retDic = new Dictionary<int, NameValuePair>();
                        }
                        // When DOWNLOAD_INFO holds several rows for one ACCID, only the first row
                        // read is kept.
                        if (!retDic.ContainsKey(accId))
                        {
                            nameValuePair = new NameValuePair();
                            nameValuePair.Name = row["STATUS"].ToString();
                            // The pattern gives the year, month and day with Chinese unit
                            // characters, no zero padding on month and day, and a 24-hour time
                            // without padding on the hour.
                            nameValuePair.Value = DateTime.Parse(row["DOWNLOADTIME"].ToString()).ToString("yyyy'年'M'月'd'日' H:mm");
                            nameValuePair.AddtionalValue = row["MSG"].ToString();
                            retDic.Add(accId, nameValuePair);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetMediaAccountsInformation()时发生错误，错误原因为：" + ex);
                retDic = null;
            }
            finally
            {
                // Unlike the other methods, this close has no null check, so it relies on the
                // constructor above having succeeded.
                sqlite.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
                sqlite = null;
            }
            return retDic;
        }



    }
}
