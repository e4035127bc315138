/*
 * Runs one keyword-ranking or brand-misuse check and shows its results page by page. Each public
 * constructor copies the current user's SEM settings into the shared Settings singleton and picks
 * a display callback by monitor type. It then picks an executor: remote by region, remote by
 * agent, or local. Execute, Stop and the event registrations only forward to that executor, and
 * Execute passes it the keyword dictionary. The brand-misuse display downloads each page's
 * snapshot HTML through the shared WebClient, removes onerror attributes, and renders an image
 * when a match is found.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

using NorraTor.APISetting;
using NorraTor.Common;
using NorraTor.DataController;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;
using GarraVia.Entity;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using GarraVia;
using GarraVia.Common;
using NorraTor.Controls;

namespace NorraTor.DataController.SEMTool
{
    public class RankMonitorTool
    {
        /// <summary>
        /// Every public constructor sets this: to the rank display when the monitor type is
        /// QUERY_RANK, otherwise to the brand-misuse display.
        /// </summary>
        public ShowInfoToDisplayBoard displayInfo = null;
        /// <summary>
        /// Registration reaches only the executor built in the constructor; with no executor the
        /// call is silently ignored.
        /// </summary>
        public void AddShowEvent(I_Event_Show showEvent)
        {
            if (executeable != null)
            {
                executeable.AddShowEvent(showEvent);
            }
        }
        public void AddFinishedEvent(I_Event_Finished finishedEvent)
        {
            if (executeable != null)
            {
                executeable.AddFinishedEvent(finishedEvent);
            }
        }
        #region Fields
        /// <summary>
        /// The private constructor defaults this to the current time, and both public constructors
        /// overwrite it. HtmlToImgTool receives it when a snapshot image is made.
        /// </summary>
        private DateTime monitorTime;

        /// <summary>
        /// Only displayRankInfoToPanel reads this, to decide which ad counts to print for page 1.
        /// The brand-misuse display filters by the record's own Side instead.
        /// </summary>
        Side side = Side.SEM_BOTH;
        MonitorType monitorType = MonitorType.QUERY_RANK;
        Agent agent = Agent.LOCAL;

        /// <summary>
        /// One instance is reused for every snapshot download made by this tool.
        /// </summary>
        WebClient webClient = new WebClient();
        #endregion
        #region Construct
        /// <summary>
        /// Both public constructors chain here, so side is always set before the displayInfo and
        /// executor choices below.
        /// </summary>
        private RankMonitorTool(Side side)
        {
            this.side = side;
            this.monitorTime = DateTime.Now;
        }
        /// <summary>
        /// A non-null region selects RemoteRankExecuteV2; a null region falls back to the local
        /// executor. In the remote branch keywordRecordDic must be non-null, because getBrandDic
        /// enumerates its keys.
        /// </summary>
        public RankMonitorTool(Side side, MonitorType monitorType, DateTime monitorTime, RemoteRegion region, Dictionary<SearchEngine, List<KeywordRecord>> keywordRecordDic):
            this(side)
        {
            this.monitorType = monitorType;
            this.monitorTime = monitorTime;
            this.keywordRecordDic = keywordRecordDic;

            if (this.monitorType == MonitorType.QUERY_RANK)
                displayInfo = displayRankInfoToPanel;
            else
                displayInfo = displayBrandStealInfoToPanel;

            // The user's settings are written into the singleton first and then read back for the
            // executor, so other code that reads Settings sees the same values after construction.
            Settings settings = Settings.GetInstance();
            settings.IsSave = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.IsExistLocal;
            settings.OurDomain = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite;
            settings.CmptArrStr = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CompetitorSite;

            if (region != null)
            {
                // The brand map is computed once, here; later changes to keywordRecordDic do not
                // update what the remote executor received.
                Dictionary<string, string> brandDic = getBrandDic(this.keywordRecordDic);

                bool isSave = settings.IsSave;
                string ourDomain = settings.OurDomain;
                string cmptArrStr = settings.CmptArrStr;
                executeable = new RemoteRankExecuteV2(this.monitorType, this.monitorTime, region, brandDic, isSave, ourDomain, cmptArrStr);
            }                
            else
            {
                executeable = new LocalRankExecute(this.monitorType);
            }            
        }
        /// <summary>
        /// Mirrors the region constructor but decides by agent: any agent other than LOCAL gets
        /// RemoteRankExecute, and LOCAL gets the local executor.
        /// </summary>
        public RankMonitorTool(Side side, MonitorType monitorType, DateTime monitorTime, Agent agent, Dictionary<SearchEngine, List<KeywordRecord>> keywordRecordDic) :
            this(side)
        {
            this.monitorType = monitorType;
            this.monitorTime = monitorTime;
            this.agent = agent;
            this.keywordRecordDic = keywordRecordDic;

            if (this.monitorType == MonitorType.QUERY_RANK)
                displayInfo = displayRankInfoToPanel;
            else
                displayInfo = displayBrandStealInfoToPanel;
            Settings settings = Settings.GetInstance();
            settings.IsSave = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.IsExistLocal;
            settings.OurDomain = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite;
            settings.CmptArrStr = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CompetitorSite;

            if (this.agent != Agent.LOCAL)
            {
                Dictionary<string, string> brandDic = getBrandDic(this.keywordRecordDic);

                bool isSave = settings.IsSave;
                string ourDomain = settings.OurDomain;
                string cmptArrStr = settings.CmptArrStr;
                executeable = new RemoteRankExecute(this.monitorType, this.monitorTime, this.agent, brandDic, isSave, ourDomain, cmptArrStr);
            }
            else
            {
                executeable = new LocalRankExecute(this.monitorType);
            }             
        }
        #endregion
        /// <summary>
        /// Execute passes whatever this field holds at call time. It is public, so it can be
        /// replaced after construction, though the remote executor's brand map stays as it was
        /// built.
        /// </summary>
        public Dictionary<SearchEngine, List<KeywordRecord>> keywordRecordDic = null;
        Dictionary<string, string> brandDic = null;

        IExecuteable executeable = null;
 
        /// <summary>
        /// Does nothing when no executor exists; both public constructors always create one.
        /// </summary>
        public void Execute()
        {
            if(executeable!=null)
                executeable.Execute(keywordRecordDic);
        }
        public void Stop()
        {
            if (executeable != null)             
                executeable.Stop();            
        }

        #region Record Operations
        /// <summary>
        /// Adds one formatted block with engine, region, keyword, page and message to the record's
        /// ErrMsg, so failures from several pages build up on the same record. The block goes to
        /// the text box only when one is given.
        /// </summary>
        public void unFinishedOperation(KeywordRecord keywordRecord, string errMsg, TextBox txtoutput_price, int pageNo)
        {
            AnalysisTool analysisTool = new AnalysisTool();
            string curInfo = string.Format(@"
{0} {1} 关键词: {2} 第{3}页:
{4}
", analysisTool.getSearchEnginName(keywordRecord.Se), analysisTool.getRegionName(keywordRecord.Region), keywordRecord.Keyword, pageNo, errMsg);
            keywordRecord.ErrMsg += curInfo;
            if (txtoutput_price != null)
                CLFunction.OutputLog(txtoutput_price, curInfo);
        }
        /// <summary>
        /// The signature shared by both display methods, so displayInfo can hold either one.
        /// </summary>
        public delegate void ShowInfoToDisplayBoard(KeywordRecord keywordRecord, TextBox txtoutput_price, int pageNo);
        /// <summary>
        /// Builds one text block for a results page and appends it to the log box. Page 1 also
        /// lists the top SEO and SEM URLs and the ad count. Every page lists SEM and SEO ranks for
        /// each domain AnalysisTool finds. All exceptions are logged and swallowed here.
        /// </summary>
        public void displayRankInfoToPanel(KeywordRecord keywordRecord, TextBox txtoutput_price, int pageNo)
        {
            try
            {
                AnalysisTool analysisTool = new AnalysisTool();
                string strtoapp = string.Empty;
                int peinedNo = pageNo - 1;

                strtoapp = string.Empty;
                strtoapp = string.Format(@"
{0} {1} 关键词：{2} 第{3}页:
", getSearchEngineName(keywordRecord.Se), getRegionName(keywordRecord.Region), keywordRecord.Keyword, pageNo);
                if (pageNo == 1)
                {
                    strtoapp += string.Format(@"SEO第一: {0}
", analysisTool.get1stSEOURL(keywordRecord.PageRecordInfoDic, 1));
                    strtoapp += string.Format(@"SEM左侧第一: {0}
", analysisTool.getLeft1stSEMURL(keywordRecord.PageRecordInfoDic, 1));
                    strtoapp += string.Format(@"SEM右侧第一: {0}
", analysisTool.getRight1stSEMURL(keywordRecord.PageRecordInfoDic, 1));
                }
                List<string> domains = analysisTool.getAllDomains(keywordRecord);
                // Each domain adds two lines, SEM rank then SEO rank, for this page only.
                for (int i = 0; i < domains.Count; i++)
                {
                    string domain = domains[i];
                    strtoapp += string.Format(@"{0} SEM排名：{1}
", domain, analysisTool.getDomainSEMRankInfo_string(keywordRecord.PageRecordInfoDic, pageNo, domain));
                    strtoapp += string.Format(@"{0} SEO排名：{1}
", domain, analysisTool.getDomainSEORankInfo_string(keywordRecord.PageRecordInfoDic, pageNo, domain));
                }
                if (pageNo == 1)
                {
                    // SEM_BOTH prints left plus right ads (3 left and 2 right gives 5), SEM_L
                    // prints left only and SEM_R right only. Any other side value adds no count
                    // line.
                    if (side == Side.SEM_BOTH)
                    {
                        strtoapp += string.Format(@"SEM广告数: 本页{0}
", analysisTool.getLeftSEMCnt(keywordRecord.PageRecordInfoDic, 1) + analysisTool.getRightSEMCnt(keywordRecord.PageRecordInfoDic, 1));
                    }
                    else if (side == Side.SEM_L)
                    {
                        strtoapp += string.Format(@"SEM广告数: 本页{0}
", analysisTool.getLeftSEMCnt(keywordRecord.PageRecordInfoDic, 1));
                    }
                    else if (side == Side.SEM_R)
                    {
                        strtoapp += string.Format(@"SEM广告数: 本页{0}
", analysisTool.getRightSEMCnt(keywordRecord.PageRecordInfoDic, 1));
                    }
                }
                // An output failure is logged with the call text, rethrown, and then logged again
                // by the outer handler, which stops it from going further.
                try
                {
                    CLFunction.OutputLog(txtoutput_price, strtoapp);
                }
                catch (Exception ex)
                {
                    CLLog.Error("Function.CLFunction.OutputLog(txtoutput_price, strtoapp);", ex);
                    throw ex;
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }
        /// <summary>
        /// Checks one results page for ads that misuse the brand word and reports them. The brand
        /// word falls back to the keyword when Brandword is empty. PageRecordInfoDic must contain
        /// pageNo; a missing page throws, and the outer catch logs it.
        /// </summary>
        public void displayBrandStealInfoToPanel(KeywordRecord keywordRecord, TextBox txtoutput_price, int pageNo)
        {
            try
            {
                AnalysisTool analysisTool = new AnalysisTool();
                bool snapShotYn = false;
                string localFilePath = string.Empty;
                string strtoapp = string.Empty;
                string keyword = keywordRecord.Keyword;
                string brandword = string.IsNullOrEmpty(keywordRecord.Brandword) ? keyword : keywordRecord.Brandword;
                string corpSite = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite;
                HashSet<string> stealSet = new HashSet<string>();
                RecordItem[] records = keywordRecord.PageRecordInfoDic[pageNo].RecordItems;
                if (records != null)
                {
                    string localFilePathOfHtml = null;
                    for (int i = 0; i < records.Length; i++)
                    {
                        RecordItem record = records[i];
                        // The snapshot is downloaded at most once per page, on the first record,
                        // and only for a real remote region, meaning not null and RegionId not -1.
                        if (i == 0)
                        {
                            if (keywordRecord.Region != null && keywordRecord.Region.RegionId != -1)
                            {
                                localFilePathOfHtml = downLoadSnapShotFileToLocal(keywordRecord, pageNo);
                            }
                        }

                        // Every record on the page gets the same snapshot path, which is empty if
                        // the download failed. For the local or -1 region, records keep whatever
                        // path they already had.
                        if (keywordRecord.Region != null && keywordRecord.Region.RegionId != -1)
                            record.LocalFilePath = localFilePathOfHtml;

                        // A record counts only if checkStealYn flags it and its position fits the
                        // keyword's side: SEM_L accepts left ads, SEM_R right ads, and SEM_BOTH
                        // either.
                        if (analysisTool.checkStealYn(brandword, record, corpSite)
                            && ((keywordRecord.Side == Side.SEM_L && record.IsLeft)
                            || (keywordRecord.Side == Side.SEM_R && !record.IsLeft)
                            || keywordRecord.Side == Side.SEM_BOTH))
                        {
                            snapShotYn = true;
                            // The image uses the snapshot path of the first matching record. The
                            // set removes duplicate URLs, so two matching ads with the same URL
                            // are listed once.
                            if (string.IsNullOrEmpty(localFilePath))
                            {
                                localFilePath = record.LocalFilePath;
                            }
                            stealSet.Add(record.Url);
                        }
                    }
                }

                //获取特定广告的快照
                if (snapShotYn)
                {
                    // One image per page at most, however many ads matched.
                    HtmlToImgTool htmlToImgTool = new HtmlToImgTool(monitorTime);
                    htmlToImgTool.createImageFile(localFilePath);
                }

                // With no text box the snapshot image is still produced; only the text report is
                // skipped.
                if (txtoutput_price != null)
                {
                    // The report gives the page header, the brand word (or the word for none), and
                    // then either each distinct matching URL or a no-match line.
                    strtoapp = string.Format(@"
{0} {1} 关键词：{2} 第{3}页:
", getSearchEngineName(keywordRecord.Se), getRegionName(keywordRecord.Region), keyword, pageNo);
                    strtoapp += string.Format(@"品牌词:" + (string.IsNullOrEmpty(keywordRecord.Brandword) ? "无" : keywordRecord.Brandword) + @"
");
                    if (stealSet.Count > 0)
                    {
                        strtoapp += string.Format(@"有无盗用: 有
");
                        foreach (string item in stealSet)
                        {
                            strtoapp += string.Format(@"URL:{0}
", item);
                        }
                    }
                    else
                    {
                        strtoapp += string.Format(@"有无盗用: 无
");
                    }
                    CLFunction.OutputLog(txtoutput_price, strtoapp);
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Downloads the snapshot of the page's first record into DataPath\htmls\yyyyMMdd\,
        /// creating the folders when needed. Returns the local path, or an empty string if there is
        /// no snapshot URL or every attempt fails. The caller guarantees RecordItems is non-null
        /// before calling.
        /// </summary>
        string downLoadSnapShotFileToLocal(KeywordRecord keywordRecord, int pageNo)
        {
            string keyword = keywordRecord.Keyword;
            string localFile = null;
            string snapShoturl = null;
            bool isSuccess = false;

            RecordItem[] records = keywordRecord.PageRecordInfoDic[pageNo].RecordItems;
            if (records.Length > 0)
                snapShoturl = records[0].SnapshotUrl;
            if (snapShoturl != null)
            {
                // For example, region R, engine BAIDU, keyword abc and page 2 give
                // R_BAIDU_abc_2_<yyyyMMddHHmmss>.html, using the record's Date.
                string fileName = getRegionName(keywordRecord.Region) + "_" + keywordRecord.Se + "_" + keyword + "_" + pageNo + "_" + keywordRecord.Date.ToString("yyyyMMddHHmmss") + ".html";

                string dir = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\htmls";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                dir = dir + "\\" + keywordRecord.Date.ToString("yyyyMMdd");
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                localFile = dir + "\\" + fileName;
                // Up to 14 attempts. A failed attempt is logged and retried, and the break after
                // the try block ends the loop after the first success.
                for (int i = 1; i < 15; i++)
                {
                    try
                    {
                        webClient.DownloadFile(snapShoturl, localFile);

                        // The downloaded file is read back and deleted, then rewritten without
                        // onerror attributes, using the encoding CrawlerTool detects from the
                        // HTML. The regex only matches attribute values that contain no
                        // whitespace.
                        FileStream fs = new FileStream(localFile, FileMode.Open);
                        StreamReader sr = new StreamReader(fs);
                        string html = sr.ReadToEnd();

                        fs.Close();
                        fs.Dispose();

                        File.Delete(localFile);

                        Regex r = new Regex("onerror=\"(\\S)*\"");
                        html = r.Replace(html, "");

                        File.WriteAllText(localFile, html, Encoding.GetEncoding(CrawlerTool.GetEncoding(html)));

                        isSuccess = true;
                    }
                    catch (Exception e)
                    {
                        CLLog.Error("下载文件失败！", e);
                        continue;
                    }
                    break;
                }
            }
            // With no success the path is cleared, so callers get an empty string and never a
            // partly written file name.
            if (!isSuccess)
                localFile = string.Empty;
            return localFile;
        }

        /// <summary>
        /// A null region is shown with the local label, the same word getAgentName uses for LOCAL.
        /// </summary>
        string getRegionName(RemoteRegion region)
        {
            string regionName = region != null ? region.RegionName : "本地";
            return regionName;
        }
        /// <summary>
        /// Agents not listed here map to an empty string.
        /// </summary>
        string getAgentName(Agent agent)
        {
            string agentName = string.Empty;
            if (agent == Agent.BEIJING)
                agentName = "北京";
            else if (agent == Agent.GuangZhou)
                agentName = "广东";
            else if (agent == Agent.SHANGHAI)
                agentName = "上海";
            else if (agent == Agent.OTHERS)
                agentName = "其他";
            else if (agent == Agent.LOCAL)
                agentName = "本地";
            return agentName;
        }
        /// <summary>
        /// Engines other than the three listed map to an empty string, which leaves a blank in the
        /// report header.
        /// </summary>
        string getSearchEngineName(SearchEngine searchEngine)
        {
            string searchEngineName = string.Empty;
            if (searchEngine == SearchEngine.BAIDU)
                searchEngineName = "百度";
            else if (searchEngine == SearchEngine.GOOGLE)
                searchEngineName = "谷歌";
            else if (searchEngine == SearchEngine.SOUGOU)
                searchEngineName = "搜狗";
            return searchEngineName;
        }
        /// <summary>
        /// Maps each keyword to its brand word using only the first non-null list met while
        /// enumerating engines; the break skips all the others. Duplicate keywords keep their first
        /// brand word. For example, [a→X, a→Y, b→null] gives {a:X, b:null}. A null Keyword would
        /// make ContainsKey throw.
        /// </summary>
        Dictionary<string, string> getBrandDic(Dictionary<SearchEngine, List<KeywordRecord>> keywordDic)
        {
            Dictionary<string, string> brandDic = new Dictionary<string, string>();
            foreach (SearchEngine searchEngine in keywordDic.Keys)
            {
                List<KeywordRecord> keywordRecords = keywordDic[searchEngine];
                if (keywordRecords != null)
                {
                    for (int i = 0; i < keywordRecords.Count; i++)
                    {
                        KeywordRecord keywordRecord = keywordRecords[i];
                        if (!brandDic.ContainsKey(keywordRecord.Keyword))
                            brandDic.Add(keywordRecord.Keyword, keywordRecord.Brandword);
                    }
                    break;
                }
            }
            return brandDic;
        }

        #endregion        
    }
}
