/*
 * Holds the list of bidding schemes and the selected scheme ID in one shared instance, and loads
 * and saves per-user scheme names in an INI-style text file. Lookups scan SchemeList for the first
 * matching ID. SaveUserSchemeConfiguration reads the whole file through
 * GetUserSchemeConfiguration, replaces the current user's section with the renamed custom schemes,
 * and passes the merged dictionary to WriteUserSchemeConfigurationToFile, which rewrites the file
 * in the layout the reader expects.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Net.Sockets;
using NorraTor.Function;
using CymeLix.Entity;
using System.IO;
using NorraTor.Common;
using System.Text;

namespace CymeLix.Utils.Common
{
    public class SchemeUtil
    {

        #region 全局属性

        public int Scheme = -1;
        public int DefaultSchemeID = 41;

        /// <summary>
        /// Public and mutable; only entries with CanModified true and IsDefaultName false are
        /// persisted, so a renamed scheme must have IsDefaultName cleared to be saved.
        /// </summary>
        public List<SchemeInfo> SchemeList = null;

        /// <summary>
        /// Written as the first line of every saved file; on read, any other first line, including
        /// an empty one, yields an empty configuration.
        /// </summary>
        private static string _verstr = ";For Version 1";//版本号
        //配置文件中版本必须一致

        private SchemeUtil()
        {
            // Seeds IDs 41-43 for PC and 51-52 for mobile; 41 and 51 cannot be modified, and all
            // begin with IsDefaultName set, so nothing is saved until a name changes.
            Scheme = DefaultSchemeID;
            SchemeList = new List<SchemeInfo>();
            SchemeList.Add(new SchemeInfo("快速竞价-PC端", SchemeId: 41, CanModified: false, IsDefaultName: true, IsPcDevice: true));
            SchemeList.Add(new SchemeInfo("自定义方案-PC端", SchemeId: 42, CanModified: true, IsDefaultName: true, IsPcDevice: true));
            SchemeList.Add(new SchemeInfo("自定义方案2-PC端", SchemeId: 43, CanModified: true, IsDefaultName: true, IsPcDevice: true));
            //移动端
            SchemeList.Add(new SchemeInfo("快速竞价-移动端", SchemeId: 51, CanModified: false, IsDefaultName: true, IsPcDevice: false));
            SchemeList.Add(new SchemeInfo("自定义方案-移动端", SchemeId: 52, CanModified: true, IsDefaultName: true, IsPcDevice: false));
        }

        private static object _lock = new object();
        private static SchemeUtil _instance = null;
        /// <summary>
        /// The outer null test skips the lock once the instance exists, and the inner one stops two
        /// threads that both passed the outer test from each building one. If construction throws,
        /// the error is logged and null is returned.
        /// </summary>
        public static SchemeUtil GetInstance()
        {
            try
            {
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new SchemeUtil();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return _instance;
        }
        #endregion

        /// <summary>
        /// Returns the flag of the first scheme with this ID, or false for an unknown ID, so
        /// callers cannot tell an unknown ID from a mobile one.
        /// </summary>
        public bool IsPcDevice(int schemeId)
        {
            bool isPc = false;
            foreach (SchemeInfo m in SchemeList)
            {
                if (m.SchemeId == schemeId)
                {
                    isPc = m.IsPcDevice;
                    break;
                }
            }
            return isPc;
        }
        /// <summary>
        /// Name of the scheme whose ID equals Scheme, or an empty string when none matches, for
        /// example after Scheme is set to an ID absent from SchemeList.
        /// </summary>
        public string GetSchemeName()
        {
            string name = string.Empty;
            foreach (SchemeInfo m in SchemeList)
            {
                if (m.SchemeId == Scheme)
                {
                    name = m.SchemeName;
                    break;
                }
            }
            return name;
        }
        public string GetSchemeName(int schemeId)
        {
            string name = string.Empty;
            foreach (SchemeInfo m in SchemeList)
            {
                if (m.SchemeId == schemeId)
                {
                    name = m.SchemeName;
                    break;
                }
            }
            return name;
        }


        /// <summary>
        /// Parses the file into user ID mapped to (scheme ID mapped to name). Example: lines ';For
        /// Version 1', '[u1]', '42=Plan A' give u1 mapped to {42: 'Plan A'}. A missing file returns
        /// an empty dictionary, and users with no valid entries get no key.
        /// </summary>
        public Dictionary<string, Dictionary<int, string>> GetUserSchemeConfiguration()
        {
            Dictionary<string, Dictionary<int, string>> userSchemeSetDic = new Dictionary<string, Dictionary<int, string>>();
            string filePath = string.Format("{0}/config/UserSchemeSet.ini", Application.StartupPath);
            if (File.Exists(filePath))
            {
                using (StreamReader sw = new StreamReader(filePath, Encoding.GetEncoding("GB2312")))
                {
                    //取版本信息
                    string line = sw.ReadLine();
                    if (!string.IsNullOrEmpty(line) && line == _verstr)
                    {
                        string curUser = string.Empty;
                        curUser = sw.ReadLine();
                        while (!string.IsNullOrEmpty(curUser) && !sw.EndOfStream)
                        {
                            string userTmp = curUser.Trim('[', ']');
                            string userLine = sw.ReadLine();
                            // A blank line ends this inner loop but leaves curUser unchanged, so
                            // entries after it are still added to the same user.
                            while (!string.IsNullOrEmpty(userLine))
                            {
                                if (userLine.Contains("="))
                                {
                                    string[] lineValue = userLine.Split('=');
                                    // Lines that split into other than two parts, such as a name
                                    // containing '=', are skipped; int.Parse throws on a
                                    // non-numeric ID.
                                    if (lineValue.Length == 2)
                                    {
                                        int schemeId = int.Parse(lineValue[0]);
                                        string schemaName = lineValue[1];

                                        if (!userSchemeSetDic.ContainsKey(userTmp))
                                        {
                                            Dictionary<int, string> userSchema = new Dictionary<int, string>();
                                            userSchemeSetDic.Add(userTmp, userSchema);
                                        }
                                        if (!userSchemeSetDic[userTmp].ContainsKey(schemeId))
                                        {
                                            userSchemeSetDic[userTmp].Add(schemeId, schemaName);
                                        }
                                    }
                                    if (!sw.EndOfStream)
                                    {
                                        userLine = sw.ReadLine();
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    // A line without '=' is taken as the next user's header and
                                    // hands control back to the outer loop.
                                    curUser = userLine;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return userSchemeSetDic;
        }
        /// <summary>
        /// The section key comes from the signed-in account in UserInfoHelper. Reading first keeps
        /// other users' sections, because the file is rewritten in full.
        /// </summary>
        public void SaveUserSchemeConfiguration()
        {
            string userId = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            Dictionary<string, Dictionary<int, string>> userSchemeSetDic = GetUserSchemeConfiguration();
            #region[存储自定义方案]
            Dictionary<int, string> curUserDic = new Dictionary<int, string>();
            for (int i = 0; i < SchemeList.Count; i++)
            {
                SchemeInfo m = SchemeList[i];
                if (m.CanModified && !m.IsDefaultName)
                {
                    curUserDic.Add(m.SchemeId, m.SchemeName);
                }
            }
            // With no renamed schemes the user's existing section is left as read rather than
            // removed; otherwise the whole section is replaced, dropping IDs no longer renamed.
            if (curUserDic.Count != 0)
            {
                if (userSchemeSetDic.ContainsKey(userId))
                {
                    userSchemeSetDic[userId] = curUserDic;
                }
                else
                {
                    userSchemeSetDic.Add(userId, curUserDic);
                }
            }
            #endregion
            WriteUserSchemeConfigurationToFile(userSchemeSetDic);
        }
        /// <summary>
        /// Does nothing for a null or empty dictionary, so the existing file stays as is. Otherwise
        /// it creates the config folder if needed, deletes the old file and writes the version
        /// line, '[user]' headers and 'id=name' lines in GB2312, the encoding the reader uses.
        /// </summary>
        private void WriteUserSchemeConfigurationToFile(Dictionary<string, Dictionary<int, string>> userSchemeSetDic)
        {
            if (userSchemeSetDic == null || userSchemeSetDic.Count == 0) return;
            string filePathDir = string.Format("{0}/config", Application.StartupPath);
            string filePath = string.Format("{0}/UserSchemeSet.ini", filePathDir);
            if (!Directory.Exists(filePathDir))
            {
                Directory.CreateDirectory(filePathDir);
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.GetEncoding("GB2312")))
            {
                sw.WriteLine(_verstr);
                foreach (string userId in userSchemeSetDic.Keys)
                {
                    string userName = "[" + userId + "]";
                    sw.WriteLine(userName);
                    Dictionary<int, string> userSchemeSet = userSchemeSetDic[userId];
                    foreach (int schemeId in userSchemeSet.Keys)
                    {
                        string schemeName = schemeId + "=" + userSchemeSet[schemeId];
                        sw.WriteLine(schemeName);
                    }
                }
            }
        }
    }


}
