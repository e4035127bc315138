/*
 * Writes the application details held in UserInfoHelper's Custom.AppInfo to an XML file in the
 * current user's Personal folder, at AGConfig\<Const.REGNAME>.config, and reads that file back
 * into a new AGApplicationInfo. The writer rebuilds the whole document on every call and replaces
 * the file. The reader returns null when the file is absent, empty or unreadable. A private group
 * of methods keeps string values under HKEY_LOCAL_MACHINE\SOFTWARE\<Const.REGNAME>. Both readers
 * share transVersion and transDateTime, which turn text into a float or a DateTime and fall back
 * to 0 or DateTime.MinValue instead of throwing.
 */
using NorraTor.Entity;
using NorraTor.Function;
using Microsoft.Win32;
using System;
using System.IO;
using System.Xml;

namespace NorraTor.Common.Config
{
    /// <summary>
    /// 应用程序配置文件处理类
    /// </summary>
    public class AGApplicationConfig
    {
        /// <summary>
        /// Folder the reader looks in, resolved once when the object is built.
        /// SaveAGApplicationInfoToXml resolves its own local copy when it is called, so both point
        /// at the same place unless the Personal folder changes in between.
        /// </summary>
        private string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public AGApplicationConfig()
        {
        }

        /// <summary>
        /// 保存程序配置信息
        /// </summary>
        public void SaveAGApplicationInfoToXml()
        {
            //创建一个新的xml文件
            XmlDocument doc = new XmlDocument();

            XmlDeclaration xmldecl;
            // The declaration is appended first, so it is child 0 of the document and the root
            // element becomes child 1. The doc.ChildNodes.Item(1) calls below depend on that order
            // to reach the root.
            xmldecl = (XmlDeclaration)doc.CreateNode(XmlNodeType.XmlDeclaration, "xml", null);
            xmldecl.Standalone = "yes";
            xmldecl.Encoding = "utf-8";
            doc.AppendChild(xmldecl);
            // The root element is NorraTor in namespace AGRoot; the reader only looks at child
            // element names, so the namespace is not checked on load.
            XmlElement root = (XmlElement)doc.CreateNode(XmlNodeType.Element, "NorraTor", "AGRoot");
            doc.AppendChild(root);//添加根节点

            // 增加1个子节点
            XmlElement xe1 = doc.CreateElement("Version");
            // 给节点添加innerText
            XmlText xt = doc.CreateTextNode(UserInfoHelper.GetInstance().Custom.AppInfo.Version.ToString());
            xe1.AppendChild(xt);
            // Each value becomes one child element of the root, in this fixed order. The reader
            // matches elements by name, so the order is not needed on load.
            doc.ChildNodes.Item(1).AppendChild(xe1);

            XmlElement xe2 = doc.CreateElement("DBVersion");
            XmlText xt2 = doc.CreateTextNode(UserInfoHelper.GetInstance().Custom.AppInfo.DBVersion.ToString());
            xe2.AppendChild(xt2);
            doc.ChildNodes.Item(1).AppendChild(xe2);

            XmlElement xe3 = doc.CreateElement("UpdateTime");
            // Version, DBVersion and UpdateTime are written with the culture-sensitive ToString.
            // They are read back with float.TryParse and DateTime.TryParse under the current
            // culture, so a file written under one culture may not read back to the same value
            // under another.
            XmlText xt3 = doc.CreateTextNode(UserInfoHelper.GetInstance().Custom.AppInfo.UpdateTime.ToString());
            xe3.AppendChild(xt3);
            doc.ChildNodes.Item(1).AppendChild(xe3);

            XmlElement xe4 = doc.CreateElement("InstallPath");
            XmlText xt4 = doc.CreateTextNode(UserInfoHelper.GetInstance().Custom.AppInfo.InstallPath);
            xe4.AppendChild(xt4);
            doc.ChildNodes.Item(1).AppendChild(xe4);

            XmlElement xe5 = doc.CreateElement("DataPath");
            XmlText xt5 = doc.CreateTextNode(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath);
            xe5.AppendChild(xt5);
            doc.ChildNodes.Item(1).AppendChild(xe5);

            //获取插件库版本号
            XmlElement xe6 = doc.CreateElement("CrawlerLibraryVersion");
            XmlText xt6 = doc.CreateTextNode(UserInfoHelper.GetInstance().Custom.AppInfo.CrawlerLibraryVersion.ToString());
            xe6.AppendChild(xt6);
            doc.ChildNodes.Item(1).AppendChild(xe6);

            //保存文件，如果已经存在则先删除该文件
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The AGConfig folder is created on demand, so the first save works without any setup.
            if (!Directory.Exists(path + "\\AGConfig"))
            {
                Directory.CreateDirectory(path + "\\AGConfig");
            }
            // The old file is removed before saving, so the result holds only the six elements
            // just built.
            if (File.Exists(path + "\\AGConfig\\" + Const.REGNAME + ".config"))
            {
                File.Delete(path + "\\AGConfig\\" + Const.REGNAME + ".config");
            }
            doc.Save(path + "\\AGConfig\\" + Const.REGNAME + ".config");
        }

        /// <summary>
        /// 获取应用程序的配置信息
        /// </summary>
        /// <returns></returns>
        public AGApplicationInfo GetAGApplicationInfoFromXml()
        {
            //如果当前程序没有安装，则返回null
            if (!File.Exists(path + "\\AGConfig\\" + Const.REGNAME + ".config"))
            {
                // A missing file is taken to mean there are no saved settings. It gives null
                // without writing to the log.
                return null;
            }

            AGApplicationInfo agInfo = null;
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(path + "\\AGConfig\\" + Const.REGNAME + ".config");
                XmlElement xmlElement = xDoc.DocumentElement;
                XmlNodeList nodes = xmlElement.ChildNodes;

                // A root with no children leaves agInfo null, so an empty document also yields
                // null. Child nodes of any kind count toward this test.
                if (nodes != null && nodes.Count > 0)
                {
                    agInfo = new AGApplicationInfo();
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes.Item(i);
                        // Names are compared upper-cased, so version and VERSION both match.
                        // Elements with other names are skipped, a repeated element overwrites the
                        // earlier value, and a property with no element keeps whatever
                        // AGApplicationInfo starts it with.
                        if (node.Name.ToUpper() == "Version".ToUpper())
                        {
                            agInfo.Version = transVersion(node.InnerText);
                        }
                        else if (node.Name.ToUpper() == "DBVersion".ToUpper())
                        {
                            agInfo.DBVersion = transVersion(node.InnerText);
                        }
                        else if (node.Name.ToUpper() == "UpdateTime".ToUpper())
                        {
                            agInfo.UpdateTime = transDateTime(node.InnerText);
                        }
                        else if (node.Name.ToUpper() == "InstallPath".ToUpper())
                        {
                            agInfo.InstallPath = node.InnerText;
                        }
                        else if (node.Name.ToUpper() == "DataPath".ToUpper())
                        {
                            agInfo.DataPath = node.InnerText;
                        }
                        //获取插件库版本号
                        else if (node.Name.ToUpper() == "CrawlerLibraryVersion".ToUpper())
                        {
                            agInfo.CrawlerLibraryVersion = transVersion(node.InnerText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or reading, such as malformed XML, is logged and turns
                // the result into null. Callers therefore see the same null as for a missing file.
                CLLog.Error("GetAGApplicationInfoFromXml() Error.", ex);
                agInfo = null;
            }

            return agInfo;
        }

        #region 程序安装目录存放在注册表，弃用
        #region 操作注册表

        /// <summary>
        /// 保存程序配置信息
        /// </summary>
        /// <returns></returns>
        private void SaveAGApplicationInfo()
        {
            // Each value is stored as a string registry value named after its property. WTRegedit
            // reopens the key on every call.
            WTRegedit("Version", UserInfoHelper.GetInstance().Custom.AppInfo.Version.ToString());
            WTRegedit("DBVersion", UserInfoHelper.GetInstance().Custom.AppInfo.DBVersion.ToString());
            WTRegedit("UpdateTime", UserInfoHelper.GetInstance().Custom.AppInfo.UpdateTime.ToString());
            WTRegedit("InstallPath", UserInfoHelper.GetInstance().Custom.AppInfo.InstallPath);
            WTRegedit("DataPath", UserInfoHelper.GetInstance().Custom.AppInfo.DataPath);
        }

        /// <summary>
        /// 获取程序配置信息
        /// </summary>
        /// <returns></returns>
        private AGApplicationInfo GetAGApplicationInfo()
        {
            // Without the application key there is nothing to read, so null is returned before any
            // value lookups.
            if (!isRegistDataExisted())
            {
                return null;
            }
            AGApplicationInfo agInfo = new AGApplicationInfo();
            // A property is filled only when isRegeditExit finds a subkey with that exact,
            // case-sensitive name. getRegistData then reads the value of the same name from the
            // application key.
            if (isRegeditExit("Version"))
            {
                agInfo.Version = transVersion(getRegistData("Version"));
            }
            if (isRegeditExit("DBVersion"))
            {
                agInfo.DBVersion = transVersion(getRegistData("DBVersion"));
            }
            if (isRegeditExit("UpdateTime"))
            {
                agInfo.UpdateTime = transDateTime(getRegistData("UpdateTime"));
            }
            if (isRegeditExit("InstallPath"))
            {
                agInfo.InstallPath = getRegistData("InstallPath");
            }
            if (isRegeditExit("DataPath"))
            {
                agInfo.DataPath = getRegistData("DataPath");
            }
            return agInfo;
        }

        /// <summary>
        /// Parses with the current culture. Text that does not parse, including empty or null text,
        /// gives 0; for example "2.5" gives 2.5 and "abc" gives 0.
        /// </summary>
        private float transVersion(string version)
        {
            float v = 0;
            float.TryParse(version, out v);
            return v;
        }

        /// <summary>
        /// Unparseable, empty or null text yields DateTime.MinValue instead of an exception.
        /// </summary>
        private DateTime transDateTime(string datetime)
        {
            DateTime dt = DateTime.MinValue;
            DateTime.TryParse(datetime, out dt);
            return dt;
        }

        /// <summary>
        /// 判断注册表中的该项是否存在
        /// </summary>
        /// <returns></returns>
        private bool isRegistDataExisted()
        {
            bool returnvalue = false; ;
            try
            {
                // Opening SOFTWARE with write access under HKEY_LOCAL_MACHINE can fail without
                // enough rights. Any exception is logged and reported as false, so an access
                // failure looks the same as a missing key.
                RegistryKey myReg = Registry.LocalMachine;
                RegistryKey myReg1 = myReg.OpenSubKey("SOFTWARE", true);
                RegistryKey myReg2 = myReg1.OpenSubKey(Const.REGNAME, true);
                returnvalue = !(myReg2 == null);
            }
            catch (Exception ex)
            {
                CLLog.Error("isRegistDataExisted", ex);
            }
            return returnvalue;
        }

        /// <summary>
        /// 创建注册表中相应的数据项
        /// </summary>
        private void createRegeditSubKey()
        {
            // CreateSubKey opens the key if it already exists, so calling this twice has the same
            // effect as calling it once.
            RegistryKey myReg = Registry.LocalMachine;
            RegistryKey myReg1 = myReg.OpenSubKey("SOFTWARE", true);
            //创建软件名称子项
            myReg1.CreateSubKey(Const.REGNAME);
        }

        /// <summary>
        /// 删除注册表中相应的数据项
        /// </summary>
        private void deleteRegeditSubKey()
        {
            RegistryKey myReg = Registry.LocalMachine;
            RegistryKey myReg1 = myReg.OpenSubKey("SOFTWARE", true);
            // DeleteSubKeyTree removes the key together with all its values and subkeys, and
            // throws when the key does not exist.
            myReg1.DeleteSubKeyTree(Const.REGNAME);
        }

        /// <summary>
        /// 获取注册表中对应key的值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string getRegistData(string name)
        {
            string registData;
            RegistryKey myReg = Registry.LocalMachine;
            RegistryKey myReg1 = myReg.OpenSubKey("SOFTWARE", true);
            RegistryKey myReg2 = myReg1.OpenSubKey(Const.REGNAME, true);
            // GetValue returns null for a missing value, so the value must exist before this call
            // or ToString throws.
            registData = myReg2.GetValue(name).ToString();
            return registData;
        }

        /// <summary>
        /// 更新注册表中对应key的值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="tovalue"></param>
        private void WTRegedit(string name, string tovalue)
        {
            RegistryKey myReg = Registry.LocalMachine;
            RegistryKey myReg1 = myReg.OpenSubKey("SOFTWARE", true);
            // CreateSubKey opens or creates the application key, so writing works whether or not
            // the key exists yet. An existing value of the same name is replaced.
            RegistryKey myReg2 = myReg1.CreateSubKey(Const.REGNAME);
            myReg2.SetValue(name, tovalue);
        }

        /// <summary>
        /// 删除注册表中对应名称的子项
        /// </summary>
        /// <param name="name"></param>
        private void DeleteRegist(string name)
        {
            RegistryKey myReg = Registry.LocalMachine;
            RegistryKey myReg1 = myReg.OpenSubKey("SOFTWARE", true);
            RegistryKey myReg2 = myReg1.OpenSubKey(Const.REGNAME, true);
            string[] names = myReg2.GetSubKeyNames();
            // Only a subkey whose name matches exactly is deleted, so an absent name is ignored
            // instead of throwing.
            foreach (string strName in names)
            {
                if (strName == name) myReg2.DeleteSubKeyTree(name);
            }
        }

        /// <summary>
        /// 判断注册表中是否有对应key的值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool isRegeditExit(string name)
        {
            bool exit = false;
            RegistryKey myReg = Registry.LocalMachine;
            RegistryKey myReg1 = myReg.OpenSubKey("SOFTWARE", true);
            RegistryKey myReg2 = myReg1.OpenSubKey(Const.REGNAME, true);
            // Scans the names of the application key's subkeys with a case-sensitive comparison
            // and returns at the first match. The application key must exist beforehand.
            string[] strRegName = myReg2.GetSubKeyNames();
            foreach (string regName in strRegName)
            {
                if (regName == name)
                {
                    exit = true;
                    return exit;
                }
            }
            return exit;
        }
        #endregion
        #endregion
    }
}
