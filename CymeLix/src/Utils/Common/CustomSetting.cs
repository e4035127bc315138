/*
 * Holds process-wide user settings in one lazily created instance: rival names, region choices,
 * price defaults and a scheme-to-region mapping. Region lists for both the settings list and a
 * DevExpress combo box come from the crawler's area dictionary. Code 1001 is always left out, and
 * in the combo box a "本地" entry with value 0 comes first. CheckAccNamesList looks through local
 * report files to find accounts whose latest download is at least three days old. The Setting_Dao
 * wrappers at the end pass persistence work to a fresh DAO on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorraTor.Entity;
using NorraTor.Function;
using GarraVia.Entity;
using NorraTor.Common;
using DevExpress.XtraEditors.Controls;
using NorraTor.DataController;
using CymeLix.Dao;
using CymeLix.Utils.Biz.Bid;

namespace CymeLix.Utils.Common
{
    class CustomSetting
    {
        /// <summary>
        /// The public fields are read and written directly by callers; the values set here are only
        /// starting defaults.
        /// </summary>
        public string KeepHistroyFileLimitedTime;
        public bool IsUrlCaseSensitive;
        public string Domain;
        public List<string> RivalList;
        public List<RemoteRegion> RemoteRegionList;
        public double MinPrice = 0.01d;
        public double MinStepSize = 0.10d;
        public double OptPosRatio = 0.1d;
        public float DefaultMaxBid = 30.0f;
        public int DailyCloudUsedCnt = 0;
        public int RegionId = 0;
        /// <summary>
        /// Keyed by scheme; InitRemoteRegions reads the entry for the current scheme to select a
        /// region code, where 0 means the local entry.
        /// </summary>
        public Dictionary<int, int> RegionMapping = null;

        private static object customSettingLock = new object();
        private static CustomSetting instance_customSetting = null;


        /// <summary>
        /// Private so that instances can only come from GetInstance. If initialization throws, the
        /// error is logged and a partly initialized object is still returned.
        /// </summary>
        private CustomSetting()
        {
            try
            {
                this.RivalList = new List<string>();
                this.KeepHistroyFileLimitedTime = "0";
                this.IsUrlCaseSensitive = false;
                this.Domain = null;

                RegionMapping = new Dictionary<int, int>();
            }
            catch (Exception err)
            {
                CLLog.Error(err.Message, err);
            }
        }

        /// <summary>
        /// Rebuilds RemoteRegionList from the crawler's area dictionary each time it is called. An
        /// empty or null dictionary leaves the list empty and logs an error.
        /// </summary>
        public void InitRemoteRegionList()
        {
            RemoteRegionList = new List<RemoteRegion>();
            BaiduServerCrawler.WebClient webClient = CrawlUtil.GetInstance().GetWebClient();
            Dictionary<int, String> areaDic = webClient.GrabAreaDic;
            if (areaDic != null && areaDic.Keys.Count > 0)
            {
                foreach (int adcode in areaDic.Keys)
                {
                    if (adcode == 1001)
                    {
                        continue;
                    }
                    RemoteRegionList.Add(new RemoteRegion(adcode, areaDic[adcode]));
                }
            }
            else
            {
                CLLog.Error("areaDic为空");
            }
        }

        /// <summary>
        /// Joins the rival names with "|", so ["a", "b"] gives "a|b", and an empty list gives an
        /// empty string.
        /// </summary>
        public string Rivals
        {
            get
            {
                string sRivals = string.Empty;
                int count = RivalList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i == 0)
                        sRivals += RivalList[i];
                    else
                        sRivals += "|" + RivalList[i];
                }
                return sRivals;
            }
        }


        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, and the
        /// inner check stops two threads that both passed the outer check from each creating an
        /// instance.
        /// </summary>
        public static CustomSetting GetInstance()
        {
            try
            {
                if (instance_customSetting == null)
                {
                    lock (customSettingLock)
                    {
                        if (instance_customSetting == null)
                        {
                            instance_customSetting = new CustomSetting();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                CLLog.Error(err.Message, err);
            }
            return instance_customSetting;
        }


        /// <summary>
        /// Returns the names, used as both key and value, of accounts whose newest local report
        /// file is at least three whole days old. For example, a latest file from 4 days 2 hours
        /// ago gives Days = 4 and is reported, while one from 2 days 23 hours ago gives Days = 2
        /// and is not. Accounts with no matching file keep DateTime.MinValue and are never
        /// reported. The result is null only for a null or empty input.
        /// </summary>
        public Dictionary<string, string> CheckAccNamesList(List<ZallaBexInfo> accNameList)
        {
            if (accNameList == null || accNameList.Count == 0) return null;
            DateTime curDebugTime = DateTime.Now;
            DateTime syncDebugTime = DateTime.MinValue;
            string path = Application.StartupPath + @"\BatchData\local\";
            var tempAccNameList = new Dictionary<string, string>();
            var synAccNames = this.GetSychronousAcc(accNameList);
            string[] localFileArray = GetDownLoadFileNames(path);
            var accNames = synAccNames.Keys.ToList();
            foreach (string accName in accNames)
            {
                syncDebugTime = DateTime.MinValue;
                // A null file array means no report files exist, so every account is skipped and
                // the result is empty.
                if (localFileArray == null || localFileArray.Length == 0) continue;
                foreach (string file in localFileArray)
                {
                    if (!Function.IsCurAccNameReportFile(file, path, accName)) continue;
                    syncDebugTime = AccTreeData.GetDownDateTime(file);
                    if (syncDebugTime > synAccNames[accName])
                    {
                        synAccNames[accName] = syncDebugTime;
                    }
                }

                // The MinValue check keeps accounts that have never been downloaded out of the
                // stale list.
                if (synAccNames[accName] != DateTime.MinValue)
                {
                    if ((curDebugTime - synAccNames[accName]).Days >= 3)
                    {
                        if (!tempAccNameList.ContainsKey(accName))
                        {
                            tempAccNameList.Add(accName, accName);
                        }
                    }
                }
            }
            return tempAccNameList;
        }
        /// <summary>
        /// Lists the report files in the folder that belong to Baidu accounts in
        /// GlobalSetting.AccountList, without duplicates, and only when a current user account is
        /// set. It returns null instead of an empty array. If the folder is missing,
        /// Directory.GetFiles throws, and the exception reaches the caller.
        /// </summary>
        private string[] GetDownLoadFileNames(string filePath)
        {
            List<string> ret = new List<string>();
            string[] localFileArray = System.IO.Directory.GetFiles(filePath);
            List<ZallaBexInfo> accountList = GlobalSetting.AccountList;
            if (UserInfoHelper.GetInstance().Account.CurUserAccountInfo != null)
            {
                for (int i = 0; i < accountList.Count; ++i)
                {
                    if (accountList[i].SE != (int)SearchEngine.Baidu) continue;
                    foreach (string file in localFileArray)
                    {
                        if (Function.IsCurAccNameReportFile(file, filePath, accountList[i].Accname))
                        {
                            if (ret.Contains(file)) continue;
                            ret.Add(file);
                        }
                    }
                }
            }
            if (ret.Count == 0)
            {
                return null;
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Turns the account list into a dictionary of distinct names, each starting at
        /// DateTime.MinValue. CheckAccNamesList later raises each value to that account's latest
        /// download time.
        /// </summary>
        private Dictionary<string, DateTime> GetSychronousAcc(List<ZallaBexInfo> accNameList)
        {
            Dictionary<string, DateTime> dateTimeDic = new Dictionary<string, DateTime>();
            foreach (ZallaBexInfo accInfo in accNameList)
            {
                if (!dateTimeDic.ContainsKey(accInfo.Accname))
                {
                    dateTimeDic.Add(accInfo.Accname, DateTime.MinValue);
                }
            }
            return dateTimeDic;
        }

        /// <summary>
        /// Clears and refills the combo box, then selects the region mapped to the current scheme.
        /// RegionMapping must already hold an entry for that scheme, because the indexer throws
        /// KeyNotFoundException when the key is missing.
        /// </summary>
        public void InitRemoteRegions(DevExpress.XtraEditors.ImageComboBoxEdit cmbEdit) {
            cmbEdit.Properties.Items.Clear();
            // The local entry has value 0, which matches the "no remote region" default of
            // RegionId.
            cmbEdit.Properties.Items.Add(new ImageComboBoxItem("本地", 0, -1));
            BaiduServerCrawler.WebClient webClient = CrawlUtil.GetInstance().GetWebClient();
            Dictionary<int, String> areaDic = webClient.GrabAreaDic;
            if (areaDic != null && areaDic.Keys.Count > 0)
            {
                ImageComboBoxItem imageComboBoxItem;
                string text;
                foreach (int adcode in areaDic.Keys)
                {
                    if (adcode == 1001)
                    {
                        continue;
                    }
                    text = areaDic[adcode];
                    imageComboBoxItem = new ImageComboBoxItem(text, adcode, -1);
                    cmbEdit.Properties.Items.Add(imageComboBoxItem);
                }
            }
            else
            {
                CLLog.Error("areaDic为空");
            }

            cmbEdit.EditValue = GetInstance().RegionMapping[SchemeUtil.GetInstance().Scheme];
        }

        /// <summary>
        /// This and the two methods below each create a new Setting_Dao for one call; the class
        /// keeps no DAO of its own.
        /// </summary>
        public void SetRegionMappingToSettingDB() {
            Setting_Dao dao = new Setting_Dao();
            dao.SetRegionMappingToSettingDB();
        }

        public void SetDailyCloudUsedCnt(int cnt) {
            Setting_Dao dao = new Setting_Dao();
            dao.SetDailyCloudUsedCnt(cnt);
        }

        public DateTime GetDailyUsedCntDate() {
            Setting_Dao dao = new Setting_Dao();
            return dao.GetDailyUsedCntDate();
        }
    }
}
