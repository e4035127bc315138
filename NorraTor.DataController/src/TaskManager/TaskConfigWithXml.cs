using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using NorraTor.Common;
using NorraTor.Entity.TaskManager;
using NorraTor.DDL;
using NorraTor.RENTETIX;
using System.Collections.Generic;

namespace NorraTor.DataController.TaskManager
{
    public class TaskConfigWithXml
    {
        #region 保存任务配置数据到XML
        /// <summary>
        /// Shared static document: GetXmlElementByID reads it, so GetAGReportFromXml must load into
        /// it before calling that helper.
        /// </summary>
        private static XmlDocument taskXml = null;
        private static string downloadFileServerURL = "http://203.0.113.10:2093/DownLoad.aspx";
        /// <summary>
        /// 保存任务配置到xml
        /// </summary>
        /// <param name="agTask"></param>
        /// <param name="fileName"></param>
        /// <returns>返回配置文件名(带路径)</returns>
        public static string SaveAGTaskToXml(AGTask agTask, string fileName)
        {
            #region 判断是否存在带路径的XML配置文件
            if (agTask != null && string.IsNullOrEmpty(fileName))
                return fileName;
            #endregion
            #region 检测文件夹
            // Both folders are made in order so that the upload path built below always has an
            // existing parent.
            if (!Directory.Exists(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task"))
                Directory.CreateDirectory(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task");
            if (!Directory.Exists(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload"))
                Directory.CreateDirectory(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload");
            //检测文件是否存在
            if (!File.Exists(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload\\" + fileName))
            {
                File.Delete(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload\\" + fileName);
            }
            //文件路径
            string path = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload\\" + fileName;
            #endregion
            taskXml = new XmlDocument();
            #region 节点
            //xml文件第一个节点，设置编码纺织
            XmlDeclaration xmlDec = (XmlDeclaration)taskXml.CreateNode(XmlNodeType.XmlDeclaration, "xml", string.Empty);
            // Standalone and Encoding go into the declaration that Save writes at the top of the
            // file.
            xmlDec.Standalone = "yes";
            xmlDec.Encoding = "utf-8";
            taskXml.AppendChild(xmlDec);

            //xml文件的主节点
            XmlElement refClass = (XmlElement)taskXml.CreateNode(XmlNodeType.Element, "Task", string.Empty);
            // Declares "Task" as the default namespace. After the file is reloaded the root is in
            // that namespace, and GetAGReportFromXml finds it by namespace URI through
            // GetXmlElementByID, not by tag name.
            refClass.SetAttribute("xmlns", "Task");

            refClass.SetAttribute("TaskName", agTask.TaskName);
            // Cid comes from the logged-in account, not from agTask, so the reader gets the Cid of
            // the user who saved the file.
            refClass.SetAttribute("Cid", UserInfoHelper.GetInstance().Account.UserCID.ToString());
            // bool.ToString writes "True" or "False", which bool.TryParse in the reader accepts
            // regardless of case.
            refClass.SetAttribute("Pause", agTask.Pause.ToString());
            refClass.SetAttribute("SendEmail", agTask.SendEmail.ToString());
            refClass.SetAttribute("EmailAddress", agTask.EmailAddress);

            taskXml.AppendChild(refClass);

            List<AGTaskScope> taskScopeList = agTask.TaskScope;

            XmlElement refData;
            if (taskScopeList != null)
                foreach (AGTaskScope taskScope in taskScopeList)
                {
                    // Levels nest: each level writes the previous level's attributes plus its own,
                    // e.g. Level3 writes Account, Plan and Unit. Level5 skips Keyword and
                    // MatchType and adds the idea fields. A scope with any other Grain still gets
                    // an empty Data element.
                    refData = taskXml.CreateElement("Data");
                    if (taskScope.Grain == GrainLevel.Level1)
                    {
                        refData.SetAttribute("GrainName", "1");
                        refData.SetAttribute("Account", taskScope.AccName);
                    }
                    else if (taskScope.Grain == GrainLevel.Level2)
                    {
                        refData.SetAttribute("GrainName", "2");
                        refData.SetAttribute("Account", taskScope.AccName);
                        refData.SetAttribute("Plan", taskScope.PlanName);
                    }
                    else if (taskScope.Grain == GrainLevel.Level3)
                    {
                        refData.SetAttribute("GrainName", "3");
                        refData.SetAttribute("Account", taskScope.AccName);
                        refData.SetAttribute("Plan", taskScope.PlanName);
                        refData.SetAttribute("Unit", taskScope.UnitName);
                    }
                    else if (taskScope.Grain == GrainLevel.Level4)
                    {
                        refData.SetAttribute("GrainName", "4");
                        refData.SetAttribute("Account", taskScope.AccName);
                        refData.SetAttribute("Plan", taskScope.PlanName);
                        refData.SetAttribute("Unit", taskScope.UnitName);
                        refData.SetAttribute("Keyword", taskScope.Keyword);
                        refData.SetAttribute("MatchType", taskScope.MatchType);
                    }
                    else if (taskScope.Grain == GrainLevel.Level5)
                    {
                        refData.SetAttribute("GrainName", "5");
                        refData.SetAttribute("Account", taskScope.AccName);
                        refData.SetAttribute("Plan", taskScope.PlanName);
                        refData.SetAttribute("Unit", taskScope.UnitName);
                        refData.SetAttribute("IdeaID", taskScope.IdeaId.ToString());
                        refData.SetAttribute("Idea", taskScope.IdeaTitle);
                        refData.SetAttribute("Description1", taskScope.Des1);
                        refData.SetAttribute("Description2", taskScope.Des2);
                        refData.SetAttribute("DestinationUrl", taskScope.Url);
                    }
                    refClass.AppendChild(refData);
                }
            #endregion

            // Save replaces any file already at path; the full path is returned to the caller.
            taskXml.Save(path);
            return path;
        }

        /// <summary>
        /// 保存速排任务xml
        /// </summary>
        /// <param name="rankMonitor"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string SaveRankMonitorToXml(GarraViaTask rankMonitor, string fileName)
        {
            #region 判断是否存在带路径的XML配置文件
            if (rankMonitor != null && string.IsNullOrEmpty(fileName))
                return fileName;
            #endregion
            #region 检测文件夹
            if (!Directory.Exists(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task"))
                Directory.CreateDirectory(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task");
            if (!Directory.Exists(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload"))
                Directory.CreateDirectory(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload");
            //检测文件是否存在
            if (!File.Exists(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload\\" + fileName))
            {
                File.Delete(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload\\" + fileName);
            }
            //文件路径
            string path = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\task\\upload\\" + fileName;
            #endregion
            #region 保存xml
            var agent = rankMonitor.Agent;
            var cid = rankMonitor.Cid;
            var competitorDomains = rankMonitor.CompetitorDomains;
            var emails = rankMonitor.EmailAddress;
            var ourDomain = rankMonitor.OurDomain;
            var pageCount = rankMonitor.PageCount;
            var se = rankMonitor.SE;
            var taskName = rankMonitor.TaskName;
            var userName = rankMonitor.UserName;
            var keywordList = rankMonitor.TaskScope;

            #region 创建xml对象
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlDoc.AppendChild(xmldecl);
            XmlElement xmlRoot = xmlDoc.CreateElement("RankMonitor");
            xmlDoc.AppendChild(xmlRoot);
            // This returns the root just appended, so keyword elements become direct children of
            // RankMonitor, which is where GetGarraViaTaskFromXml looks for them.
            XmlNode node = xmlDoc.SelectSingleNode("RankMonitor");
            //添加关键词
            if (keywordList != null)
            {
                // Each scope contributes only its Keyword text. The reader rebuilds these as
                // Level4 scopes holding only Keyword, so other scope fields do not survive the
                // round trip.
                for (var i = 0; i < keywordList.Count; i++)
                {
                    var keyword = keywordList[i].Keyword;
                    XmlElement xe3 = xmlDoc.CreateElement("keyword");
                    xe3.InnerText = keyword;
                    node.AppendChild(xe3);
                }
            }
            //添加参数
            XmlElement root = xmlDoc.DocumentElement;
            root.SetAttribute("agent", agent);
            root.SetAttribute("ourDomain", ourDomain);
            root.SetAttribute("competitorDomains", competitorDomains);
            root.SetAttribute("pageCount", pageCount.ToString());
            // The engine array is comma-joined by getSE; the reader splits the attribute on ',' to
            // rebuild it.
            root.SetAttribute("se", getSE(se));
            root.SetAttribute("emails", emails);
            root.SetAttribute("taskName", taskName);
            root.SetAttribute("userName", userName);
            // Written as "True" or "False"; the reader lowercases the value and compares it with
            // "true".
            root.SetAttribute("sendEmailYn", rankMonitor.SendEmail.ToString());
            #endregion

            //保存xml
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            xmlDoc.Save(path);
            #endregion

            return path;
        }

        /// <summary>
        /// Joins the engine codes with commas. Null gives "1". {"1","2"} builds "1,2," and the
        /// trailing comma is removed, giving "1,2". An empty array gives "" because the loop adds
        /// nothing and Remove is skipped. An element that contains a comma splits into two when
        /// read back.
        /// </summary>
        private static string getSE(string[] seArray)
        {
            if (seArray == null)
            {
                return "1";
            }
            var result = string.Empty;
            foreach (var s in seArray)
            {
                result += s + ",";
            }
            if (result.Length > 0)
            {
                result = result.Remove(result.Length - 1);
            }
            return result;
        }

        public static GarraViaTask GetGarraViaTaskFromXml(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            taskXml = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            taskXml.XmlResolver = null;
            taskXml.Load(fileName);
            // Matches only a root named RankMonitor with no namespace. A missing root, or any
            // missing attribute read below, throws NullReferenceException, so all nine attributes
            // written by SaveRankMonitorToXml must be present.
            var rootNode = taskXml.SelectSingleNode("RankMonitor");
            var rankTask = new GarraViaTask();
            int pageCount = 0;
            // A non-numeric pageCount gives 0, because TryParse sets its out value to 0 on
            // failure.
            int.TryParse(rootNode.Attributes["pageCount"].Value, out pageCount);
            rankTask.PageCount = pageCount;
            // The task type is not stored in the file; it is fixed here for every file read by
            // this method.
            rankTask.TaskType = AGTask.groupid.RankMonitorTask;
            rankTask.OurDomain = rootNode.Attributes["ourDomain"].Value.Trim();
            rankTask.CompetitorDomains = rootNode.Attributes["competitorDomains"].Value.Trim();
            // "1,2" becomes {"1","2"}; an empty attribute becomes a one-element array holding "".
            rankTask.SE = rootNode.Attributes["se"].Value.Trim().Split(',');
            rankTask.Agent = rootNode.Attributes["agent"].Value.Trim();
            rankTask.TaskName = rootNode.Attributes["taskName"].Value.Trim();
            rankTask.UserName = rootNode.Attributes["userName"].Value.Trim();
            rankTask.EmailAddress = rootNode.Attributes["emails"].Value.Trim();
            string sendEmailYn = rootNode.Attributes["sendEmailYn"].Value.Trim();
            // Only a case-insensitive "true" sets SendEmail; empty or any other text gives false.
            if (!string.IsNullOrEmpty(sendEmailYn))
            {
                if (sendEmailYn.ToLower() == "true")
                    rankTask.SendEmail = true;
                else
                    rankTask.SendEmail = false;
            }
            else
            {
                rankTask.SendEmail = false;
            }

            var taskScopeList = new List<AGTaskScope>();
            var nodeList = rootNode.ChildNodes;
            AGTaskScope agScope = null;
            for (var i = 0; i < nodeList.Count; i++)
            {
                var node = nodeList[i];
                // Only children named keyword, in any case, become scopes, each Level4 with
                // trimmed text; whitespace, comments and other elements are ignored.
                if (node.Name.ToLower() == "keyword")
                {
                    agScope = new AGTaskScope();
                    agScope.Grain = GrainLevel.Level4;
                    agScope.Keyword = node.InnerText.Trim();
                    taskScopeList.Add(agScope);
                }
            }
            // Runs only after every read above has succeeded, so a file that makes parsing throw
            // is left on disk.
            File.Delete(fileName);
            rankTask.TaskScope = taskScopeList;
            return rankTask;
        }

        public static AGTask GetAGReportFromXml(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            AGTask agTask = new AGTask();
            taskXml = new XmlDocument();
            taskXml.XmlResolver = null;

            taskXml.Load(fileName);

            // Finds the root by the "Task" namespace. A file without that default namespace gives
            // null here; the task then comes back with default values, and the file is still
            // deleted below.
            XmlElement examRoot = GetXmlElementByID("Task");
            if(examRoot != null)
            {
                int cid = -1;
                bool isPause = false;
                bool isSendEmail = false;

                // A non-numeric Cid gives 0, not the -1 set above, because TryParse always
                // overwrites its out argument.
                int.TryParse(examRoot.Attributes["Cid"].Value,out cid);
                agTask.Cid = cid;

                agTask.TaskName = examRoot.Attributes["TaskName"].Value;

                bool.TryParse(examRoot.Attributes["Pause"].Value, out isPause);
                agTask.Pause = isPause;

                // The type comes from Pause: a paused task is SaveLocalTask, any other is
                // SaveImportTask.
                agTask.TaskType = isPause ? AGTask.groupid.SaveLocalTask : AGTask.groupid.SaveImportTask;

                bool.TryParse(examRoot.Attributes["SendEmail"].Value, out isSendEmail);
                agTask.SendEmail = isSendEmail;

                agTask.EmailAddress = examRoot.Attributes["EmailAddress"].Value;

                System.Xml.XmlNodeList dataNodelist = examRoot.ChildNodes;

                if (dataNodelist != null && dataNodelist.Count > 0)
                {
                    long ideaId = -1;
                    int grainName = 0;
                    List<AGTaskScope> taskScopeList = new List<AGTaskScope>();

                    for (int i = 0; i < examRoot.ChildNodes.Count; ++i)
                    {
                        XmlNode node = examRoot.ChildNodes[i];
                        // Name match ignores case; non-Data children such as whitespace or comment
                        // nodes are skipped, so only Data elements add scopes.
                        if (node.Name.ToUpper() == ("Data").ToUpper())
                        {
                            AGTaskScope taskScope = new AGTaskScope();
                            if (((XmlElement)node).HasAttribute("GrainName"))
                            {
                                int.TryParse(node.Attributes["GrainName"].Value, out grainName);
                            }
                            if (((XmlElement)node).HasAttribute("Account"))
                            {
                                taskScope.AccName = node.Attributes["Account"].Value;
                            }

                            // Attributes beyond Account are read without a presence check, so
                            // GrainName 4 without Keyword throws NullReferenceException. A value
                            // outside 1–5 leaves Grain at its default, and the scope is still
                            // added with only AccName set.
                            switch (grainName)
                            {
                                case 1:
                                    taskScope.Grain = GrainLevel.Level1;
                                    break;
                                case 2:
                                    taskScope.Grain = GrainLevel.Level2;
                                    taskScope.PlanName = node.Attributes["Plan"].Value;
                                    break;
                                case 3:
                                    taskScope.Grain = GrainLevel.Level3;
                                    taskScope.PlanName = node.Attributes["Plan"].Value;
                                    taskScope.UnitName = node.Attributes["Unit"].Value;
                                    break;
                                case 4:
                                    taskScope.Grain = GrainLevel.Level4;
                                    taskScope.PlanName = node.Attributes["Plan"].Value;
                                    taskScope.UnitName = node.Attributes["Unit"].Value;
                                    taskScope.Keyword = node.Attributes["Keyword"].Value;
                                    taskScope.MatchType = node.Attributes["MatchType"].Value;
                                    break;
                                case 5:
                                    taskScope.Grain = GrainLevel.Level5;
                                    // A non-numeric IdeaID gives 0 through TryParse.
                                    long.TryParse(node.Attributes["IdeaID"].Value, out ideaId);
                                    taskScope.IdeaId = ideaId;
                                    taskScope.PlanName = node.Attributes["Plan"].Value;
                                    taskScope.UnitName = node.Attributes["Unit"].Value;
                                    taskScope.IdeaTitle = node.Attributes["Idea"].Value;
                                    taskScope.Des1 = node.Attributes["Description1"].Value;
                                    taskScope.Des2 = node.Attributes["Description2"].Value;
                                    taskScope.Url = node.Attributes["DestinationUrl"].Value;
                                    break;
                            }
                            taskScopeList.Add(taskScope);
                        }
                    }
                    agTask.TaskScope = taskScopeList;
                }
            }

            File.Delete(fileName);//一次性任务立即删除XML配置文件

            return agTask;
        }

        /// <summary>
        /// The argument is used as a namespace URI: GetElementsByTagName("*", ID) returns every
        /// element in that namespace in document order, and the first one, which is the root when
        /// the root declares the namespace, is returned. Returns null when nothing matches. It
        /// reads the shared taskXml, so it must be called only after Load.
        /// </summary>
        private static System.Xml.XmlElement GetXmlElementByID(string ID)
        {
            System.Xml.XmlNodeList xnl = taskXml.GetElementsByTagName("*", ID);
            if (xnl != null && xnl.Count > 0)
            {
                if (xnl[0].NodeType == System.Xml.XmlNodeType.Element)
                    return xnl[0] as System.Xml.XmlElement;
            }
            return null;
        }

        #endregion
    }

}
