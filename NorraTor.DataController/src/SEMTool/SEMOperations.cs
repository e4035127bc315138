/*
 * Drives search-engine marketing tasks for keyword tools of type AGSEMTool: rank monitoring, rank
 * reports, bid adjustment, recovery of keywords in "搜索无效" status, and brand-misuse checks. Rank
 * data comes from the local parser or the web service, either one page per call or as batched
 * crawl ids polled in loopcrawlResult. analyzeRankResult sorts it into the tool's per-page
 * counters and AllWebSiteInfo, and it is printed under globalLock. TaskRankAnalyze then regroups
 * the stored pages of one engine into a distribution table and a competition table, using instance
 * fields that each call rebuilds and colunmIndex, which counts engines across calls. The bid tasks
 * loop over RENTETIX reads and writes using the step and ceiling from BidStep and MaxBid, and the
 * misuse check renders a saved result page to an image on a separate STA thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorraTor.Entity;
using NorraTor.RENTETIX;
using NorraTor.Common;
using NorraTor.Function;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace NorraTor.DataController.SEMTool
{
    /// <summary>
    /// Runs rank monitoring, report building, bid adjustment, search-invalid recovery and
    /// brand-misuse checks. The per-run result fields are rebuilt by each analysis call.
    /// </summary>
    public class SEMOperations : BaseSEMTool
    {
        #region 公开变量
        /// <summary>
        /// Agent and login values are only stored here. TaskBidByRule copies all four onto
        /// DDL.Parser before every rank query in its loop, so the parser uses the values this
        /// instance holds at that moment.
        /// </summary>
        private string agentname;
        private string agentip;
        private string username;
        private string password;
        /// <summary>
        /// The progress bar is optional. The batch monitoring path checks this field for null
        /// before every update, while monitorKeywordTheif ignores the field and advances the bar
        /// passed to it as a parameter.
        /// </summary>
        public ProgressBarControl ProgressBar 
        {
            get
            {
                return this.progressBar;
            }
            set
            {
                this.progressBar = value;
            }
        }
        /// <summary>
        /// Exposes the page-keyed regrouping built by getAllWebSiteInfoOnePage. It stays null until
        /// TaskRankAnalyze first runs, and each call replaces it with a new dictionary instead of
        /// merging into the old one.
        /// </summary>
        public Dictionary<int, List<CatchWebSiteInfoOnePage>> CatchedAllWebSiteInfoOnePageListDict 
        {
            get
            {
                return this.catchedAllWebSiteInfoOnePageListDict;
            }
            set
            {
                this.catchedAllWebSiteInfoOnePageListDict = value;
            }
        }
        #endregion

        #region 私有变量

        /// <summary>
        /// Holds one or more competitor domains joined by '|'. Every user splits it with
        /// RemoveEmptyEntries, so leading, trailing or doubled separators add no empty site.
        /// TaskRankAnalyze reads its competitor list from the user settings instead of this field.
        /// </summary>
        private string _competitorSite = string.Empty;   
        /// <summary>
        /// The own domain. Rank parsing matches results to it through CLFunction.CheckWebSite, but
        /// the exclusive comparison compares AllWebSiteInfo keys to it with ==, so those keys must
        /// hold exactly this string for the own site to be recognized.
        /// </summary>
        private string _corpSite = string.Empty;
        /// <summary>
        /// Together with _ignoreLeft this picks the ad side. LeftOnly alone means left ads,
        /// IgnoreLeft alone means right ads, and neither means both sides. When both are set,
        /// analyzeRankResult follows LeftOnly while seeOneWebSite records both sides.
        /// </summary>
        private bool _leftOnly = false;  
        private bool _ignoreLeft = false;  
        /// <summary>
        /// The page count used for the progress total, one unit per keyword page.
        /// </summary>
        private int _checkPageNO = 1 ;   
        /// <summary>
        /// Rule 4 turns on the extra search over pages 2 to Rule_apppage when no own ad is found on
        /// page 1.
        /// </summary>
        private int _ruleNO = 0 ;       
        /// <summary>
        /// Last page of the appended search used by rule 4. The appended search starts at page 2,
        /// so a value below 2 turns it off.
        /// </summary>
        private int _rule_apppage = 1 ; 
        /// <summary>
        /// Starting step for each bid change. TaskBidByRule copies it into a local that it may
        /// halve, so the field keeps its value for the next keyword. TaskSousuoWuxiao adds it
        /// unchanged in every round.
        /// </summary>
        private double _bidStep = 0.01;     
        /// <summary>
        /// Ceiling for raises. TaskBidByRule clamps a raised bid to it. TaskSousuoWuxiao stops only
        /// once the bid it reads is at or above it, and TaskSousuoWuxiao2 bisects toward it from
        /// below.
        /// </summary>
        private double _maxBid = 5.0;       
        /// <summary>
        /// 是否缓存本地
        /// </summary>
        private bool isExistLocal = false;
        /// <summary>
        /// 当前第N页的完整网址列表
        /// </summary>
        private Dictionary<int, List<CatchWebSiteInfoOnePage>> catchedAllWebSiteInfoOnePageListDict = null;

        /// <summary>
        /// 所有关键词
        /// </summary>
        private Dictionary<string, List<string>> allKeyWords = null;
        /// <summary>
        /// 左侧所有关键词
        /// </summary>
        private Dictionary<string, List<string>> allKeyWordsLeft = null;
        /// <summary>
        /// 左侧SEM所有关键词
        /// </summary>
        private Dictionary<string, List<string>> allKeyWordsLeftSem = null;
        /// <summary>
        /// 右侧SEM所有关键词
        /// </summary>
        private Dictionary<string, List<string>> allKeyWordsRightSem = null;
        /// <summary>
        /// 所有的SEM所有关键词
        /// </summary>
        private Dictionary<string, List<string>> allKeyWordsSem = null;
        /// <summary>
        /// 所有的SEO所有关键词
        /// </summary>
        private Dictionary<string, List<string>> allKeyWordsSeo = null;
        /// <summary>
        /// 左侧SEM所有关键词在左侧排名为第一的
        /// </summary>
        private Dictionary<string, List<string>> allKeyWordsLeftSemTop1 = null;
        /// <summary>
        /// SEO关键词排名在前3的
        /// </summary>
        private Dictionary<string, List<string>> allKeyWordsSeoFirst3 = null;
        /// <summary>
        /// SEM独有的关键词
        /// </summary>
        private Dictionary<string, List<string>> semKeyWordsExclusive = null;
        /// <summary>
        /// SEM重合的关键词
        /// </summary>
        private List<string> semKeyWordsOverlap = null;
        /// <summary>
        /// SEO独有的关键词
        /// </summary>
        private Dictionary<string, List<string>> seoKeyWordsExclusive = null;
        /// <summary>
        /// SEO重合的关键词
        /// </summary>
        private List<string> seoKeyWordsOverlap = null;
        /// <summary>
        /// 自己本网站SEM有没有排名
        /// </summary>
        private Dictionary<string, List<bool>> mySemHavePosition = null;
        /// <summary>
        /// 自己本网站SEO有没有排名
        /// </summary>
        private Dictionary<string, List<bool>> mySeoHavePosition = null;
        /// <summary>
        /// 竞争对手网站SEO有没有排名
        /// </summary>
        private Dictionary<string, List<bool>> competiSeoHavePosition = null;
        /// <summary>
        /// 竞争网站SEM有没有排名
        /// </summary>
        private Dictionary<string, List<bool>> competiSemHavePosition = null;
        /// <summary>
        /// A 1-based engine counter kept across TaskRankAnalyze calls on this instance. A new
        /// report needs a new instance.
        /// </summary>
        private int colunmIndex = 0;

        /// <summary>
        /// 当前是否是竞争报告任务
        /// </summary>
        public bool IsTask = false;

        private ProgressBarControl progressBar = null;
        /// <summary>
        /// 总共要查询基本排名任务（SEM+SEO）的数量
        /// </summary>
        private int allSearchEngineBaseSEMToolCount = 0;
        
        #endregion

        #region 构造函数及属性
        
        public SEMOperations()
            : base()
        {
            // One lock object per instance serializes log output and every change to shared tool
            // state across task threads.
            globalLock = new Object();
        }

        /// <summary>
        /// Forwarded as the save-page flag to the monitoring parser calls and to CatchRank. The
        /// page-1 rank query inside TaskBidByRule passes false instead.
        /// </summary>
        public bool IsExistLocal
        {
            get { return isExistLocal; }
            set { isExistLocal = value; }
        }

        public string AgentName
        {
            get
            {
                return agentname;
            }
            set
            {
                agentname = value;
            }
        }

        public string AgentIP
        {
            get
            {
                return agentip;
            }
            set
            {
                agentip = value;
            }
        }

        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }


        /// <summary>
        /// 竞争对手Site
        /// </summary>
        public string CompetitorSite
        {
            get
            {
                return this._competitorSite;
            }
            set
            {
                this._competitorSite = value;
            }

        }

        /// <summary>
        /// 公司Site
        /// </summary>
        public string CorpSite
        {
            get
            {
                return this._corpSite;
            }
            set
            {
                this._corpSite = value;
            }

        }

        /// <summary>
        /// 是否只捕获左侧广告
        /// </summary>
        public bool LeftOnly
        {
            get
            {
                return this._leftOnly;
            }
            set
            {
                this._leftOnly = value;
            }

        }

        /// <summary>
        /// 主要是立即检查中区分可左侧或右侧
        /// 是否不捕获左侧广告
        /// </summary>
        public bool IgnoreLeft
        {
            get
            {
                return this._ignoreLeft;
            }
            set
            {
                this._ignoreLeft = value;
            }

        }

        /// <summary>
        /// 检查前几页
        /// </summary>
        public int CheckPageNO
        {
            get
            {
                return this._checkPageNO;
            }
            set
            {
                this._checkPageNO = value;
            }

        }
        /// <summary>
        /// 调价幅度
        /// </summary>
        public double BidStep
        {
            get
            {
                return this._bidStep;
            }
            set
            {
                this._bidStep = value;
            }

        }

        /// <summary>
        /// 最大价格
        /// </summary>
        public double MaxBid
        {
            get
            {
                return this._maxBid;
            }
            set
            {
                this._maxBid = value;
            }

        }
        /// <summary>
        /// 调价规则
        /// </summary>
        public int RuleNO
        {
            get
            {
                return this._ruleNO;
            }
            set
            {
                this._ruleNO = value;
            }

        }

        /// <summary>
        /// 调价追加搜索页数
        /// </summary>
        public int Rule_apppage
        {
            get
            {
                return this._rule_apppage;
            }
            set
            {
                this._rule_apppage = value;
            }
        }

        #endregion

        #region 排名监控任务
        
        /// <summary>
        /// Public entry for monitoring one keyword. It only forwards to NewTaskRank, which pages
        /// through the results and updates the tool in place.
        /// </summary>
        public void TaskRank(AGSEMTool oneAGSEMTool, TextBox txtoutput_price)
        {
            NewTaskRank(oneAGSEMTool, txtoutput_price);
        }

        /// <summary>
        /// Builds one text block for a keyword page and writes it to the output box while holding
        /// globalLock, so it cannot interleave with other writers that take the same lock. Page 1
        /// adds the top-site lines and the ad count. Every page lists each tracked site's SEM and
        /// SEO rank.
        /// </summary>
        private void displayAnalyzeResultToTxt(AGSEMTool oneAGSEMTool, TextBox txtoutput_price, int pageNo)
        {
            string logOutPut = string.Empty;
            //正式的词仓
            int trueIndex;
            lock (globalLock)
            {                               
                // AllWebSiteInfo lists hold one entry per page with a 0-based index, so page 1
                // reads index 0 and page 3 reads index 2.
                trueIndex = pageNo - 1;
                logOutPut = string.Empty;
                logOutPut = string.Format("\r\n{0} {1} 关键词：{2} 第{3}页:\r\n", GetSearchEngineNameBySeType(oneAGSEMTool.SeType), oneAGSEMTool.Agent, oneAGSEMTool.KeyWord, pageNo);
                if (pageNo == 1)
                {
                    // The top-site dictionaries are keyed by page number and filled by seeOnlyLeft
                    // and seeOnlyRight. Only their page-1 entries are shown, and only in the
                    // page-1 block.
                    logOutPut += string.Format("SEO第一: {0}\r\n", CheckKeyExistAndReturn(oneAGSEMTool.SeoNo1WebSite, 1));
                    logOutPut += string.Format("SEM左侧第一: {0}\r\n", CheckKeyExistAndReturn(oneAGSEMTool.SemLeftNo1WebSite, 1));
                    logOutPut += string.Format("SEM右侧第一: {0}\r\n", CheckKeyExistAndReturn(oneAGSEMTool.SemRightNo1WebSite, 1));
                }
    
                // Sites are listed in AllWebSiteInfo key order, with the own site and the
                // competitors treated alike.
                foreach (string webSite in oneAGSEMTool.AllWebSiteInfo.Keys)
                {
                    // A site with fewer stored pages than pageNo prints "无" for both ranks.
                    if (trueIndex >= oneAGSEMTool.AllWebSiteInfo[webSite].Count)
                    {
                        logOutPut += string.Format("{0} SEM排名:{1}\r\n", webSite, "无");
                        logOutPut += string.Format("{0} SEO排名: {1}\r\n", webSite, "无");
                    }
                    else
                    {
                        
                        logOutPut += string.Format("{0} SEM排名: {1}\r\n", webSite, RankString(oneAGSEMTool.AllWebSiteInfo[webSite][trueIndex],true));
                        logOutPut += string.Format("{0} SEO排名: {1}\r\n", webSite, RankString(oneAGSEMTool.AllWebSiteInfo[webSite][trueIndex],false));
                    }
                }
                
                if (pageNo == 1)
                {
                    // The ad count shown follows the side setting: left only, right only, or both
                    // with a breakdown.
                    if (this._leftOnly && !this._ignoreLeft)
                    {
                        // Key 1 is read here, so page 1 must already have been analyzed. For that
                        // reason the timeout path in loopcrawlResult checks
                        // SemLeftNum.ContainsKey(1) before it asks for a page-1 display.
                        logOutPut += string.Format("SEM广告数: 本页{0}\r\n", oneAGSEMTool.SemLeftNum[1]);
                    }
                    else if (!this._leftOnly && this._ignoreLeft)
                    {
                        logOutPut += string.Format("SEM广告数: 本页{0}\r\n", oneAGSEMTool.SemRightNum[1]);
                    }
                    else
                    {
                        logOutPut += string.Format("SEM广告数: 本页{0} (左侧{1},右侧{2})\r\n", (oneAGSEMTool.SemLeftNum[1] + oneAGSEMTool.SemRightNum[1]), oneAGSEMTool.SemLeftNum[1], oneAGSEMTool.SemRightNum[1]);
                    }

                }
                // The output is written inside the lock, so it is serialized with the bid-task
                // logs that are also written under globalLock.
                CLFunction.OutputLog(txtoutput_price, logOutPut);
            }
        }

        /// <summary>
        /// Replaces catchedAllWebSiteInfoOnePageListDict with a new page-keyed map built from every
        /// tool's AllWebSiteInfo. The distribution report can then see each page's entries for all
        /// keywords and sites together. For example, 2 keywords, 3 sites and 2 stored pages each
        /// give pages 1 and 2 six entries apiece.
        /// </summary>
        private void getAllWebSiteInfoOnePage(List<AGSEMTool> agGSEMToolList)
        {
            List<CatchWebSiteInfoOnePage> currCatchedWebSiteInfoOnePageList = new List<CatchWebSiteInfoOnePage>();
            this.catchedAllWebSiteInfoOnePageListDict = new Dictionary<int, List<CatchWebSiteInfoOnePage>>();
            //将数据到每一页
            for (int i = 0; i < agGSEMToolList.Count; i++)
            {
                foreach (string webSite in agGSEMToolList[i].AllWebSiteInfo.Keys)
                {
                    // This regroups the results by page. The key j is 1-based and holds every
                    // site's entry for that page, across all keywords.
                    currCatchedWebSiteInfoOnePageList = agGSEMToolList[i].AllWebSiteInfo[webSite];
                    for (int j = 1; j <= currCatchedWebSiteInfoOnePageList.Count; j++)
                    {
                        if (!this.catchedAllWebSiteInfoOnePageListDict.ContainsKey(j))
                        {
                            this.catchedAllWebSiteInfoOnePageListDict.Add(j, new List<CatchWebSiteInfoOnePage>());
                        }
                        if (this.catchedAllWebSiteInfoOnePageListDict[j] == null)
                        {
                            this.catchedAllWebSiteInfoOnePageListDict[j] = new List<CatchWebSiteInfoOnePage>();
                        }
                        // Entries are added by reference, so this map holds the tools' own page
                        // objects, and later changes to those objects show through here.
                        this.catchedAllWebSiteInfoOnePageListDict[j].Add(currCatchedWebSiteInfoOnePageList[j - 1]);
                    }
                }
            }
        }

              

        /// <summary>
        /// All eight per-site keyword lists are reset before one page is analyzed. The counts that
        /// createDataTable1 reads afterwards therefore describe that page only.
        /// </summary>
        private void getAllWebSiteBasicCompareInfoOnePageAnalyzeResult(
            List<CatchWebSiteInfoOnePage> catchedAllWebSiteInfoOnePageList)
        {
            this.allKeyWords = new Dictionary<string, List<string>>();
            this.allKeyWordsLeft = new Dictionary<string, List<string>>();
            this.allKeyWordsLeftSem = new Dictionary<string, List<string>>();
            this.allKeyWordsRightSem = new Dictionary<string, List<string>>();
            this.allKeyWordsSem = new Dictionary<string, List<string>>();
            this.allKeyWordsSeo = new Dictionary<string, List<string>>();
            this.allKeyWordsLeftSemTop1 = new Dictionary<string, List<string>>();
            this.allKeyWordsSeoFirst3 = new Dictionary<string, List<string>>();

            this.analyzeAllWebSiteBasicCompareInfoOnePage(catchedAllWebSiteInfoOnePageList);
        }

        /// <summary>
        /// Classifies each site entry of one page. A keyword goes into the left, SEM and overall
        /// lists when the site has any left ad, into the right list for any right ad, and into the
        /// SEO lists for any organic position, with stricter filters for top-1 and top-3. A null
        /// list leaves the freshly reset dictionaries empty.
        /// </summary>
        private void analyzeAllWebSiteBasicCompareInfoOnePage(
            List<CatchWebSiteInfoOnePage> catchedAllWebSiteInfoOnePageList)
        {
            if (catchedAllWebSiteInfoOnePageList == null)
                return;
            bool noLeftSem;
            foreach (CatchWebSiteInfoOnePage oneWebSite in catchedAllWebSiteInfoOnePageList)
            {
                // Each non-empty site key is created in all eight dictionaries even when the site
                // has no positions, so it still gets a report column with count 0.
                initDictionaryKeyWords(this.allKeyWords, oneWebSite.WebSite);
                initDictionaryKeyWords(this.allKeyWordsLeft, oneWebSite.WebSite);
                initDictionaryKeyWords(this.allKeyWordsLeftSem, oneWebSite.WebSite);
                initDictionaryKeyWords(this.allKeyWordsRightSem, oneWebSite.WebSite);
                initDictionaryKeyWords(this.allKeyWordsSeo, oneWebSite.WebSite);
                initDictionaryKeyWords(this.allKeyWordsSem, oneWebSite.WebSite);
                initDictionaryKeyWords(this.allKeyWordsLeftSemTop1, oneWebSite.WebSite);
                initDictionaryKeyWords(this.allKeyWordsSeoFirst3, oneWebSite.WebSite);

                // noLeftSem links the left and right loops. It stays true only when the left loop
                // found no positive position for this entry.
                noLeftSem = true;
                // Only the first positive position matters. The loop breaks after it, so a keyword
                // is added at most once per list.
                for (int i = 0; i < oneWebSite.CatchSemPositionLeft.Count; i++)
                {
                    if (oneWebSite.CatchSemPositionLeft[i] > 0)
                    {
                        // A keyword with both a left ad and an organic result is added to
                        // allKeyWordsLeft twice and to allKeyWords up to three times. Those two
                        // lists therefore count hits rather than distinct keywords.
                        this.allKeyWordsLeft[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        this.allKeyWordsLeftSem[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        this.allKeyWords[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        this.allKeyWordsSem[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        // Only the first positive left position is tested for top-1. A site whose
                        // first listed left position is 2 is not counted as top-1, even if
                        // position 1 appears later in its list.
                        if (oneWebSite.CatchSemPositionLeft[i] == 1)
                        {
                            this.allKeyWordsLeftSemTop1[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        }
                        noLeftSem = false;
                        break;
                    }
                }
                for (int i = 0; i < oneWebSite.CatchSemPositionRight.Count; i++)
                {
                    if (oneWebSite.CatchSemPositionRight[i] > 0)
                    {
                        this.allKeyWordsRightSem[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        this.allKeyWords[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        // SEM coverage counts a keyword once per site. A right ad adds to it only
                        // when the site had no left ad for that keyword.
                        if (noLeftSem)
                        {
                            this.allKeyWordsSem[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        }
                        break;
                    }
                }

                for (int i = 0; i < oneWebSite.CatchSeoPosition.Count; i++)
                {
                    if (oneWebSite.CatchSeoPosition[i] > 0)
                    {
                        this.allKeyWordsLeft[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        this.allKeyWordsSeo[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        this.allKeyWords[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        // Top three means SEO positions 1 to 3 on the page being analyzed.
                        if (oneWebSite.CatchSeoPosition[i] >= 1 && oneWebSite.CatchSeoPosition[i] <= 3)
                        {
                            this.allKeyWordsSeoFirst3[oneWebSite.WebSite].Add(oneWebSite.KeyWord);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// These overloads make sure a key maps to a non-null list, adding an empty one when the
        /// key is missing. A list that already exists is left as it is.
        /// </summary>
        private void initDictionaryKeyWords(Dictionary<int, List<int>> basicDict, int pageNo)
        {
            if (!basicDict.ContainsKey(pageNo))
            {
                basicDict.Add(pageNo, new List<int>());
            }
            if (basicDict[pageNo] == null)
            {
                basicDict[pageNo] = new List<int>();
            }
        }

        /// <summary>
        /// A keyword that appears twice in the same tool list reuses its existing list, so the
        /// marks from both entries build up under one key.
        /// </summary>
        private void initDictionaryKeyWords(Dictionary<string, List<bool>> basicDict, string keyword)
        {
            if (!basicDict.ContainsKey(keyword))
            {
                basicDict.Add(keyword, new List<bool>());
            }
            if (basicDict[keyword] == null)
            {
                basicDict[keyword] = new List<bool>();
            }
        }

        private void initDictionaryKeyWords(Dictionary<string, List<string>> basicDict, string webSite)
        {
            // Empty site names get no entry, so lookups by an empty name find nothing.
            if (webSite == string.Empty)
                return;
            if (!basicDict.ContainsKey(webSite))
            {
                basicDict.Add(webSite, new List<string>());
            }
            if (basicDict[webSite] == null)
            {
                basicDict[webSite] = new List<string>();
            }
        }

        private void initDictionaryKeyWords(Dictionary<string, List<CatchWebSiteInfoOnePage>> basicDict, string webSite, int pageNo)
        {
            if (!basicDict.ContainsKey(webSite))
            {
                basicDict.Add(webSite, new List<CatchWebSiteInfoOnePage>());
                // A new site gets one blank page entry whatever pageNo is. An existing site gets a
                // page appended, or the entry at pageNo-1 replaced.
                basicDict[webSite].Add(new CatchWebSiteInfoOnePage());   
            }
            else
            {
                if (basicDict[webSite].Count < pageNo)
                {
                    basicDict[webSite].Add(new CatchWebSiteInfoOnePage());
                }
                else
                {
                    basicDict[webSite][pageNo - 1] = new CatchWebSiteInfoOnePage();
                }
            }
        }

        /// <summary>
        /// Rebuilds the overlap and exclusive results for one engine's keyword list. For each
        /// keyword it marks whether the own site and any competitor rank in SEO and SEM across all
        /// stored pages, and analyzeFinalResult then places the keyword. All competitors share the
        /// single key "competitor".
        /// </summary>
        private void getAllWebSiteExclusiveCompareInfoAnalyzeResult(List<AGSEMTool> agSEMToolList)
        {
            List<CatchWebSiteInfoOnePage> myCatchedWebSiteInfoList = null;
            List<CatchWebSiteInfoOnePage> competitorCatchedWebSiteInfoList = new List<CatchWebSiteInfoOnePage>();
            this.semKeyWordsExclusive = new Dictionary<string, List<string>>();
            this.semKeyWordsOverlap = new List<string>();
            this.seoKeyWordsExclusive = new Dictionary<string, List<string>>();
            this.seoKeyWordsOverlap = new List<string>();
            this.mySemHavePosition = new Dictionary<string, List<bool>>();
            this.mySeoHavePosition = new Dictionary<string, List<bool>>();
            this.competiSemHavePosition = new Dictionary<string, List<bool>>();
            this.competiSeoHavePosition = new Dictionary<string, List<bool>>();

            // The exclusive lists have exactly two buckets, the own site's name and the fixed key
            // "competitor". createDataTable3 reads them back by the same two keys.
            this.initDictionaryKeyWords(this.semKeyWordsExclusive, this._corpSite);
            this.initDictionaryKeyWords(this.semKeyWordsExclusive, "competitor");
            this.initDictionaryKeyWords(this.seoKeyWordsExclusive, this._corpSite);
            this.initDictionaryKeyWords(this.seoKeyWordsExclusive, "competitor");

            for (int i = 0; i < agSEMToolList.Count; i++)
            {
                // All four mark lists exist for every keyword before any site is analyzed, so
                // analyzeFinalResult and createDataTable4 can index them by keyword without
                // checks.
                this.initDictionaryKeyWords(this.mySemHavePosition, agSEMToolList[i].KeyWord);
                this.initDictionaryKeyWords(this.mySeoHavePosition, agSEMToolList[i].KeyWord);
                this.initDictionaryKeyWords(this.competiSemHavePosition, agSEMToolList[i].KeyWord);
                this.initDictionaryKeyWords(this.competiSeoHavePosition, agSEMToolList[i].KeyWord);


                foreach (string webSite in agSEMToolList[i].AllWebSiteInfo.Keys)
                {
                    // Any key other than the exact own-site string is treated as a competitor, so
                    // every other site key in AllWebSiteInfo adds competitor marks.
                    if (webSite == this._corpSite)
                    {
                        myCatchedWebSiteInfoList = agSEMToolList[i].AllWebSiteInfo[webSite];
                        this.analyzeMyExclusiveCompareInfo(myCatchedWebSiteInfoList);
                    }
                    else
                    {
                        competitorCatchedWebSiteInfoList = agSEMToolList[i].AllWebSiteInfo[webSite];
                        this.analyzeAllCompetitorExclusiveCompareInfo(competitorCatchedWebSiteInfoList);
                    }
                }
                // Runs once per keyword, after every site of that keyword has set its marks.
                this.analyzeFinalResult(agSEMToolList[i].KeyWord);

            }
        }

        /// <summary>
        /// 针对每个关键词，只返回最小的那个排名，比如27,28,29,返回27
        /// </summary>
        /// <param name="catchPosition"></param>
        /// <returns></returns>

        private List<int> returnOneKeyWordMoreIdea(List<int> catchPosition)
        {
            if (catchPosition == null)
                return null;
            List<int> newCatchPosition = new List<int>();
            // The result keeps the first element, which is the smallest only if the list was
            // filled in ascending order. A list with zero or one element is returned as the same
            // list object, not a copy.
            if (catchPosition.Count > 1)
            {
                newCatchPosition.Add(catchPosition[0]);
            }
            else
            {
                newCatchPosition = catchPosition;
            }
            
            return newCatchPosition;
        }

        /// <summary>
        /// Merges one competitor site's per-page positions, taking at most one value per page and
        /// side. It then adds at most one SEO mark and one SEM mark for the keyword. The method is
        /// called once per competitor site, so a mark count equals the number of competitor sites
        /// that rank.
        /// </summary>
        private void analyzeAllCompetitorExclusiveCompareInfo(List<CatchWebSiteInfoOnePage> competitorCatchedWebSiteInfoList)
        {
            // Null or empty lists leave the keyword without a competitor mark, so it counts as
            // having no competitor position.
            if (competitorCatchedWebSiteInfoList == null || competitorCatchedWebSiteInfoList.Count == 0)
                return;
            List<int> competitorCatchSeoPosition = new List<int>();
            List<int> competitorCatchSemPosition = new List<int>();
            for (int i = 0; i < competitorCatchedWebSiteInfoList.Count; i++)
            {
                competitorCatchSeoPosition.AddRange(returnOneKeyWordMoreIdea(competitorCatchedWebSiteInfoList[i].CatchSeoPosition));
                // The first left and right values both go into one SEM list, so an ad on either
                // side counts as a SEM position.
                List<int> l = returnOneKeyWordMoreIdea(competitorCatchedWebSiteInfoList[i].CatchSemPositionLeft);
                List<int> r = returnOneKeyWordMoreIdea(competitorCatchedWebSiteInfoList[i].CatchSemPositionRight);
                competitorCatchSemPosition.AddRange(l);
                competitorCatchSemPosition.AddRange(r);
            }

            #region SEO
            for (int i = 0; i < competitorCatchSeoPosition.Count; i++)
            {
                if (competitorCatchSeoPosition[i] > 0)
                {
                    // All pages are checked against the first page's keyword. At most one true is
                    // added per call, so the count is the number of competitor sites with a
                    // position.
                    this.competiSeoHavePosition[competitorCatchedWebSiteInfoList[0].KeyWord].Add(true);
                    break;
                }
            }
            #endregion

            #region SEM
            for (int i = 0; i < competitorCatchSemPosition.Count; i++)
            {
                if (competitorCatchSemPosition[i] > 0)
                {
                    this.competiSemHavePosition[competitorCatchedWebSiteInfoList[0].KeyWord].Add(true);
                    // Returning here ends the method once a SEM mark is set, after the SEO check
                    // has already run.
                    return;
                }
            }

            #endregion
        }

        /// <summary>
        /// Only whether each mark list is non-empty matters, so one competitor mark is enough for
        /// overlap. Two competitors ranking give the same result as one.
        /// </summary>
        private void analyzeFinalResult(string keyword)
        {
            // A keyword is either an overlap or exclusive to one side, never both. If neither side
            // ranks, it is not recorded.
            if (mySemHavePosition[keyword].Count > 0 && competiSemHavePosition[keyword].Count > 0)
            {
                this.semKeyWordsOverlap.Add(keyword);
            }
            else
            {
                if (mySemHavePosition[keyword].Count > 0)
                {
                    this.semKeyWordsExclusive[this._corpSite].Add(keyword);
                }
                else if (this.competiSemHavePosition[keyword].Count > 0)
                {
                    this.semKeyWordsExclusive["competitor"].Add(keyword);
                }
            }

            if (mySeoHavePosition[keyword].Count > 0 && competiSeoHavePosition[keyword].Count > 0)
            {
                this.seoKeyWordsOverlap.Add(keyword);
            }
            else
            {
                if (mySeoHavePosition[keyword].Count > 0)
                {
                    this.seoKeyWordsExclusive[this._corpSite].Add(keyword);
                }
                else if (this.competiSeoHavePosition[keyword].Count > 0)
                {
                    this.seoKeyWordsExclusive["competitor"].Add(keyword);
                }
            }
        }

        /// <summary>
        /// Does the same merge as the competitor version, but for the own site. The own site has
        /// one key per keyword, so each call adds at most one entry to each own mark list.
        /// </summary>
        private void analyzeMyExclusiveCompareInfo(List<CatchWebSiteInfoOnePage> myCatchedWebSiteInfoList)
        {
            if (myCatchedWebSiteInfoList == null || myCatchedWebSiteInfoList.Count == 0)
                return;
            List<int> myCatchSeoPosition = new List<int>();
            List<int> myCatchSemPosition = new List<int>();
            for (int i = 0; i < myCatchedWebSiteInfoList.Count; i++)
            {
                myCatchSeoPosition.AddRange(returnOneKeyWordMoreIdea(myCatchedWebSiteInfoList[i].CatchSeoPosition));
                List<int> l = returnOneKeyWordMoreIdea(myCatchedWebSiteInfoList[i].CatchSemPositionLeft);
                List<int> r = returnOneKeyWordMoreIdea(myCatchedWebSiteInfoList[i].CatchSemPositionRight);
                myCatchSemPosition.AddRange(l);
                myCatchSemPosition.AddRange(r);
            }
            for (int i = 0; i < myCatchSeoPosition.Count; i++)
            {
                if (myCatchSeoPosition[i] > 0)
                {
                    this.mySeoHavePosition[myCatchedWebSiteInfoList[0].KeyWord].Add(true);
                    break;
                }
            }
            for (int i = 0; i < myCatchSemPosition.Count; i++)
            {
                if (myCatchSemPosition[i] > 0)
                {
                    this.mySemHavePosition[myCatchedWebSiteInfoList[0].KeyWord].Add(true);
                    // The return comes after the SEO loop has finished, so both marks can be set
                    // in one call.
                    return;
                }
            }
        }

        /// <summary>
        /// Builds or extends both reports for one engine's keyword list. Callers pass the tables by
        /// ref, starting with null: the first call creates them, and later calls append to the
        /// distribution table and fill the next engine column of the competition table. seTypeList
        /// must list every engine of the report, because the first call sizes the competition
        /// table's columns from it.
        /// </summary>
        public void TaskRankAnalyze(List<AGSEMTool> agSEMToolList, List<int> seTypeList,
            ref System.Data.DataTable dtDistriReport, ref System.Data.DataTable dtCompetReport)
        {
            // The sites here come from the current user's settings, not from CompetitorSite and
            // CorpSite. The exclusive comparison further down still matches against the _corpSite
            // field.
            string competitorSite = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CompetitorSite;
            // The own site comes first and competitors follow in configured order. Empty entries
            // from "||" are dropped.
            string[] competitorsites = competitorSite.Split(new char[1] {'|'}, StringSplitOptions.RemoveEmptyEntries);
            List<string> sites = new List<string>();
            sites.Add(UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite);
            sites.AddRange(competitorsites);
            // The regrouping has to run before either report, because createDataTable1 walks the
            // map it produces.
            this.getAllWebSiteInfoOnePage(agSEMToolList);

            dtDistriReport = getDTDistributionReport(agSEMToolList, sites, dtDistriReport);
           
            // Incremented before the competition report is built. It acts as a 1-based engine
            // counter across calls, and the first call (value 1) is the one that creates the
            // headers.
            colunmIndex++;
            // The competitor array is passed on so that createDataTable4 can divide by the number
            // of configured competitors.
            dtCompetReport = getDTCompetReport(agSEMToolList, seTypeList, dtCompetReport, competitorsites);

            
        }

        /// <summary>
        /// On the first call (dt null) it creates the distribution table with a header block; on
        /// later calls it adds a blank separator row. It then appends this engine's SEM and SEO
        /// sections. PageNO and Date in the header come from the first tool, so the list must not
        /// be empty.
        /// </summary>
        private System.Data.DataTable getDTDistributionReport(List<AGSEMTool> agSEMToolList, List<string> sites, System.Data.DataTable dt)
        {
            System.Data.DataRow row = null;
            if (dt == null)
            {
                dt = new System.Data.DataTable();
                // col0 holds labels and one column per site, plus one more. For example, the own
                // site and two competitors give col0 to col4.
                int colCount = 1 + (sites.Count + 1);
                for (int i = 0; i < colCount; i++)
                {
                    dt.Columns.Add("col" + i.ToString());
                }
                 
                row = dt.NewRow();
                row["col0"] = "排名监测报告";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "关键词总数";
                // The keyword total counts only the tools of the engine passed on the first call.
                row["col1"] = agSEMToolList.Count;
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "监测页数";
                row["col1"] = agSEMToolList[0].PageNO;
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "监测时间";
                row["col1"] = agSEMToolList[0].Date;
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "监测结果：";
                dt.Rows.Add(row);
            }
            else
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
            }

            createDataTable1(dt, sites, agSEMToolList);

            return dt;
        }

        /// <summary>
        /// Writes one engine's block: a site header row and a caption row, seven SEM rows, a blank
        /// row, and the same layout for SEO. The count cells are filled after all rows have been
        /// added, through the kept DataRow references, by walking each page of the regrouped
        /// results.
        /// </summary>
        private void createDataTable1(System.Data.DataTable dt, List<string> sites, List<AGSEMTool> agSEMToolList)
        {

            #region SEM分布
            string columnName = string.Empty;
            System.Data.DataRow row = dt.NewRow();
            // The engine label comes from the first tool only. A SeType other than 1, 2 or 3
            // leaves col0 of this row empty.
            if (agSEMToolList[0].SeType == 1)
            {
                row["col0"] = "BAIDU SEM";
            }
            else if (agSEMToolList[0].SeType == 2)
            {
                row["col0"] = "GOOGLE SEM";
            }
            else if (agSEMToolList[0].SeType == 3)
            {
                row["col0"] = "SOGOU SEM";
            }

            // Site names fill col1 onward, own site first and then competitors. The table's last
            // column is left empty in these rows.
            for (int i = 0; i < sites.Count; i++)
            {
                columnName = "col" + (i + 1).ToString();
                row[columnName] = sites[i];
            }
            dt.Rows.Add(row);

            row = dt.NewRow();
            row["col0"] = "SEM分布" ;
            for (int i = 1; i <= sites.Count; i++)
            {
                columnName = "col" +  i.ToString();
                row[columnName] = "关键词数";
            }

            dt.Rows.Add(row);
            //---------------------------------SEM
            System.Data.DataRow semCoverRow = dt.NewRow();
            semCoverRow["col0"] = "SEM覆盖";

            dt.Rows.Add(semCoverRow);

            System.Data.DataRow semLeftTop1Row = dt.NewRow();
            semLeftTop1Row["col0"] = "SEM首页左侧TOP1";

            dt.Rows.Add(semLeftTop1Row);

            System.Data.DataRow semLeftRow = dt.NewRow();
            semLeftRow["col0"] = "SEM首页左侧";

            dt.Rows.Add(semLeftRow);

            System.Data.DataRow semRightRow = dt.NewRow();
            semRightRow["col0"] = "SEM首页右侧";

            dt.Rows.Add(semRightRow);

            //--------------------------
            System.Data.DataRow semPage2Row = dt.NewRow();
            semPage2Row["col0"] = "SEM第二页";

            dt.Rows.Add(semPage2Row);

            System.Data.DataRow semPage3Row = dt.NewRow();
            semPage3Row["col0"] = "SEM第三页";

            dt.Rows.Add(semPage3Row);

            row = dt.NewRow();
            dt.Rows.Add(row);
            #endregion

            #region SEO分布
            row = dt.NewRow();
            if (agSEMToolList[0].SeType == 1)
            {
                row["col0"] = "BAIDU SEO";
            }
            else if (agSEMToolList[0].SeType == 2)
            {
                row["col0"] = "GOOGLE SEO";
            }
            else if (agSEMToolList[0].SeType == 3)
            {
                row["col0"] = "SOGOU SEO";
            }
            for (int i = 0; i < sites.Count; i++)
            {
                columnName = "col" + (i + 1).ToString();
                row[columnName] = sites[i];
            }
            dt.Rows.Add(row);

            row = dt.NewRow();
            row["col0"] = "SEO分布" ;
            for (int i = 1; i <= sites.Count; i++)
            {
                columnName = "col" + i.ToString();
                row[columnName] = "关键词数";
            }
            dt.Rows.Add(row);
            //--------------------------
            System.Data.DataRow seoCoverRow = dt.NewRow();
            seoCoverRow["col0"] = "SEO覆盖";

            dt.Rows.Add(seoCoverRow);

            System.Data.DataRow seoTop3Row = dt.NewRow();
            seoTop3Row["col0"] = "SEO首页前三";

            dt.Rows.Add(seoTop3Row);

            System.Data.DataRow seoFirstPageRow = dt.NewRow();
            seoFirstPageRow["col0"] = "SEO首页";

            dt.Rows.Add(seoFirstPageRow);

            //--------------------------
            System.Data.DataRow seoPage2Row = dt.NewRow();
            seoPage2Row["col0"] = "SEO第二页";

            dt.Rows.Add(seoPage2Row);

            System.Data.DataRow seoPage3Row = dt.NewRow();
            seoPage3Row["col0"] = "SEO第三页";

            dt.Rows.Add(seoPage3Row);
            #endregion

            foreach (int pageNo in this.catchedAllWebSiteInfoOnePageListDict.Keys)
            {
                // This call resets the per-site lists, so the cells written below take this page's
                // counts. Only the coverage rows add pages together.
                this.getAllWebSiteBasicCompareInfoOnePageAnalyzeResult(this.catchedAllWebSiteInfoOnePageListDict[pageNo]);

                int i = 0;
                int value = 0;
                // Columns are filled in the order websites entered the dictionaries. They match
                // the sites header only if results arrive in that order.
                foreach (string webSite in allKeyWordsSem.Keys)
                {
                    i++;
                    columnName = "col" + i.ToString();
                    value = 0;
                    // Coverage accumulates over all pages. An empty cell fails the parse and gets
                    // the first page's count. For example, 4 on page 1 and 2 on page 2 gives 6.
                    if (int.TryParse(semCoverRow[columnName].ToString(), out value))
                    {
                        value += allKeyWordsSem[webSite].Count;
                        semCoverRow[columnName] = value;
                    }
                    else
                    {
                        semCoverRow[columnName] = allKeyWordsSem[webSite].Count;
                    }
                }

                i = 0;
                foreach (string webSite in allKeyWordsSeo.Keys)
                {
                    i++;
                    columnName = "col" + i.ToString();
                    value = 0;
                    if (int.TryParse(seoCoverRow[columnName].ToString(), out value))
                    {
                        value += allKeyWordsSeo[webSite].Count;
                        seoCoverRow[columnName] = value;
                    }
                    else
                    {
                        seoCoverRow[columnName] = allKeyWordsSeo[webSite].Count;
                    }
                }

                // Only pages 1 to 3 have their own rows. Results from later pages feed the
                // coverage totals only.
                if (pageNo == 1)
                {
                    i = 0;
                    // The page-1 rows use the side-specific lists, while the rows for pages 2 and
                    // 3 use the combined SEM and SEO lists.
                    foreach (string webSite in allKeyWordsLeftSemTop1.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        semLeftTop1Row[columnName] = allKeyWordsLeftSemTop1[webSite].Count;
                    }
                    i = 0;
                    foreach (string webSite in allKeyWordsLeftSem.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        semLeftRow[columnName] = allKeyWordsLeftSem[webSite].Count;
                    }

                    i = 0;
                    foreach (string webSite in allKeyWordsRightSem.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        semRightRow[columnName] = allKeyWordsRightSem[webSite].Count;
                    }

                    // SEO 

                    i = 0;
                    foreach (string webSite in allKeyWordsSeoFirst3.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        seoTop3Row[columnName] = allKeyWordsSeoFirst3[webSite].Count;
                    }

                    i = 0;
                    foreach (string webSite in allKeyWordsSeo.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        // SEO首页 takes the whole page-1 SEO list, so it equals page 1's share of
                        // SEO coverage.
                        seoFirstPageRow[columnName] = allKeyWordsSeo[webSite].Count;
                    }
                }
                else if (pageNo == 2)
                {

                    i = 0;
                    foreach (string webSite in allKeyWordsSem.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        semPage2Row[columnName] = allKeyWordsSem[webSite].Count;
                    }

                    i = 0;
                    foreach (string webSite in allKeyWordsSeo.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        seoPage2Row[columnName] = allKeyWordsSeo[webSite].Count;
                    }

                }
                else if (pageNo == 3)
                {
                    i = 0;
                    foreach (string webSite in allKeyWordsSem.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        semPage3Row[columnName] = allKeyWordsSem[webSite].Count;
                    }

                    i = 0;
                    foreach (string webSite in allKeyWordsSeo.Keys)
                    {
                        i++;
                        columnName = "col" + i.ToString();
                        seoPage3Row[columnName] = allKeyWordsSeo[webSite].Count;
                    }
                }
            }
        }

        /// <summary>
        /// On first use (dt null) it creates the competition table with eight columns per engine
        /// and three header rows. It then fills this engine's summary column and keyword detail
        /// block. The page count, date and region in the header come from the first tool of the
        /// first call only.
        /// </summary>
        private System.Data.DataTable getDTCompetReport(List<AGSEMTool> agGSEMToolList, List<int> seTypeList,
            System.Data.DataTable dt, string[] competitorsites)
        {
            

            #region 构造数据
            System.Data.DataRow row = null;
            if (dt == null)
            {
                dt = new System.Data.DataTable();
                dt.Columns.Add("col0");
                for (int i = 1; i <= seTypeList.Count; i++)
                {
                    // Eight columns per engine, matching the detail block in createDataTable4. For
                    // example, with three engines the table has col0 to col24.
                    int j = 1 + 8 * (i - 1);
                    string col = "col" + (j).ToString();
                    dt.Columns.Add(col);
                    j++;
                    col = "col" + (j).ToString();
                    dt.Columns.Add(col);
                    j++;
                    col = "col" + (j).ToString();
                    dt.Columns.Add(col);
                    j++;
                    col = "col" + (j).ToString();
                    dt.Columns.Add(col);
                    j++;
                    col = "col" + (j).ToString();
                    dt.Columns.Add(col);
                    j++;
                    col = "col" + (j).ToString();
                    dt.Columns.Add(col);
                    j++;
                    col = "col" + (j).ToString();
                    dt.Columns.Add(col);
                    j++;
                    col = "col" + (j).ToString();
                    dt.Columns.Add(col);
        
                }

                // These three header rows sit above the summary rows, which createDataTable3
                // addresses from row 5 on. Adding or removing rows here would shift that layout.
                row = dt.NewRow();
                row["col0"] = "监控页数";
                row["col1"] = agGSEMToolList[0].PageNO;
                dt.Rows.Add(row);
              
                row = dt.NewRow();
                row["col0"] = "监控时间";
                row["col1"] = agGSEMToolList[0].Date;
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "监测地域";
                row["col1"] = agGSEMToolList[0].Agent;
                dt.Rows.Add(row);
                
            }
            // createDataTable3 runs before the detail title is added, because its first-call rows
            // must fill rows 3 to 10 to match the fixed indexes it uses.
            createDataTable3(dt, seTypeList, agGSEMToolList);
            // colunmIndex is 1 only on the first TaskRankAnalyze call, so the headers and the
            // detail title are added once, before any keyword rows.
            if (colunmIndex == 1)
            {
                row = dt.NewRow();
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "关键词明细";
                dt.Rows.Add(row);
            }            
            createDataTable4(dt, seTypeList, agGSEMToolList, competitorsites);
            #endregion
            return dt;
        }

        /// <summary>
        /// On the first call it adds the engine-name header and six metric rows. On every call it
        /// reruns the exclusive analysis for this engine and writes the counts and percentages into
        /// the columns chosen by colunmIndex.
        /// </summary>
        private void createDataTable3(System.Data.DataTable dt, List<int> seTypeList, List<AGSEMTool> agSEMToolList)
        {
            System.Data.DataRow row = null;
            string columnName = string.Empty;
            if (colunmIndex == 1)
            {
                #region 新建
                row = dt.NewRow();         
                row["col1"] = "词数";
                // The 占比 caption sits over the first percentage column, col(engineCount+1). With
                // three engines it lands on col4.
                columnName = "col" + (seTypeList.Count + 1).ToString();
                row[columnName] = "占比";
                dt.Rows.Add(row);

                row = dt.NewRow();
                for (int i = 0; i < seTypeList.Count; i++)
                {

                    columnName = "col" + (i+1).ToString();
                    if (seTypeList[i] == 1)
                    {
                        row[columnName] = "百度";
                    }
                    else if (seTypeList[i] == 2)
                    {
                        row[columnName] = "谷歌";
                    }
                    else if (seTypeList[i] == 3)
                    {
                        row[columnName] = "搜狗";
                    }
                }
                // Engine names are written a second time over the percentage columns, starting
                // right after the count columns.
                int j = seTypeList.Count + 1;
                for (int i = 0; i < seTypeList.Count; i++)
                {
                    columnName = "col" + (j++).ToString();
                    if (seTypeList[i] == 1)
                    {
                        row[columnName] = "百度";
                    }
                    else if (seTypeList[i] == 2)
                    {
                        row[columnName] = "谷歌";
                    }
                    else if (seTypeList[i] == 3)
                    {
                        row[columnName] = "搜狗";
                    }
                }
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "本网站SEM独有";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "竞争对手SEM独有";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "SEM覆盖重合";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "本网站SEO独有";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "竞争对手SEO独有";
                dt.Rows.Add(row);

                row = dt.NewRow();
                row["col0"] = "SEO覆盖重合";
                dt.Rows.Add(row);
                #endregion
            }

            // This must run before the cells are written, because it rebuilds the exclusive and
            // overlap results read just below.
            this.getAllWebSiteExclusiveCompareInfoAnalyzeResult(agSEMToolList);

            // Row layout fixed by getDTCompetReport and the first-call block above: rows 0-2 are
            // the page count, time and region headers, row 3 is the "词数/占比" header and row 4 holds
            // the engine names. So the six metric rows are always rows 5 to 10, in the order they
            // were added.
            int rowindex = 5;
            // Each TaskRankAnalyze call fills one engine's column. colunmIndex is 1 on the first
            // call and 2 on the second, so counts go to col1, col2 and so on.
            columnName = "col" + this.colunmIndex.ToString();
            row = dt.Rows[rowindex++];
            row[columnName] = this.semKeyWordsExclusive[this._corpSite].Count;
            row = dt.Rows[rowindex++];
            row[columnName] = this.semKeyWordsExclusive["competitor"].Count;
            row = dt.Rows[rowindex++];
            row[columnName] = this.semKeyWordsOverlap.Count;
            row = dt.Rows[rowindex++];
            row[columnName] = this.seoKeyWordsExclusive[this._corpSite].Count;
            row = dt.Rows[rowindex++];
            row[columnName] = this.seoKeyWordsExclusive["competitor"].Count;
            row = dt.Rows[rowindex++];
            row[columnName] = this.seoKeyWordsOverlap.Count;

            rowindex = 5;
            // The percentage block starts after all count columns. For example, with two engines
            // the second call writes counts to col2 and percentages to col4.
            columnName = "col" + (this.colunmIndex + seTypeList.Count).ToString();
            row = dt.Rows[rowindex++];
            // Percentages are taken against every keyword in this engine's list. For example, 3
            // exclusive keywords out of 12 gives "25%". An empty list divides by zero and yields a
            // non-numeric double string.
            row[columnName] = ((double)this.semKeyWordsExclusive[this._corpSite].Count / (double)agSEMToolList.Count * 100).ToString() + "%";
            row = dt.Rows[rowindex++];
            row[columnName] = ((double)this.semKeyWordsExclusive["competitor"].Count / (double)agSEMToolList.Count * 100).ToString() + "%";
            row = dt.Rows[rowindex++];
            row[columnName] = ((double)this.semKeyWordsOverlap.Count / (double)agSEMToolList.Count * 100).ToString() + "%";
            row = dt.Rows[rowindex++];
            row[columnName] = ((double)this.seoKeyWordsExclusive[this._corpSite].Count / (double)agSEMToolList.Count * 100).ToString() + "%";
            row = dt.Rows[rowindex++];
            row[columnName] = ((double)this.seoKeyWordsExclusive["competitor"].Count / (double)agSEMToolList.Count * 100).ToString() + "%";
            row = dt.Rows[rowindex++];
            row[columnName] = ((double)this.seoKeyWordsOverlap.Count / (double)agSEMToolList.Count * 100).ToString() + "%";
        }

        /// <summary>
        /// On the first call it adds an engine-name row and a caption row, then one new row per
        /// keyword. Later calls write into the existing keyword rows. For each engine, a keyword
        /// gets SEO and SEM presence for the own site and competitors, an advantage flag, the
        /// number of competitors with a SEM ad, and their share of the configured competitors.
        /// </summary>
        private void createDataTable4(System.Data.DataTable dt, List<int> seTypeList, List<AGSEMTool> agGSEMToolList, string[] competitorsites)
        {
            #region 新建和追加 关键词明细
            System.Data.DataRow row = null;
            string columnName = string.Empty;
            // This local hides the field of the same name. It is reused as a running column
            // number, while this.colunmIndex still picks which engine block is written.
            int colunmIndex = 0;
            if (this.colunmIndex == 1)
            {
                #region 创建表头

                row = dt.NewRow();
                for (int i = 0; i < seTypeList.Count; i++)
                {
                    colunmIndex++;
                    columnName = "col" + (1 + 8 * (colunmIndex - 1)).ToString();
                    if (seTypeList[i] == 1)
                    {
                        row[columnName] = "百度";
                    }
                    else if (seTypeList[i] == 2)
                    {
                        row[columnName] = "谷歌";
                    }
                    else if (seTypeList[i] == 3)
                    {
                        row[columnName] = "搜狗";
                    }
                }
                dt.Rows.Add(row);

                row = dt.NewRow();
                // The captions below are written into this row after it has been added. The
                // variable still refers to the row, so the captions show up in the table.
                row["col0"] = "关键词";
                dt.Rows.Add(row);

                for (int i = 1; i <= seTypeList.Count; i++)
                {
                    int j = 1 + 8 * (i - 1);

                    columnName = "col" + (j).ToString();
                    row[columnName] = "本网站SEO覆盖";
                    j++;

                    columnName = "col" + (j).ToString();
                    row[columnName] = "竞争对手SEO覆盖";
                    j++;

                    columnName = "col" + (j).ToString();
                    row[columnName] = "本站SEO排名优势";
                    j++;

                    columnName = "col" + (j).ToString();
                    row[columnName] = "本网站SEM覆盖";
                    j++;

                    columnName = "col" + (j).ToString();
                    row[columnName] = "竞争对手SEM覆盖";
                    j++;

                    columnName = "col" + (j).ToString();
                    row[columnName] = "本站SEM排名优势";
                    j++;

                    columnName = "col" + (j).ToString();
                    row[columnName] = "竞争数";
                    j++;

                    columnName = "col" + (j).ToString();
                    row[columnName] = "竞争度";
                    j++;
                }
                #endregion
            }

            // Keyword detail rows start at 15. Rows 0-10 are the summary, row 11 is blank, row 12
            // is the "关键词明细" title, row 13 holds engine names and row 14 holds the column
            // captions. Later calls reuse these rows in the same keyword order, so every engine's
            // list must list the keywords in the same order.
            int rowindex = 15;

            foreach (AGSEMTool oneKeyWordResultInfo in agGSEMToolList)
            {
                // On later calls the keyword row is picked by position, not matched by keyword
                // text.
                if (this.colunmIndex == 1)
                {
                    row = dt.NewRow();
                    dt.Rows.Add(row);
                }
                else
                {
                    row = dt.Rows[rowindex++];
                }

                row["col0"] = oneKeyWordResultInfo.KeyWord;
                // Each engine owns eight adjacent columns. Engine n starts at 1 + 8*(n-1), so the
                // second engine uses col9 to col16.
                colunmIndex = 1 + 8 * (this.colunmIndex - 1);

                columnName = "col" + (colunmIndex).ToString();
                row[columnName] = mySeoHavePosition[oneKeyWordResultInfo.KeyWord].Count > 0 ? "有" : "无";
                colunmIndex++;
                columnName = "col" + (colunmIndex).ToString();
                row[columnName] = competiSeoHavePosition[oneKeyWordResultInfo.KeyWord].Count > 0 ? "有" : "无";
                colunmIndex++;
                columnName = "col" + (colunmIndex).ToString();
                row[columnName] = this.isAdvantRank(mySeoHavePosition[oneKeyWordResultInfo.KeyWord].Count,competiSeoHavePosition[oneKeyWordResultInfo.KeyWord].Count) ? "有" : "无";
                colunmIndex++;
                columnName = "col" + (colunmIndex).ToString();
                row[columnName] = mySemHavePosition[oneKeyWordResultInfo.KeyWord].Count > 0 ? "有" : "无";
                colunmIndex++;
                columnName = "col" + (colunmIndex).ToString();
                row[columnName] = competiSemHavePosition[oneKeyWordResultInfo.KeyWord].Count > 0 ? "有" : "无";
                colunmIndex++;
                columnName = "col" + (colunmIndex).ToString();
                row[columnName] = this.isAdvantRank(mySemHavePosition[oneKeyWordResultInfo.KeyWord].Count, competiSemHavePosition[oneKeyWordResultInfo.KeyWord].Count) ? "有" : "无";
                colunmIndex++;
                columnName = "col" + (colunmIndex).ToString();   
                // Each competitor site adds at most one SEM mark, so this count is the number of
                // competitor sites with an ad for the keyword.
                row[columnName] = competiSemHavePosition[oneKeyWordResultInfo.KeyWord].Count;
                colunmIndex++;
                columnName = "col" + (colunmIndex).ToString();
                if (competitorsites == null || competitorsites.Length == 0)
                {
                    row[columnName] = "0%";
                }
                else
                {
                    // Competition degree is competitors with a SEM position divided by configured
                    // competitors. For example, 2 of 4 gives "50%".
                    row[columnName] = ((double)competiSemHavePosition[oneKeyWordResultInfo.KeyWord].Count / (double)competitorsites.Length * 100).ToString() + "%";
                }
            }
            #endregion

        }

        private bool isAdvantRank(int my, int other)
        {
            // An advantage means the own site ranks while no competitor does. If both rank, this
            // is false.
            if (my > 0 && other <= 0)
            {
                // For example, counts 1 and 0 give an advantage, while 1 and 2, or 0 and 0, do
                // not.
                return true;
            }
            return false;
        }
        #endregion

        #region 调价任务
        /// <summary>
        /// Adjusts one keyword's bid in a loop until CheckRules reports the target reached, a limit
        /// is hit, an API call fails, or the task is paused or stopped. Each round reads the live
        /// ranks, works out own and competitor positions, reads the bid, then raises, lowers or
        /// pauses through RENTETIX and logs the round. The step starts at BidStep and is halved
        /// when the direction flips. Exceptions are logged and swallowed.
        /// </summary>
        public void TaskBidByRule(AGSEMTool oneAGSEMTool, TextBox txtoutput_price)
        {
            try
            {
                #region init
                // curbid is refreshed by GetKeywordBid each round and then moved by the step.
                double curbid = 0;                      
                double bidStep = _bidStep;
                // Each raise or lowering takes one slot in both arrays, indexed by isrun. The
                // arrays have 100 slots.
                int[] rulestatus = new int[100];        
                double[] bidstatus = new double[100];   
                // isrun counts the bid changes made in this call and is also the next free slot in
                // both arrays.
                int isrun = 0;                          
                // Once the success branch sets this, it stays true for the rest of the call, so
                // the swing-based halving in both change branches no longer runs.
                bool isChangeBid = false;               

                string bidRes = "";

                string accname = oneAGSEMTool.AccountName;
                string campname = oneAGSEMTool.Plan;
                string gpname = oneAGSEMTool.Unit;
                string kwname = oneAGSEMTool.KeyWord;

                #endregion

                // When CheckTaskData returns true, the tool's current Msg is logged and the method
                // returns without any bid call or status change.
                if (CheckTaskData(oneAGSEMTool))
                {
                    if (txtoutput_price != null)
                    {
                        lock (globalLock)
                        {
                            CLFunction.OutputLog(txtoutput_price, oneAGSEMTool.Msg + "\r\n");
                        }
                    }
                    return;
                }
                //begin
                RENTETIX.RENTETIX renteTix;
                
                // With several accounts the RENTETIX client is looked up by account name;
                // otherwise the one held by BaseSEMTool is used.
                if (IsMultiAccount)
                {
                    renteTix = NorraTor.RENTETIX.RENTETIXCache.GetAPIPro(accname);
                }
                else
                {
                    renteTix = BaseSEMTool.renteTix;
                }
                if (renteTix == null)
                {
                    // With no client the loop is skipped, and this message is written by the log
                    // block that follows the loop.
                    bidRes += "账户不存在或不能正常使用！";
                }
                else
                {
                    while (true)
                    {
                        // Pause and stop are checked only at the top of a round, so a round
                        // already in progress runs to its end first.
                        if (pauseTask_Price || stopTask_Price) break;
                        // When TaskRunMax returns true the method returns at once, skipping the
                        // final log and the status update.
                        if (TaskRunMax(oneAGSEMTool)) return;
                        #region 查询当前排名
                        DDL.Parser.AgentName = this.AgentName;
                        DDL.Parser.AgentIP = this.AgentIP;
                        DDL.Parser.Username = this.Username;
                        DDL.Parser.Password = this.Password;
                        int pageNo = 1;
                        string fullname = String.Empty;
                        Entity.Parser.ParserResult parserResult = null;
                        Entity.Parser.SEPosition[] allresult = null;


                        if (AgentName == "本地")
                        {
                            // Only page 1 is queried for the base rank. Deeper pages are reached
                            // only through CatchRank under rule 4.
                            parserResult = DDL.Parser.GetPositions(kwname, oneAGSEMTool.SeType, 1, false, AgentName,out fullname);

                            if (parserResult.Code != 1)
                            {
                                bidRes = "当前(" + this.AgentName + "地域)" + parserResult.Description + "，请稍后重试";
                                break;
                            }

                            allresult = parserResult.allPositions;
                            // The same retry as checkTaskRankResultOfLocalDLL: up to 15 tries on
                            // an empty result, pausing every fifth.
                            while (parserResult.Code == 1 && (allresult == null || allresult.Length == 0) && pageNo < 16)
                            {
                                parserResult = DDL.Parser.GetPositions(kwname, oneAGSEMTool.SeType, 1, false, AgentName, out fullname);
                                allresult = parserResult.allPositions;
                                pageNo++;
                                if (pageNo % 5 == 0)
                                    System.Threading.Thread.Sleep(Config.globalvar.interval);
                            }


                            if (parserResult.Code == 1 && (allresult == null || allresult.Length == 0))
                            {
                                if (string.IsNullOrEmpty(bidRes))
                                {
                                    bidRes = string.Format("{0}:\r\n", "计划：" + oneAGSEMTool.Plan + "\t单元：" + oneAGSEMTool.Unit + "\t关键词：" + oneAGSEMTool.KeyWord);
                                }

                                bidRes += string.Format("未获取到当前排名！\r\n");
                                break;
                            }


                            if (parserResult.Code != 1)
                            {
                                bidRes = "当前(" + this.AgentName + "地域)" + parserResult.Description + "，请稍后重试";
                                break;
                            }

                        }
                        else
                        {
                            parserResult = DDL.Parser.GetPositionsAgentV2(kwname, oneAGSEMTool.SeType, 1, false, AgentName,out fullname);

                            // The web-service path does not retry. A failed or empty result ends
                            // the loop with a message.
                            if (parserResult != null && parserResult.Description == "数据获取成功")
                            {
                                allresult = parserResult.allPositions;
                                if (allresult == null || allresult.Length == 0)
                                {
                                    if (string.IsNullOrEmpty(bidRes))
                                    {
                                        bidRes = string.Format("{0}:\r\n", "计划：" + oneAGSEMTool.Plan + "\t单元：" + oneAGSEMTool.Unit + "\t关键词：" + oneAGSEMTool.KeyWord);
                                    }

                                    bidRes += string.Format("未获取到当前排名！\r\n");                                    
                                    break;
                                }

                            }
                            else
                            {
                                bidRes = "当前(" + this.AgentName + "地域)" + parserResult.Description + "，请稍后重试";
                                break;
                            }
                        }
                        // fullname is the saved page path reported by the parser for this round.
                        oneAGSEMTool.Localpath = fullname;

                        int catchRealRankNum = 0;
                        // 999 stands for not found in every rank below. It stays in the log when a
                        // site is absent and is passed to CheckRules unchanged.
                        int fstRealRank = 999;
                        int fstSeoRank = 999;
                        int finalPageNo = 1;
                        // The competitor list is split again every round, so all competitor ranks
                        // restart at 999.
                        string[] competitors = _competitorSite.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        int[] competiRealRankNum = new int[competitors.Length];
                        int[] competiSeoRank = new int[competitors.Length];


                        int leftAdNum = 0;
                        for (int i = 0; i < competitors.Length; i++)
                        {
                            competiRealRankNum[i] = 999;
                            competiSeoRank[i] = 999;
                        }
                        // Results are walked in page order, and catchRealRankNum is the running ad
                        // count, so a site's ad rank is the count at its first ad. For example,
                        // ads for two other sites followed by the own site give the own site rank
                        // 3.
                        for (int k = 0; k < allresult.Length; k++)
                        {
                            Entity.Parser.SEPosition oneSEPosition = allresult[k];
                            // An entry counts as an ad only for semPos 1 to 998. The value 999 and
                            // non-positive values are treated as organic.
                            bool isSem = oneSEPosition.semPos > 0 && oneSEPosition.semPos < 999;

                            // When only left ads are monitored, right ads are skipped entirely.
                            // They add nothing to leftAdNum or catchRealRankNum, so ranks count
                            // left ads only.
                            if (this._leftOnly && isSem && !oneSEPosition.isLeft)
                                continue;

                            //广告数
                            if (isSem && oneSEPosition.isLeft)
                                leftAdNum++;
                            //SEM排名（算上左侧广告）
                            if (isSem && oneSEPosition.semPos < 999)
                                catchRealRankNum++;
                            //自己
                            if (CLFunction.CheckWebSite(oneSEPosition.website, _corpSite))
                            {
                                //当前排名
                                if (isSem && fstRealRank == 999)
                                    fstRealRank = catchRealRankNum;
                                //SEO排名                                
                                if (!(isSem) && fstSeoRank == 999)
                                    fstSeoRank = oneSEPosition.seopos;
                                
                            }
 
                            // Competitor ranks use the same running count, so own and competitor
                            // ranks can be compared directly.
                            for (int i = 0; i < competitors.Length; i++)
                            {
                                if (CLFunction.CheckWebSite(oneSEPosition.website, competitors[i]))
                                {
                                    if (isSem && competiRealRankNum[i] == 999)
                                        competiRealRankNum[i] = catchRealRankNum;
                                    if (!(isSem) && competiSeoRank[i] == 999)
                                        competiSeoRank[i] = oneSEPosition.seopos;
                                }
                            }

                        }

                        if (this._ignoreLeft)
                        {
                            // Ranks were counted across left and right ads together. Subtracting
                            // the left-ad count gives the right-side rank. For example, with 3
                            // left ads, an overall ad rank of 5 becomes right rank 2.
                            fstRealRank -= leftAdNum;
                            // A not-found 999 is reduced as well, for example to 996 with 3 left
                            // ads. The >900 test below still treats that value as not found.
                            for (int i = 0; i < competiRealRankNum.Length; i++)
                            {
                                competiRealRankNum[i] -= leftAdNum;
                            }
                            
                        }

                        //检查规则中是否有追加搜索规则
                        if (this._ruleNO == 4)
                        { 
                            // 999 is the "not found" start value, so a rank above 900 means the
                            // site had no ad on page 1. The appended search then covers pages 2
                            // through Rule_apppage.
                            if (fstRealRank>900 && this._rule_apppage>=2)
                            {
                                //作追加搜索
                                finalPageNo = 2;
                                // CatchRank gets finalPageNo and leftAdNum by ref, so it can
                                // change both. The display string below uses whatever page and ad
                                // count it leaves.
                                fstRealRank = CatchRank(kwname, oneAGSEMTool.SeType, this._rule_apppage, ref finalPageNo,ref leftAdNum,isExistLocal,out fullname);
                                
                            }
                        }
                        lock (globalLock)
                        {
                            // MySemPosition and MySeoPosition are rewritten every round, while
                            // OldPosition and OldSeoPosition keep the first round's values.
                            oneAGSEMTool.MySemPosition = RankString(finalPageNo, fstRealRank, leftAdNum);
                            oneAGSEMTool.MySeoPosition = fstSeoRank.ToString();
                            if (oneAGSEMTool.OldPosition == String.Empty)
                            {
                                oneAGSEMTool.OldPosition = fstRealRank.ToString();
                            }
                            if (oneAGSEMTool.OldSeoPosition == String.Empty)
                            {
                                oneAGSEMTool.OldSeoPosition = fstSeoRank.ToString();
                            }
                        }
                        // bidRes restarts here each round, so messages left by the query phase are
                        // dropped once a rank has been read.
                        bidRes = string.Format("{0}:\r\n", "计划：" + oneAGSEMTool.Plan + "\t单元：" + oneAGSEMTool.Unit + "\t关键词：" + oneAGSEMTool.KeyWord);
                        bidRes += String.Format("地域:{0}\r\n",oneAGSEMTool.Agent);
                        bidRes += String.Format("当前SEM排名:{0}\r\n", fstRealRank);
                        bidRes += String.Format("当前SEO排名:{0}\r\n", fstSeoRank);
                        for (int i = 0; i < competitors.Length; i++)
                        {
                            bidRes += String.Format("{1} SEM排名:{0}\r\n", competiRealRankNum[i],competitors[i]);
                            bidRes += String.Format("{1} SEO排名:{0}\r\n", competiSeoRank[i], competitors[i]);
                        }
                        // The ad count logged is catchRealRankNum, which leaves out right ads when
                        // LeftOnly is set.
                        bidRes += String.Format("当前SEM广告数:{0}\r\n", catchRealRankNum);

                        // 取当前出价                        
                        bool isTooLower = false;
                        bool isTooUp = false;
                        bool isStop = false;
                        bool blstart = false;
                        // The bid must be read successfully every round. Otherwise the loop ends
                        // and keeps the rank text already built.
                        if (!renteTix.GetKeywordBid(campname, gpname, kwname, out curbid))
                        {
                            bidRes += string.Format("获得当前出价出错！ 关键词是否存在？\r\n");
                            break;
                        }
                        lock (globalLock)
                        {
                            if (oneAGSEMTool.Oldbid == double.MinValue)
                            {
                                // Oldbid stays at double.MinValue until the first read, so it
                                // keeps the bid from before this tool's first change.
                                oneAGSEMTool.Oldbid = curbid;
                            }
                        }
                        //CheckRules 判断是否已达最佳排名
                        if (BaseSEMTool.CheckRules(kwname, fstRealRank, fstSeoRank, GetMinNum(competiRealRankNum), GetMinNum(competiSeoRank), leftAdNum, out isTooLower, out isTooUp, out isStop, out blstart))
                        {
                            //如果还有广告且价格差大于1毛
                            if ((leftAdNum > 0)&&(bidStep>=0.10))
                            {
                                // When the rules are met but ads remain and the step is at least
                                // 0.10, the round switches to lowering with half the step, unless
                                // CheckRules flagged the bid as too low. For example, a step of
                                // 0.20 becomes 0.10, and setting isTooUp sends the round into the
                                // lowering branch.
                                if (!isTooLower)
                                {
                                    //设置每次调价幅度为原来的一半
                                    double newBidStep = Math.Round(bidStep / 2, 2);
                                    isTooUp = true;
                                    isChangeBid = true;
                                    bidStep = newBidStep;
                                }

                            }
                            else
                            {
                                bidRes += string.Format("关键词 {0} 成功完成！\r\n", kwname);
                                break;
                            }
                        }
                        if (isTooLower)
                        {

                            // This check comes before any raise, so a bid already at MaxBid ends
                            // the call with Curbid recorded.
                            if (curbid >= _maxBid)
                            {
                                lock (globalLock)
                                {
                                    oneAGSEMTool.Curbid = curbid;
                                }

                                bidRes += string.Format("{0} {1} {2} 已到达最高出价！\r\n", campname, gpname, kwname);
                                break;
                            }

                            if (!isChangeBid)
                            {
                                //规则
                                for (int i = isrun - 1; i >= 0; i--)
                                {
                                    // Only the last four bid changes are inspected. A lowering
                                    // (status 2) among them means the bid is swinging back and
                                    // forth, so the step is halved.
                                    if (i < isrun - 4)
                                        break;
                                    if (rulestatus[i] == 2)
                                    {   
                                        //设置每次调价幅度为原来的一半
                                        double newBidStep = Math.Round(bidStep / 2, 2);
                                        bidStep = newBidStep;                                        
                                        //发生了来回折腾
                                        break;
                                    }

                                }

                            }

                            // The step is rounded to cents when halved. Once it drops below 0.01
                            // no further change is possible, and the run ends as unreachable.
                            if (bidStep < 0.01)
                            {
                                bidRes =bidRes+ string.Format("{0} {1} {2} 无法达到指定排名？\r\n", campname, gpname, kwname);
                                NorraTor.Function.CLLog.Debug(string.Format("{0} {1} {2} 无法达到指定排名？\r\n当前调价步长：{3}", campname, gpname, kwname, bidStep));
                                break;
                            }
                            // For example, a bid of 1.20 with a step of 0.05 becomes 1.25.
                            curbid += bidStep;
                            

                            // The raised bid is clamped to MaxBid. The next round then stops at
                            // the "已到达最高出价" check, because curbid >= _maxBid.
                            if (curbid > _maxBid)
                            {
                                curbid = _maxBid;
                            }

                            // 设置价格
                            if (!renteTix.SetKeywordBid(campname, gpname, kwname, curbid))
                            {
                                bidRes =bidRes+ string.Format("ERROR! 设置出价出错！\r\n");
                                break;
                            }
                            bidRes =bidRes+ string.Format("{0} {1} {2} 设置出价{3}！\r\n", campname, gpname, kwname, curbid);
                            lock (globalLock)
                            {
                                oneAGSEMTool.Curbid = curbid;
                            }

                            // The rulestatus codes are 1 for a raise and 2 for a lowering. The two
                            // arrays have one slot per bid change in this run, up to 100.
                            rulestatus[isrun] = 1;
                            // bidstatus records the bid set by each change, next to its rulestatus
                            // code.
                            bidstatus[isrun] = curbid;
                            isrun++;
                        }
                        else if (isTooUp == true)
                        {
                            if (!isChangeBid)
                            {
                                //规则
                                for (int i = isrun - 1; i >= 0; i--)
                                {
                                    if (i < isrun - 4)
                                        break;
                                    // This mirrors the raise branch: a raise among the last four
                                    // changes halves the step before lowering.
                                    if (rulestatus[i] == 1)
                                    {
                                        //设置每次调价幅度为原来的一半
                                        double newBidStep = Math.Round(bidStep / 2, 2);
                                        bidStep = newBidStep;
                                        //发生了来回折腾
                                        break;
                                    }

                                }

                            }
                            if (bidStep < 0.01)
                            {
                                bidRes =bidRes+ string.Format("{0} {1} {2} 无法达到指定排名？\r\n", campname, gpname, kwname);
                                NorraTor.Function.CLLog.Debug(string.Format("{0} {1} {2} 无法达到指定排名？\r\n当前调价步长：{3}", campname, gpname, kwname, bidStep));
                                break;
                            }
                            // A lowering that would reach zero or less ends the call before any
                            // API call. For example, 0.05 minus a step of 0.10 gives -0.05.
                            curbid -= bidStep;
                            string kwstatus = "";
                            if (curbid <= 0)
                            {
                                bidRes =bidRes+ string.Format("关键词出价不能小于0！\r\n");
                                break;
                            }
                            if (!renteTix.SetKeywordBid(campname, gpname, kwname, curbid))
                            {
                                bidRes =bidRes+ string.Format("ERROR! 设置出价出错！\r\n");
                                break;
                            }
                            if (renteTix.GetKeywordStatus(campname, gpname, kwname, out kwstatus))
                            {
                                // If lowering made the keyword search-invalid, the previous bid is
                                // restored with the same step and the run ends. The target rank is
                                // reported as unreachable at any lower price.
                                if (kwstatus == "搜索无效")
                                {
                                    bidRes=bidRes+string.Format("{0} {1} {2}设置出价为{3}，状态为:{4}!无法达到指定排名?\r\n", campname, gpname, kwname, curbid, kwstatus);
                                    lock (globalLock)
                                    {
                                        oneAGSEMTool.Curbid = curbid;
                                    }
                                    curbid += bidStep;
                                    if (renteTix.SetKeywordBid(campname, gpname, kwname, curbid))
                                    {
                                        bidRes =bidRes+ string.Format("{0} {1} {2} 恢复出价{3}！\r\n", campname, gpname, kwname, curbid);
                                        lock (globalLock)
                                        {
                                            oneAGSEMTool.Curbid = curbid;
                                        }
                                        break;
                                        
                                    }

                                }
                            }
                            bidRes =bidRes+ string.Format("{0} {1} {2} 设置出价{3}！\r\n", campname, gpname, kwname, curbid);
                            lock (globalLock)
                            {
                                oneAGSEMTool.Curbid = curbid;
                            }
                            rulestatus[isrun] = 2;
                            bidstatus[isrun] = curbid;
                            isrun++;
                        }
                        else if (isStop == true)
                        {
                            // 设置暂停
                            if (!renteTix.SetKeywordPause(campname, gpname, kwname, true))
                            {
                                bidRes =bidRes+ string.Format("ERROR! 设置暂停出错！\r\n");
                                break;
                            }
                            // Pausing the keyword does not end the loop. The next round queries
                            // the ranks and checks the rules again.
                            bidRes =bidRes+ string.Format("{0} {1} {2} 设置暂停！\r\n", campname, gpname, kwname);
                        }

                        // Each round appends its text to Details and increments RunNo while
                        // holding the lock. The text also stays in bidRes, where the block after
                        // the loop can log it.
                        lock (globalLock)
                        {
                            CLFunction.OutputLog(txtoutput_price, bidRes + "\r\n");
                            oneAGSEMTool.Msg = bidRes;

                            oneAGSEMTool.Details = oneAGSEMTool.OutputMsg = oneAGSEMTool.Details + bidRes + "\r\n";

                            oneAGSEMTool.RunNo++;
                        }

                        // Rounds are spaced by the configured interval.
                        System.Threading.Thread.Sleep(Config.globalvar.interval);
                        // This assignment has no effect. blstart is reset to false at the top of
                        // the next iteration, before CheckRules fills it.
                        blstart = true;
                    }
                    #endregion
                }

                // After the loop ends, this block logs whatever bidRes holds, which is the text of
                // the round that broke out or the last round completed.
                if (!string.IsNullOrEmpty(bidRes))
                {
                    lock (globalLock)
                    {
                        CLFunction.OutputLog(txtoutput_price, bidRes + "\r\n");
                        oneAGSEMTool.Msg = bidRes;

                        oneAGSEMTool.Details = oneAGSEMTool.OutputMsg = oneAGSEMTool.Details + bidRes + "\r\n";
                    }
                }

                lock (globalLock)
                {
                    // "暂停" is shown only when paused after a SEM position was recorded. Otherwise,
                    // including stop and normal exit, the tool is marked "完成".
                    oneAGSEMTool.Status = (BaseSEMTool.pauseTask_Price && oneAGSEMTool.MySemPosition != string.Empty) ? "暂停" : "完成";
                    oneAGSEMTool.Date = DateTime.Now;
                }

                System.Threading.Thread.Sleep(400);
            }
            catch (Exception ex)
            {
                CLLog.Error("TaskBidByRule()失败……关键词：" + oneAGSEMTool.KeyWord, ex);
            }
        }

        /// <summary>
        /// Raises a keyword's bid by BidStep per round while its status reads "搜索无效". It stops when
        /// the status changes, MaxBid is reached, an API call fails, or the task is paused or
        /// stopped. Unlike TaskBidByRule it never reads ranks and never lowers a bid. Exceptions
        /// are logged at debug level.
        /// </summary>
        public void TaskSousuoWuxiao(AGSEMTool oneAGSEMTool, TextBox txtoutput_price)
        {
            try
            {
                #region init
                string bidRes = "";
                string accname = oneAGSEMTool.AccountName;
                string campname = oneAGSEMTool.Plan;
                string gpname = oneAGSEMTool.Unit;
                string kwname = oneAGSEMTool.KeyWord;
                #endregion

                if (CheckTaskData(oneAGSEMTool))
                {
                    lock (globalLock)
                    {
                        CLFunction.OutputLog(txtoutput_price, oneAGSEMTool.Msg + "\r\n");
                    }
                    return;
                }
                while (true)
                {
                    if (pauseTask_Price || stopTask_Price)
                        break;
                    if (TaskRunMax(oneAGSEMTool))
                        return;
                    // The client is looked up again in every round.
                    NorraTor.RENTETIX.RENTETIX renteTix;

                    if (IsMultiAccount)
                    {
                        renteTix = NorraTor.RENTETIX.RENTETIXCache.GetAPIPro(accname);
                    }
                    else
                    {
                        renteTix = BaseSEMTool.renteTix;
                    }
                    if (renteTix == null)
                    {
                        bidRes += "账户不存在或不能正常使用！";
                        break;
                    }
                    #region 获取通用搜索是否有效
                    // 取当前状态   
                    string status = "";
                    if (!renteTix.GetKeywordStatus(campname, gpname, kwname, out status))
                    {
                        bidRes = bidRes + string.Format("获得当前状态出错！ 关键词是否存在？\r\n");
                        break;
                    }
                    // After a successful status read bidRes starts over, so it holds only the
                    // current round's text.
                    bidRes = string.Format("{0}:\r\n", "计划：" + oneAGSEMTool.Plan + "\t单元：" + oneAGSEMTool.Unit + "\t关键词：" + oneAGSEMTool.KeyWord);
                    #endregion

                    bidRes = bidRes + string.Format("当前SEM 状态{0}\r\n", status);
                    #region 处理搜索无效关键词
                    // KwStatus keeps the latest status read, including the valid status that ends
                    // the loop.
                    oneAGSEMTool.KwStatus = status;
                    
                    if (status == "搜索无效")
                    {
                        // 取当前出价                        
                        double curbid = 0;
                        if (!renteTix.GetKeywordBid(campname, gpname, kwname, out curbid))
                        {
                            bidRes = bidRes + string.Format("获得当前出价出错！ 关键词是否存在？\r\n");
                            break;
                        }

                        // The maximum is checked before raising. A bid just below MaxBid can still
                        // end up above it after adding the step.
                        if (curbid >= _maxBid)
                        {
                            bidRes = bidRes + string.Format("{0} {1} {2} 已到达最高出价！\r\n", campname, gpname, kwname);
                            break;
                        }
                        // Oldbid keeps the first bid read, before this tool raised it.
                        if (oneAGSEMTool.Oldbid == double.MinValue)
                            oneAGSEMTool.Oldbid = curbid;
                        // For example, a bid of 1.00 with a step of 0.01 becomes 1.01, and the
                        // status is read again after a 200 ms pause.
                        curbid += _bidStep;
                        // 设置价格
                        if (!renteTix.SetKeywordBid(campname, gpname, kwname, curbid))
                        {
                            bidRes = bidRes + string.Format("ERROR! 设置出价出错！\r\n");
                            break;
                        }
                        bidRes = bidRes + string.Format("{0} {1} {2} 设置出价{3}！\r\n", campname, gpname, kwname, curbid);

                        oneAGSEMTool.Curbid = curbid;



                    }
                    else
                    {
                        // A valid status ends the loop. That round's status text is then logged
                        // once by the block after the loop.
                        break;
                    }
                    #endregion
                    #region 输出日志

                    lock (globalLock)
                    {
                        CLFunction.OutputLog(txtoutput_price, bidRes + "\r\n");
                        oneAGSEMTool.Msg = bidRes;
                        oneAGSEMTool.Details = oneAGSEMTool.OutputMsg = oneAGSEMTool.Details + bidRes + "\r\n";
                        oneAGSEMTool.RunNo++;
                    }

                    System.Threading.Thread.Sleep(200);
                    #endregion
                }
                #region 输出日志

                if (!string.IsNullOrEmpty(bidRes))
                {
                    lock (globalLock)
                    {
                        CLFunction.OutputLog(txtoutput_price, bidRes + "\r\n");
                        oneAGSEMTool.Msg = bidRes;
                        oneAGSEMTool.Details = oneAGSEMTool.OutputMsg = oneAGSEMTool.Details + bidRes + "\r\n";
                    }
                }

                lock (globalLock)
                {
                    oneAGSEMTool.Status = (BaseSEMTool.pauseTask_Price && oneAGSEMTool.MySemPosition != string.Empty) ? "暂停" : "完成";
                }

                System.Threading.Thread.Sleep(400);
                #endregion
            }
            catch (Exception ex)
            {
                CLLog.Debug("TaskSousuoWuxiao()失败……关键词：" + oneAGSEMTool.KeyWord, ex);
            }
        }

        /// <summary>
        /// Looks for a near-lowest valid bid for a search-invalid keyword by bisection between the
        /// current bid and MaxBid, instead of stepping by BidStep. It makes a single pass and uses
        /// the helper methods to read the status and price and to set the bid. When possible it
        /// leaves the keyword at a bid that was last seen as valid.
        /// </summary>
        public void TaskSousuoWuxiao2(AGSEMTool oneAGSEMTool, TextBox txtoutput_price)
        {
            try
            {
                #region init

                string bidRes = "";
                string accname = oneAGSEMTool.AccountName;
                string campname = oneAGSEMTool.Plan;
                string gpname = oneAGSEMTool.Unit;
                string kwname = oneAGSEMTool.KeyWord;
                double range, curbid, oldbid;
                #endregion

                if (CheckTaskData(oneAGSEMTool))
                {
                    lock (globalLock)
                    {
                        CLFunction.OutputLog(txtoutput_price, oneAGSEMTool.Msg + "\r\n");
                    }
                    return;
                }

                // This variant returns at once when paused or stopped and marks the tool "暂停". No
                // API call is made.
                if (pauseTask_Price || stopTask_Price)
                {
                    lock (globalLock)
                    {
                        oneAGSEMTool.Status = "暂停";
                    }
                        return;
                }
                

                #region 获取通过搜索无效词

                // 取当前状态   
                string status = "";
                status = string.Empty;

                // The code below runs only when the status read succeeds and reports 搜索无效. A valid
                // keyword is only logged.
                if (this.GetKeywordStatus(accname, campname, gpname, kwname, ref status, ref bidRes))
                {
                    if (!this.CheckStatus(status))
                    {
                        curbid = 0;
                        // GetKeywordPrice returns true even at or above MaxBid, so that case is
                        // checked again here.
                        if (this.GetKeywordPrice(accname, campname, gpname, kwname, ref curbid, ref bidRes))
                        {
                            if (curbid >= _maxBid)
                            {
                                bidRes += string.Format("{0} {1} {2} 已到达最高出价！\r\n", campname, gpname, kwname);
                            }
                            else
                            {
                                // Bisection toward MaxBid. The first jump covers half the gap. For
                                // example, with max 5.00 and current bid 1.00 the range is 2.00
                                // and the bid becomes 3.00. Each later step halves the range,
                                // rounded to cents.
                                range = (_maxBid - curbid) / 2;
                                // oldbid starts as the bid before the first raise.
                                oldbid = curbid;
                                range = Round(range);
                                curbid = curbid + range;
                                
                                if (this.SetKeywordBid(oneAGSEMTool, txtoutput_price, curbid, ref bidRes))
                                {
                                    CLLog.Debug("价格上调 " + range.ToString());
                                    CLLog.Debug("当前价格 " + curbid);

                                    // Continuing the example, the range goes from 2.00 to 1.00,
                                    // then 0.50, 0.25 and so on, rounded each time, until it falls
                                    // below 0.01.
                                    range = range / 2;
                                    range = Round(range);
                                    
                                    while (range >= 0.01)
                                    {
                                        if (pauseTask_Price || stopTask_Price) break;
                                        if (TaskRunMax(oneAGSEMTool)) return;

                                        if (this.GetKeywordStatus(accname, campname, gpname, kwname, ref status, ref bidRes))
                                        {
                                            // oldbid keeps the bid from before this step. The
                                            // restore below relies on it.
                                            oldbid = curbid;
                                            // If the keyword is valid at this bid, try lower;
                                            // otherwise go higher. The step halves each round, so
                                            // the bid closes in on the lowest valid price.
                                            if (this.CheckStatus(status))
                                            {
                                                // For example, if the keyword is valid at 3.00 with
                                                // a range of 1.00, the next bid is 2.00. If it is
                                                // invalid there, the next bid is 2.50.
                                                curbid = curbid - range;
                                                if (!this.SetKeywordBid(oneAGSEMTool, txtoutput_price, curbid, ref bidRes))
                                                    break;

                                                CLLog.Debug("价格下调 " + range.ToString());
                                                CLLog.Debug("当前价格 " + curbid);
                                            }
                                            else
                                            {
                                                curbid = curbid + range;
                                                if (!this.SetKeywordBid(oneAGSEMTool, txtoutput_price, curbid, ref bidRes))
                                                    break;

                                                CLLog.Debug("价格上调 " + range.ToString());
                                                CLLog.Debug("当前价格 " + curbid);
                                            }

                                            range = range / 2;
                                            range = Round(range);

                                        }
                                        else
                                        {
                                            break;
                                        }

                                    }

                                    // The range is below 0.01 once the bisection finishes. If the
                                    // last bid left the keyword search-invalid, the bid from
                                    // before the last step is restored.
                                    if (range < 0.01)
                                    {
                                        // This last status read checks the final bid set by the
                                        // loop.
                                        if (this.GetKeywordStatus(accname, campname, gpname, kwname, ref status, ref bidRes))
                                        {
                                            if (!this.CheckStatus(status))
                                            {
                                                
                                                // For example, if the last step lowered the bid from
                                                // 2.50 to 2.49 and 2.49 is invalid, 2.50 is set
                                                // again.
                                                curbid = oldbid;
                                                if (this.SetKeywordBid(oneAGSEMTool, txtoutput_price, curbid, ref bidRes))
                                                {
                                                    CLLog.Debug("价格恢复 ");                                                        
                                                    CLLog.Debug("当前价格 " + curbid);
                                                }
                                            }
                                        }

                                    }

                                }

                            }
                        }
                    }
                }
                #endregion

                #region 输出日志

                if (!string.IsNullOrEmpty(bidRes))
                {
                    lock (globalLock)
                    {
                        CLFunction.OutputLog(txtoutput_price, bidRes + "\r\n");
                        oneAGSEMTool.Msg = bidRes;
                        oneAGSEMTool.Details = oneAGSEMTool.OutputMsg = oneAGSEMTool.Details + bidRes + "\r\n";
                    }
                }
                lock (globalLock)
                {
                    // Unlike the other bid tasks, this one marks 暂停 whenever pause is on, without
                    // checking MySemPosition.
                    oneAGSEMTool.Status = BaseSEMTool.pauseTask_Price ? "暂停" : "完成";
                }

                System.Threading.Thread.Sleep(400);

                #endregion
            }
            catch (Exception ex)
            {
                CLLog.Error("TaskSousuoWuxiao()失败……关键词：" + oneAGSEMTool.KeyWord, ex);
            }
        }




       /// <summary>
       /// Rounds to cents with Math.Round's default midpoint rule, which sends an exact half to the
       /// even digit. For example, 0.125 becomes 0.12.
       /// </summary>
       private  double Round(double d)
       {
           return Math.Round(d, 2);
       }
        /// <summary>
        /// Sets one bid through the account's RENTETIX client and appends the outcome to errlog. It
        /// then copies errlog into the tool's Msg and Details, increments RunNo, writes the log and
        /// sleeps 200 ms. The bisection loop in TaskSousuoWuxiao2 stops when this returns false.
        /// </summary>
        private bool SetKeywordBid(AGSEMTool oneAGSEMTool, TextBox txtoutput_price, double bidprice, ref string errlog)
        {
            
            bool ret = true;
            string accname = oneAGSEMTool.AccountName;
            string campname = oneAGSEMTool.Plan;
            string gpname = oneAGSEMTool.Unit;
            string kwname = oneAGSEMTool.KeyWord;

            #region init
                        
            NorraTor.RENTETIX.RENTETIX renteTix;

            if (IsMultiAccount)
            {
                renteTix = NorraTor.RENTETIX.RENTETIXCache.GetAPIPro(accname);
            }
            else
            {
                renteTix = BaseSEMTool.renteTix;
            }
            if (renteTix == null)
            {
                errlog += "账户不存在或不能正常使用！";
                ret = false;
            }

            #endregion

            #region 设置出价
            
                else if (!renteTix.SetKeywordBid(campname, gpname, kwname, bidprice))
                {
                    errlog += string.Format("ERROR! 设置出价出错！\r\n");
                    ret = false;
                }
                else
                {
                    // Prices are logged with two decimals via the F2 format.
                    errlog += string.Format("{0} {1} {2} 设置出价{3}！\r\n", campname, gpname, kwname, bidprice.ToString("F2"));
                }

                // Curbid is set even when the API call failed, so it holds the requested price,
                // not the confirmed one.
                oneAGSEMTool.Curbid = bidprice;
                #endregion
            // errlog is passed by ref, so it keeps growing across helper calls until the next
            // successful GetKeywordStatus replaces it. Msg receives that whole text.
            oneAGSEMTool.Msg = errlog;
            oneAGSEMTool.OutputMsg  =  oneAGSEMTool.Details = oneAGSEMTool.Details+errlog+"\r\n";
            oneAGSEMTool.RunNo++;
            #region 输出日志
            lock (globalLock)
            {
                CLFunction.OutputLog(txtoutput_price, errlog + "\r\n");
            }

            System.Threading.Thread.Sleep(200);
            #endregion
            return ret;
        }

        /// <summary>
        /// Reads the keyword status through the account's client. status is cleared first, so it is
        /// empty after any failure. Returns false when there is no client or the read fails.
        /// </summary>
        private bool GetKeywordStatus(string curAccname, string campname, string gpname, string kwname, ref string status, ref string errlog)
        {
            #region init

            bool ret = true;
            status = string.Empty;
            NorraTor.RENTETIX.RENTETIX renteTix;

            if (IsMultiAccount)
            {
                renteTix = NorraTor.RENTETIX.RENTETIXCache.GetAPIPro(curAccname);
            }
            else
            {
                renteTix = BaseSEMTool.renteTix;
            }
            if (renteTix == null)
            {
                errlog += "账户不存在或不能正常使用！";
                ret = false;
            }

            #endregion
            #region 状态
            else if (!renteTix.GetKeywordStatus(campname, gpname, kwname, out status))
            {
                errlog += string.Format("获得当前状态出错！ 关键词是否存在？\r\n");
                ret = false;
            }
            else
            {
                // On success the log text is replaced rather than appended, so each status read
                // begins a fresh entry.
                errlog = string.Format("{0}:\r\n", "计划：" + campname + "\t单元：" + gpname + "\t关键词：" + kwname);
                errlog += string.Format("当前SEM 状态{0}\r\n", status);
            }
            #endregion
            return ret;
        }

        /// <summary>
        /// Reads the current bid into bidprice. false means there is no client or the read failed,
        /// and the caller then skips the adjustment.
        /// </summary>
        private bool GetKeywordPrice(string curAccname, string campname, string gpname, string kwname, ref double bidprice, ref string errlog)
        {
            #region init

            bool ret = true;
            // The bid defaults to 0.01 before the read. Reaching MaxBid is logged, but the call
            // still counts as a success.
            bidprice = 0.01;
            NorraTor.RENTETIX.RENTETIX renteTix;

            if (IsMultiAccount)
            {
                renteTix = NorraTor.RENTETIX.RENTETIXCache.GetAPIPro(curAccname);
            }
            else
            {
                renteTix = BaseSEMTool.renteTix;
            }
            if (renteTix == null)
            {
                errlog += "账户不存在或不能正常使用！";
                ret = false;
            }

            #endregion
            #region 状态
            else if (!renteTix.GetKeywordBid(campname, gpname, kwname, out bidprice))
            {
                errlog += string.Format("获得当前出价出错！ 关键词是否存在？\r\n");
                ret = false;
            }
            else if (bidprice >= _maxBid)
            {
                errlog += string.Format("{0} {1} {2} 已到达最高出价！\r\n", campname, gpname, kwname);
            }

            #endregion
            return ret;
        }

        private bool CheckStatus(string status)
        {
           // Any status other than "搜索无效" counts as valid, including an empty one.
           if(status != "搜索无效" )
           {
               return true;
           }

           return false;
        }
        #endregion

        #region Parser using dll or web service
        
        /// <summary>
        /// These wrappers call the local parser or the web-service parser, or only build a request
        /// for the batch crawl. None of them checks the result.
        /// </summary>
        private Entity.Parser.ParserResult getTaskRankResultByLocalDLL(string keyword, int seType, int pageNo,
            bool isSaveCatchPage, string agentName,out string fullname)
        {
            Entity.Parser.ParserResult parserResult = null;
            parserResult = DDL.Parser.GetPositions(keyword, seType, pageNo, isSaveCatchPage, agentName,out fullname);

            return parserResult;
        }


        private Entity.Parser.ParserResult getTaskRankResultByWebService(string keyword, int seType, int pageNo, bool isSaveCatchPage, string agentName, out string fullname)
        {
            Entity.Parser.ParserResult parserResult = null;
            parserResult = DDL.Parser.GetPositionsAgentV2(keyword, seType, pageNo, isSaveCatchPage, agentName,out fullname);
            return parserResult;
        }


        /// <summary>
        /// Only builds the request object. Nothing is sent until newTaskRankBatch passes the
        /// collected requests to GetCrawlResultId.
        /// </summary>
        private Entity.KeywordRequest getTaskRankResultByWebServiceBatch(string keyword, int seType, int pageNo, string agentName)
        {
            Entity.KeywordRequest currKeywordRequest = DDL.Parser.CreateKeywordRequest(keyword, seType, pageNo, agentName);
            return currKeywordRequest;
        }


        /// <summary>
        /// Records a failed page on the tool: the message is appended to Msg and Details, Status
        /// becomes 失败 with the reason, and Date is refreshed. Only the write to the output box is
        /// locked.
        /// </summary>
        private void unFinishedOperation(AGSEMTool oneAGSEMTool, string errMsg, TextBox txtoutput_price, int pageNo)
        {
            string logOutPut = string.Format("\r\n{0} {1} 关键词: {2} 第{3}页:\r\n{4}\r\n", GetSearchEngineNameBySeType(oneAGSEMTool.SeType),
                                                                                      oneAGSEMTool.Agent,
                                                                                      oneAGSEMTool.KeyWord,
                                                                                      pageNo,
                                                                                      errMsg);
            oneAGSEMTool.Msg += logOutPut;
            oneAGSEMTool.Details += logOutPut + "\r\n";
            oneAGSEMTool.Status = string.Format("失败:{0}", errMsg);
            oneAGSEMTool.Date = DateTime.Now;
            lock (globalLock)
            {
                CLFunction.OutputLog(txtoutput_price, logOutPut);
               
            }
            
        }

        /// <summary>
        /// Short form used for batch failures. It sets the failure status and the date but leaves
        /// the message fields and the output box alone.
        /// </summary>
        private void unFinishedOperation(AGSEMTool oneAGSEMTool, string errMsg)
        {
            oneAGSEMTool.Status = string.Format("失败:{0}", errMsg);
            oneAGSEMTool.Date = DateTime.Now;
        }

        /// <summary>
        /// Checks a local-parser result and retries when it has no positions. Every failure is
        /// recorded through unFinishedOperation and makes the method return false.
        /// </summary>
        private bool checkTaskRankResultOfLocalDLL(Entity.Parser.ParserResult parserResult, AGSEMTool oneAGSEMTool, int pageNo, TextBox txtoutput_price)
        {
            string errMsg = string.Empty;
            Entity.Parser.SEPosition[] allresult = null;
            if (parserResult.Code != 1)
            {
                errMsg = string.Format("{0}，请稍后重试", parserResult.Description);
                unFinishedOperation(oneAGSEMTool, errMsg, txtoutput_price, pageNo);
                return false;
            }
            allresult = parserResult.allPositions;
            // times starts at 1, so there are at most 15 retries, with a pause when the counter
            // reaches 5, 10 and 15.
            int times = 1;
            // The local parser is retried up to 15 times while it returns no positions, with a
            // pause every fifth try.
            while (parserResult.Code == 1 && (allresult == null || allresult.Length == 0) && times < 16)
            {
                string localExsitPath = oneAGSEMTool.Localpath;
                parserResult = getTaskRankResultByLocalDLL(oneAGSEMTool.KeyWord, oneAGSEMTool.SeType, pageNo, isExistLocal, oneAGSEMTool.Agent,out localExsitPath);
                allresult = parserResult.allPositions;
                times++;
                if (times % 5 == 0)
                    System.Threading.Thread.Sleep(Config.globalvar.interval);
            }

            if (parserResult.Code == 1 && (allresult == null || allresult.Length == 0))
            {
                errMsg = "未获取到当前排名";
                unFinishedOperation(oneAGSEMTool, errMsg, txtoutput_price, pageNo);
                return false;
            }


            if (parserResult.Code != 1)
            {
                errMsg = string.Format("{0}，请稍后重试", parserResult.Description);
                unFinishedOperation(oneAGSEMTool, errMsg, txtoutput_price, pageNo);
                return false;
            }

            return true;

        }

        /// <summary>
        /// On false the failure has already been recorded through unFinishedOperation, which sets a
        /// 失败 status, and callers skip the analysis for that page.
        /// </summary>
        private bool checkTaskRankResultOfWebService(Entity.Parser.ParserResult parserResult, AGSEMTool oneAGSEMTool, int pageNo, TextBox txtoutput_price)
        {
            string errMsg = string.Empty;
            Entity.Parser.SEPosition[] allresult = null;
            // A web-service result counts as good only when its description is exactly "数据获取成功"
            // and it has positions.
            if (parserResult != null && parserResult.Description == "数据获取成功")
            {
                allresult = parserResult.allPositions;
                if (allresult == null || allresult.Length == 0)
                {
                    errMsg = "未获取到当前排名";
                    unFinishedOperation(oneAGSEMTool, errMsg, txtoutput_price, pageNo);
                    return false;
                }

            }
            else
            {
                errMsg = string.Format("{0}，请稍后重试", parserResult.Description);
                unFinishedOperation(oneAGSEMTool, errMsg, txtoutput_price, pageNo);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears one tool's parsed rank data and output text before a run and sets Status to 执行中.
        /// The completion checks later look for exactly that status.
        /// </summary>
        private void initOneAGSEMTool(AGSEMTool oneAGSEMTool)
        {
            #region 重置数据

            foreach (string webSite in oneAGSEMTool.AllWebSiteInfo.Keys)
            {
                foreach (CatchWebSiteInfoOnePage catchWebSiteInfoOnePage in oneAGSEMTool.AllWebSiteInfo[webSite])
                {
                    // Positions are cleared but the page entries are kept, so page lookups by
                    // CatchPageNO still find them.
                    catchWebSiteInfoOnePage.CatchSemPositionLeft = new List<int>();
                    catchWebSiteInfoOnePage.CatchSemPositionRight = new List<int>();
                    catchWebSiteInfoOnePage.CatchSemRealPositionRight = new List<int>();
                    catchWebSiteInfoOnePage.CatchSeoPosition = new List<int>();
                }
            }
            // The page-keyed counters are recreated empty, so display code must not read a page
            // before analyzeRankResult has filled it.
            oneAGSEMTool.SemLeftNo1WebSite = new Dictionary<int, string>();
            oneAGSEMTool.SemLeftNum = new Dictionary<int, int>();
            oneAGSEMTool.SemRightNo1WebSite = new Dictionary<int, string>();
            oneAGSEMTool.SemRightNum = new Dictionary<int, int>();
            oneAGSEMTool.SeoNo1WebSite = new Dictionary<int, string>();
            oneAGSEMTool.OutputMsg = string.Empty;
            oneAGSEMTool.Status = "执行中";

            #endregion
        }

        /// <summary>
        /// Adds one batch's id-to-request pairs to the existing map and returns it. A null or empty
        /// id list returns null instead of the map.
        /// </summary>
        private Dictionary<string, Entity.KeywordRequest> initDictParseKeyToKeywordRequestMap(List<Entity.KeywordRequest> currAllKeywordRequest,
            List<string> keyArray, Dictionary<string, Entity.KeywordRequest> parseKeyToKeywordRequestMapDict)
        {
            if (keyArray == null || keyArray.Count == 0)
                return null;

            int j = 0;
            for (int i = 0; i < keyArray.Count; i++)
            {
                // Ids are paired with requests by list position, so currAllKeywordRequest[i]
                // belongs to keyArray[i]. The first mapping for a repeated id is kept.
                if (!parseKeyToKeywordRequestMapDict.ContainsKey(keyArray[i]))
                {
                    parseKeyToKeywordRequestMapDict.Add(keyArray[i], currAllKeywordRequest[i]);
                }
            }
            return parseKeyToKeywordRequestMapDict;
        }

        private int getAllSearchEngineBaseSEMToolCount(Dictionary<int, List<AGSEMTool>> allSearchEngineBaseSEMTool)
        {
            if (allSearchEngineBaseSEMTool == null)
                return 0;

            int currCount = 0;

            foreach (int seType in allSearchEngineBaseSEMTool.Keys)
            {
                // The total counts one unit per keyword page, using CheckPageNO rather than each
                // tool's PageNO. For example, 40 keywords times 3 pages gives 120.
                currCount += allSearchEngineBaseSEMTool[seType].Count * this._checkPageNO;

            }
            return currCount;
        }
        /// <summary>
        /// 用新方式：把一次的任务清单交给该方法实施一个同时的排名监测
        /// </summary>
        /// <param name="allSearchEngineBaseSEMTool"></param>
        /// <param name="txtoutput_price"></param>
        public void NewTaskRankByBuiltExecuteAGSEMToolList(Dictionary<int, List<AGSEMTool>> allSearchEngineBaseSEMTool, TextBox txtoutput_price)
        {
            // Runs rank monitoring for every tool of every engine through the batch crawl service.
            // Tools are reset, queued once per page and sent in batches of about 100 entries, and
            // loopcrawlResult polls and analyzes the results. keyArray and the id map carry
            // pending ids from one batch to the next. Errors are logged, and the finally block
            // fills the progress bar.
            try
            {
                
                    if (allSearchEngineBaseSEMTool == null)
                        return;
                    List<string> keyArray = null;
                    Dictionary<string, Entity.KeywordRequest> parseKeyToKeywordRequestMapDict = null;

                    // agSEMToolList collects the queued entries of all batches and shrinks as
                    // results arrive. tempAGSEMToolList holds the batch being built.
                    List<AGSEMTool> agSEMToolList = new List<AGSEMTool>();
                    List<AGSEMTool> tempAGSEMToolList = new List<AGSEMTool>();

                    // The progress total uses CheckPageNO for every tool, while the queue uses
                    // each tool's PageNO, so the two agree only when these values are equal.
                    this.allSearchEngineBaseSEMToolCount = this.getAllSearchEngineBaseSEMToolCount(allSearchEngineBaseSEMTool);

                    int currTaskCount = 0;

                    foreach (int seType in allSearchEngineBaseSEMTool.Keys)
                    {
                        if ((allSearchEngineBaseSEMTool[seType] != null) && (allSearchEngineBaseSEMTool[seType].Count > 0))
                        {
                            for (int i = 0; i < allSearchEngineBaseSEMTool[seType].Count; i++)
                            {
                                // Tools are reset when they are queued, before any request is
                                // sent, so all of them show 执行中 during the run.
                                AGSEMTool oneAGSEMTool = allSearchEngineBaseSEMTool[seType][i];
                                this.initOneAGSEMTool(oneAGSEMTool);

                                // The batch is flushed once 100 or more entries have collected. A
                                // keyword adds one entry per page, so a batch can go slightly over
                                // 100.
                                if (tempAGSEMToolList.Count >= 100)
                                {
                                    // Once the queued entries reach the total, batches are no
                                    // longer sent here; the list keeps growing, and everything
                                    // left goes out in the final batch.
                                    if (this.allSearchEngineBaseSEMToolCount > currTaskCount)
                                    {
                                        this.newTaskRankBatch(agSEMToolList, tempAGSEMToolList,
                                                txtoutput_price, ref keyArray, ref parseKeyToKeywordRequestMapDict, false);
                                        tempAGSEMToolList.Clear();
                                    }
                                }
                                
                                // The tool is added once per page to be checked. newTaskRankBatch
                                // removes the duplicates and builds one request per page.
                                for (int pageNo = 1; pageNo <= oneAGSEMTool.PageNO; pageNo++)
                                {
                                    currTaskCount++;
                                    tempAGSEMToolList.Add(oneAGSEMTool);

                                }
                                
                            }
                        }
                    }
                    
                    if (tempAGSEMToolList.Count > 0 )
                    {
                        // Only this final batch polls with isLast true, which turns on the retry
                        // and timeout handling in loopcrawlResult.
                        newTaskRankBatch(agSEMToolList, tempAGSEMToolList, txtoutput_price, ref keyArray, ref parseKeyToKeywordRequestMapDict, true);
                    }
            }
            catch (Exception ex)
            {
                CLLog.Error("异地排名监测出错！", ex);   
            }
            finally
            {
                if(this.progressBar != null)
                {
                    // The bar is set to the full total however the run ended, including on error.
                    this.progressBar.EditValue = this.allSearchEngineBaseSEMToolCount;
                }
            }
        }

        /// <summary>
        /// Polls the crawl service for the pending ids. Each returned page is analyzed into its
        /// tool and its id removed, until as many results as there were ids on entry have been
        /// handled. Earlier batches return after about 90% of them and leave the rest pending for
        /// the next batch; the last batch waits for all, with a timeout.
        /// </summary>
        private void loopcrawlResult(ref List<string> keyArray,
            ref Dictionary<string, Entity.KeywordRequest> parseKeyToKeywordRequestMapDict,
            List<AGSEMTool> agSEMToolList, TextBox txtoutput_price, bool isLast)
        {
            // currTaskCount counts the results handled in this call and is compared with the
            // number of ids pending on entry.
            int currTaskCount = 0;
            // keyQty is 0 when keyArray is null; the check below handles that case.
            int keyQty = keyArray == null ? 0 : keyArray.Count;
            if (keyArray == null || keyArray.Count == 0)
            {
                string errMsg = "\r\n请检查当前网络连接状况\r\n";
                // With no ids at all, every distinct tool in the list is marked failed with a
                // network message.
                List<AGSEMTool> temp = agSEMToolList.Distinct().ToList();

                for (int i = 0; i < temp.Count; i++)
                {
                    unFinishedOperation(temp[i], errMsg);
                }

                CLFunction.OutputLog(txtoutput_price, errMsg);
                return;
            }

            do
            {
                // keyArray is passed by ref, so this call may change the pending list itself.
                Dictionary<string, Entity.Parser.ParserResult> tempParserResult = DDL.Parser.GetCrawlResultByIds(ref keyArray);
                int trytimes = 0;
                // Only the last batch retries an empty poll, up to 10 times one second apart.
                // Earlier batches fall through and poll again in the do-while loop.
                while (isLast && trytimes < 10 && (tempParserResult == null || tempParserResult.Count == 0))
                {
                    System.Threading.Thread.Sleep(1000);
                    tempParserResult = DDL.Parser.GetCrawlResultByIds(ref keyArray);
                    trytimes++;
                }
                if (tempParserResult == null || tempParserResult.Count == 0)
                {
                    string isNull = string.Empty;
                    // The pending ids are joined for the debug log, each one in parentheses.
                    for (int i = 0; i < keyArray.Count; i++)
                    {
                        isNull += "(" + keyArray[i] + ")";
                    }
                    CLLog.Debug(string.Format("key值：{0}", isNull));
                    CLLog.Debug(string.Format("没有抓取到任何结果,时间为{0}", DateTime.Now));
                    // After the retries run out on the last batch, every pending keyword still
                    // "执行中" is marked as timed out. Its progress is counted as done.
                    if (isLast && trytimes >= 10)
                    {
                        for (int i = 0; i < keyArray.Count; i++)
                        {
                            currTaskCount++;
                            Entity.KeywordRequest currKeywordRequest = parseKeyToKeywordRequestMapDict[keyArray[i]];
                            AGSEMTool currAGSEMTool = this.findAGSEMTool(currKeywordRequest, agSEMToolList);
                            currAGSEMTool.Date = DateTime.Now;
                            if (txtoutput_price != null && (currKeywordRequest.PageNo != 1 || currAGSEMTool.SemLeftNum.ContainsKey(1)))
                            {
                                displayAnalyzeResultToTxt(currAGSEMTool, txtoutput_price, currKeywordRequest.PageNo);
                            }
                            if (currAGSEMTool.Status == "执行中")
                            {
                                currAGSEMTool.Status = "失败：获取排名超时！";
                            }
                            if (this.progressBar != null)
                            {
                                // The bar is held at 99% of the total until the caller's finally
                                // block sets it to the full count. For example, with a total of
                                // 300 it stops advancing at 297.
                                if (((int)this.progressBar.EditValue) != this.allSearchEngineBaseSEMToolCount * 99 / 100)
                                {
                                    this.progressBar.EditValue = (int)this.progressBar.EditValue + 1;
                                }
                            }
                        }
                        break;
                    }
                }

                if (tempParserResult != null && tempParserResult.Count > 0)
                {
                    bool flag = true;
                    bool isEnd = false;
                    Entity.Parser.SEPosition[] allresult = null;


                    // Each returned id counts once toward currTaskCount, and the finally block
                    // advances the progress bar for it even when its handling throws.
                    foreach (string key in tempParserResult.Keys)
                    {
                        AGSEMTool current = null;
                        try
                        {
                            currTaskCount++;
                            Entity.Parser.ParserResult parserResult = tempParserResult[key];
                            Entity.KeywordRequest currKeywordRequest = parseKeyToKeywordRequestMapDict[key];
                            // The id is removed from the pending list. Its request mapping is
                            // dropped only when no duplicate id remains pending.
                            keyArray.Remove(key);
                            if (!keyArray.Contains(key))
                            {
                                parseKeyToKeywordRequestMapDict.Remove(key);
                            }
                            current = this.findAGSEMTool(currKeywordRequest, agSEMToolList);
                            // agSEMToolList holds one entry per requested page. Removing one entry
                            // per result keeps later lookups for the keyword's remaining pages
                            // working.
                            agSEMToolList.Remove(current);
                            flag = this.checkTaskRankResultOfWebService(parserResult, current,
                                currKeywordRequest.PageNo, txtoutput_price);

                            current.Date = DateTime.Now;
                            if (flag)
                            {
                                allresult = parserResult.allPositions;
                                // The batch path gives no SEO offset from earlier pages, so
                                // sumseonum is 0 for every page.
                                this.analyzeRankResult(allresult, current, currKeywordRequest.PageNo);
                                if (txtoutput_price != null)
                                {
                                    //解析相关数据到页面显示
                                    displayAnalyzeResultToTxt(current, txtoutput_price, currKeywordRequest.PageNo);
                                }
                                if (current.Status == "执行中")
                                {
                                    current.Status = "完成";
                                }
                            }
                            //如果已经完成了90%的任务量，而这不是最后一次抓取结果，那就退出循环                            
                            if (currTaskCount >= (int)(((float)keyQty) * 0.9) && !isLast)
                            {
                                CLLog.Debug(string.Format("送下一批请求的时间为{0}", DateTime.Now));
                                isEnd = true;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            CLLog.Error("爬取结果出错！", ex);
                        }
                        finally
                        {

                            if (this.progressBar != null)
                            {
                                if (((int)this.progressBar.EditValue) != this.allSearchEngineBaseSEMToolCount * 99 / 100)
                                {
                                    this.progressBar.EditValue = (int)this.progressBar.EditValue + 1;
                                }
                            }
                        }
                    }
                    if (isEnd)
                        break;
                }

            } while (currTaskCount < keyQty);
        }

        /// <summary>
        /// Turns the queued entries into one crawl request per keyword page and submits them. It
        /// adds the new ids to keyArray and the map, adds the entries to agSEMToolList, and then
        /// polls with loopcrawlResult.
        /// </summary>
        private void newTaskRankBatch(List<AGSEMTool> agSEMToolList, List<AGSEMTool> tempAGSEMToolList,
                TextBox txtoutput_price, ref List<string> keyArray,
                ref Dictionary<string, Entity.KeywordRequest> parseKeyToKeywordRequestMapDict, bool isLast)
        {           
            //构造请求    
            List<Entity.KeywordRequest> allRequest = new List<Entity.KeywordRequest>();
            // Distinct turns the per-page entries back into one tool each. The loop below then
            // creates one request for every page from 1 to PageNO.
            List<AGSEMTool> currTempAGSEMToolList = tempAGSEMToolList.Distinct().ToList();
            foreach (AGSEMTool temp in currTempAGSEMToolList)
            {
                // Pages run from 1 to PageNO, one request each, which matches the entries queued
                // for the tool.
                for (int i = 1; i <= temp.PageNO; i++)
                {                    
                    Entity.KeywordRequest currKeywordRequest = this.getTaskRankResultByWebServiceBatch(temp.KeyWord, temp.SeType, i, temp.Agent);
                    allRequest.Add(currKeywordRequest);
                }
            }

            //发送请求，获得指定回调字符串数组
            List<string> currTemp;
            if (keyArray == null || keyArray.Count == 0)
            {
                currTemp = DDL.Parser.GetCrawlResultId(allRequest);
                keyArray = currTemp;
            }
            else
            {
                currTemp = DDL.Parser.GetCrawlResultId(allRequest);
                // New ids are appended to the ids still pending from an earlier batch. The mapping
                // below covers only the new ones.
                keyArray.AddRange(currTemp);
            }
            if (parseKeyToKeywordRequestMapDict == null)
            {
                parseKeyToKeywordRequestMapDict = new Dictionary<string, Entity.KeywordRequest>();
            }            
            //初始化回调ID和本次请求关键词的映射
            parseKeyToKeywordRequestMapDict = this.initDictParseKeyToKeywordRequestMap(allRequest, currTemp, parseKeyToKeywordRequestMapDict);

            // agSEMToolList still holds entries from earlier batches whose results are pending, so
            // those results can still be matched to a tool.
            agSEMToolList.AddRange(tempAGSEMToolList);
            this.loopcrawlResult(ref keyArray, ref parseKeyToKeywordRequestMapDict, agSEMToolList, txtoutput_price, isLast);
        }

        /// <summary>
        /// Finds the tool for a result. The engine match builds a page-1 request for each candidate
        /// tool and compares its SeType with that of the result's request; the agent is not
        /// compared.
        /// </summary>
        private AGSEMTool findAGSEMTool(Entity.KeywordRequest currKeywordRequest, List<AGSEMTool> agSEMToolList)
        {
            foreach (AGSEMTool temp in agSEMToolList)
            {
                // Matching is by keyword text and engine, so the first such tool is returned,
                // whatever its page.
                if (temp.KeyWord == currKeywordRequest.KwName
                    && DDL.Parser.CreateKeywordRequest(temp.KeyWord, temp.SeType, 1, temp.Agent).SeType == currKeywordRequest.SeType)
                {
                    return temp;    
                }
            }
            return null;
        }

        /// <summary>
        /// Fetches each page of one keyword's results, from the local parser or the web service
        /// depending on the agent, then checks it and analyzes it under globalLock and prints it.
        /// It stops early once both own ranks are filled. A failed page is recorded by the check
        /// method, and the loop goes on to the next page.
        /// </summary>
        public void NewTaskRank(AGSEMTool oneAGSEMTool, TextBox txtoutput_price)
        {
            try
            {
                int crawlResultCount = 0;
                for (int pageNo = 1; pageNo <= oneAGSEMTool.PageNO; pageNo++)
                {
                    if (pauseTask_Price || stopTask_Price) break;
                    if (TaskRunMax(oneAGSEMTool)) return;
                    Entity.Parser.ParserResult parserResult = null;
                    Entity.Parser.SEPosition[] allresult = null;
                    bool flag = true;

                    string localExsitPath = string.Empty;

                    // The local agent fetches results through the local parser; other agents use
                    // the web service.
                    if (oneAGSEMTool.Agent == "本地")
                    {
                        localExsitPath = string.Empty;
                        // The local parser is asked for this page number, and the saved-page flag
                        // is passed through from IsExistLocal.
                        parserResult = this.getTaskRankResultByLocalDLL(oneAGSEMTool.KeyWord,
                            oneAGSEMTool.SeType, pageNo, this.isExistLocal, oneAGSEMTool.Agent, out localExsitPath);
                        flag = this.checkTaskRankResultOfLocalDLL(parserResult, oneAGSEMTool, pageNo, txtoutput_price);
                        oneAGSEMTool.Localpath = localExsitPath;
                        oneAGSEMTool.Date = DateTime.Now;
                    }
                    else
                    {
                        localExsitPath = string.Empty;
                        parserResult = this.getTaskRankResultByWebService(oneAGSEMTool.KeyWord,
                            oneAGSEMTool.SeType, pageNo, this.isExistLocal, oneAGSEMTool.Agent, out localExsitPath);
                        flag = this.checkTaskRankResultOfWebService(parserResult, oneAGSEMTool, pageNo, txtoutput_price);
                        oneAGSEMTool.Localpath = localExsitPath;
                        oneAGSEMTool.Date = DateTime.Now;
                    }

                    if (flag)
                    {
                        allresult = parserResult.allPositions;

                        lock (globalLock)
                        {
                            // The tool's per-page data is reset only on page 1, so later pages add
                            // to what page 1 stored.
                            if (pageNo == 1)
                            {
                                this.initOneAGSEMTool(oneAGSEMTool);
                            }
                            
                            analyzeRankResult(allresult, oneAGSEMTool, pageNo, crawlResultCount);
                            if (txtoutput_price != null)
                            {
                                //解析相关数据到页面显示
                                displayAnalyzeResultToTxt(oneAGSEMTool, txtoutput_price, pageNo);
                            }

                            //如果SEO和SEM都有排名就停
                            if (!string.IsNullOrEmpty(oneAGSEMTool.MySeoPosition)
                                    && !string.IsNullOrEmpty(oneAGSEMTool.MySemPosition))
                            {
                                // initOneAGSEMTool and analyzeRankResult do not write these two
                                // fields. In this class only TaskBidByRule does, so this early
                                // exit depends on values it left on the tool.
                                break;
                            }
                        }

                        // SEO results counted on earlier pages are passed to analyzeRankResult as
                        // sumseonum for the next page.
                        for (int i = 0; i < allresult.Length; i++) if (allresult[i].seopos > 0) crawlResultCount++;
                        // Successful pages are three seconds apart. Failed pages go on to the next
                        // page without waiting.
                        System.Threading.Thread.Sleep(3000);

                    }

                }
            }
            finally
            {
                // A tool that failed keeps its 失败 status; only 执行中 is turned into 完成, even when
                // the loop ended by pause or an exception.
                if (oneAGSEMTool.Status == "执行中")
                {
                    oneAGSEMTool.Status = "完成";
                }
            }
        }

        /// <summary>
        /// 判断是否正常获取排名并且分析获得的排名结果
        /// 此方法中处理的操作如下：
        /// 1、保存抓取页数据到类
        /// 2、保存所有网站的搜索结果到类
        /// 3、保存左侧第一名（seo和sem）网站到类
        /// 4、保存指定网各种条件的搜索结果到类（seo只要第一，sem要考虑是否只查左侧）
        /// 
        /// 排名结果保留了每一页（不是全部页），但引擎只提供了一页的情况，因此调用的地方需要循环操作
        /// </summary>
        /// <param name="allresult"></param>
        /// <returns></returns>
        private bool analyzeRankResult(Entity.Parser.SEPosition[] allresult, AGSEMTool oneAGSEMTool, int pageNo)
        {
            // Overload for callers that have no SEO results counted on earlier pages, so sumseonum
            // is 0.
            return analyzeRankResult(allresult, oneAGSEMTool,
                    pageNo, 0);
        }

        /// <summary>
        /// Sorts one page of results into left, right and per-site lists. It then updates the
        /// tool's per-page counters, its top-site entries and each tracked site's page entry, and
        /// stores the raw array in PResult. The return value tells whether the own site's last
        /// entry has an ad on the monitored side.
        /// </summary>
        private bool analyzeRankResult(Entity.Parser.SEPosition[] allresult, AGSEMTool oneAGSEMTool, int pageNo, int sumseonum)
        {
            lock (globalLock)
            {
                // The lock is re-entrant for the same thread, so callers already inside globalLock
                // can call this method.
                CLLog.Debug(string.Format("{0}-关键词：{1} 再次获得锁！", oneAGSEMTool.SeType, oneAGSEMTool.KeyWord));
                #region init

                bool flag = false;
                List<Entity.Parser.SEPosition> onlyLeftSEPositionList = new List<Entity.Parser.SEPosition>();
                List<Entity.Parser.SEPosition> onlyRightSEPositionList = new List<Entity.Parser.SEPosition>();
                Dictionary<string, List<Entity.Parser.SEPosition>> onlyAllWebSiteSEPositionList =
                    new Dictionary<string, List<Entity.Parser.SEPosition>>();
                // The own site and every competitor get an empty list even when absent from the
                // results, so seeAllWebSite visits every tracked site.
                string[] competitorSiteArray =
                    this._competitorSite.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (!onlyAllWebSiteSEPositionList.ContainsKey(this._corpSite))
                {
                    onlyAllWebSiteSEPositionList.Add(this._corpSite, new List<Entity.Parser.SEPosition>());                    
                }
                else
                {
                    onlyAllWebSiteSEPositionList[this._corpSite] = new List<Entity.Parser.SEPosition>();     
                }
                if (competitorSiteArray != null)
                {
                    for (int i = 0; i < competitorSiteArray.Length; i++)
                    {
                        if (!onlyAllWebSiteSEPositionList.ContainsKey(competitorSiteArray[i]))
                        {
                            onlyAllWebSiteSEPositionList.Add(competitorSiteArray[i], new List<Entity.Parser.SEPosition>());
                        }
                        else
                        {
                            onlyAllWebSiteSEPositionList[competitorSiteArray[i]] = new List<Entity.Parser.SEPosition>();
                        }

                    }
                }

                #endregion

                #region 把左侧、右侧、所有网站（分别）排名到类里

                for (int i = 0; i < allresult.Length; i++)
                {

                    // Contains relies on SEPosition equality, so repeated entries are listed only
                    // once per side and per site.
                    Entity.Parser.SEPosition oneSEPosition = allresult[i];
                    if (oneSEPosition.isLeft)
                    {
                        if (!onlyLeftSEPositionList.Contains(oneSEPosition))
                        {
                            onlyLeftSEPositionList.Add(oneSEPosition);
                        }
                    }
                    else
                    {
                        if (!onlyRightSEPositionList.Contains(oneSEPosition))
                        {
                            onlyRightSEPositionList.Add(oneSEPosition);
                        }
                    }

                    // A result that matches the own site is not also checked against the
                    // competitors, so a competitor pattern that overlaps the own domain never
                    // receives that entry.
                    if (CLFunction.CheckWebSite(oneSEPosition.website, this._corpSite))
                    {
                        if (!onlyAllWebSiteSEPositionList[this._corpSite].Contains(oneSEPosition))
                            onlyAllWebSiteSEPositionList[this._corpSite].Add(oneSEPosition);
                        if (this._leftOnly)
                        {
                            // flag reflects the last own-site entry in the results, filtered by
                            // the left/right setting. It is this method's return value.
                            flag = oneSEPosition.semPos > 0 && oneSEPosition.isLeft;
                        }
                        else if (this._ignoreLeft)
                        {
                            flag = oneSEPosition.semPos > 0 && !oneSEPosition.isLeft;
                        }
                        else
                        {
                            flag = oneSEPosition.semPos > 0;
                        }
                    }
                    else
                    {
                        if (competitorSiteArray != null)
                        {
                            for (int j = 0; j < competitorSiteArray.Length; j++)
                            {
                                if (CLFunction.CheckWebSite(oneSEPosition.website, competitorSiteArray[j]))
                                {
                                    if (!onlyAllWebSiteSEPositionList[competitorSiteArray[j]].Contains(oneSEPosition))
                                        onlyAllWebSiteSEPositionList[competitorSiteArray[j]].Add(oneSEPosition);
                                }
                            }

                        }
                    }

                }

                #endregion

                #region 按页，把左侧、右侧、所有网站（分别）从类里取出并分析
                // seeOnlyLeft must run before seeOnlyRight and seeAllWebSite, because both read
                // SemLeftNum[pageNo], which it sets.
                seeOnlyLeft(onlyLeftSEPositionList, oneAGSEMTool, pageNo);
                seeOnlyRight(onlyRightSEPositionList, oneAGSEMTool, pageNo);
                seeAllWebSite(onlyAllWebSiteSEPositionList, oneAGSEMTool, pageNo, sumseonum);

                #endregion
                // PResult keeps the unfiltered array by page. The brand-misuse display reads it
                // back from there.
                oneAGSEMTool.PResult[pageNo] = allresult;

                CLLog.Debug(string.Format("{0}-关键词：{1} 再次释放锁！", oneAGSEMTool.SeType, oneAGSEMTool.KeyWord));

                return flag;
            }
        }

        private void writeFile(Entity.Parser.SEPosition[] allresult, string keyword)
        {
            using (StreamWriter sw = new StreamWriter("d:\\yyyyyyyyyyffffffffffyyyyyyyyyy.txt",
                true, System.Text.Encoding.UTF8))
            {
                string str = string.Empty;
                foreach (Entity.Parser.SEPosition singleofall in allresult)
                {
                    str = str + "keyword:" + keyword + "\t" + "isLeft:" + singleofall.isLeft + "\t" +
                        "semPos:" + singleofall.semPos + "\t" + "seopos:" + singleofall.seopos + "\t" +
                        "website:" + singleofall.website + "\r\n";
                }
                sw.WriteLine(str);
            }
        }
        /// <summary>
        /// 处理只查左侧的排名
        /// </summary>
        /// <param name="onlyLeftSEPositionList"></param>
        /// <param name="oneAGSEMTool"></param>
        /// <param name="pageNo"></param>
        private void seeOnlyLeft(List<Entity.Parser.SEPosition> onlyLeftSEPositionList, AGSEMTool oneAGSEMTool, int pageNo)
        {
            // Resets this page's left ad count and its left-ad and organic top-site entries, then
            // counts every left ad. It records the URLs at ad position 1 and at organic position
            // 1, and the organic top site is taken only from left-side entries.
            if (oneAGSEMTool.SemLeftNum.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemLeftNum[pageNo] = 0;
            }
            else if(!oneAGSEMTool.SemLeftNum.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemLeftNum.Add(pageNo, 0);
            }
            
            if (oneAGSEMTool.SemLeftNo1WebSite.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemLeftNo1WebSite[pageNo] = string.Empty;
            }
            else if (!oneAGSEMTool.SemLeftNo1WebSite.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemLeftNo1WebSite.Add(pageNo, string.Empty);
            }

            if (oneAGSEMTool.SeoNo1WebSite.ContainsKey(pageNo))
            {
                oneAGSEMTool.SeoNo1WebSite[pageNo] = string.Empty;
            }
            else if (!oneAGSEMTool.SeoNo1WebSite.ContainsKey(pageNo))
            {
                oneAGSEMTool.SeoNo1WebSite.Add(pageNo, string.Empty);
            }

            // A left entry with no ad position but a positive organic position feeds the organic
            // top site. An entry with both counts only as an ad.
            for (int i = 0; i < onlyLeftSEPositionList.Count; i++)
            {
                if (onlyLeftSEPositionList[i].semPos > 0)
                {
                    if (onlyLeftSEPositionList[i].semPos == 1)
                    {
                        oneAGSEMTool.SemLeftNo1WebSite[pageNo] = onlyLeftSEPositionList[i].url;
                    }
                    oneAGSEMTool.SemLeftNum[pageNo]++;
                }
                else if (onlyLeftSEPositionList[i].seopos > 0)
                {
                    if (onlyLeftSEPositionList[i].seopos == 1)
                    {
                        oneAGSEMTool.SeoNo1WebSite[pageNo] = onlyLeftSEPositionList[i].url;
                    }
                }
            }

        }
        /// <summary>
        /// 处理只查右侧的排名
        /// </summary>
        /// <param name="onlyRightSEPositionList"></param>
        /// <param name="oneAGSEMTool"></param>
        /// <param name="pageNo"></param>
        private void seeOnlyRight(List<Entity.Parser.SEPosition> onlyRightSEPositionList, AGSEMTool oneAGSEMTool, int pageNo)
        {
            // Resets this page's right ad count and right top site, then counts the right ads. It
            // reads SemLeftNum for this page, which seeOnlyLeft has already set.
            if (oneAGSEMTool.SemRightNum.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemRightNum[pageNo] = 0;
            }
            else if (!oneAGSEMTool.SemRightNum.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemRightNum.Add(pageNo, 0);

            }

            if (oneAGSEMTool.SemRightNo1WebSite.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemRightNo1WebSite[pageNo] = string.Empty;
            }
            else if (!oneAGSEMTool.SemRightNo1WebSite.ContainsKey(pageNo))
            {
                oneAGSEMTool.SemRightNo1WebSite.Add(pageNo, string.Empty);
            }

            for (int i = 0; i < onlyRightSEPositionList.Count; i++)
            {
                if (onlyRightSEPositionList[i].semPos > 0)
                {
                    // Right-side semPos continues the numbering after the left ads. For example,
                    // with 3 left ads, semPos 4 is the first right ad.
                    if ((onlyRightSEPositionList[i].semPos - oneAGSEMTool.SemLeftNum[pageNo]) == 1)
                    {
                        oneAGSEMTool.SemRightNo1WebSite[pageNo] = onlyRightSEPositionList[i].url;
                    }
                    oneAGSEMTool.SemRightNum[pageNo]++;


                }
            }

        }

        /// <summary>
        ///处理所有网站的排名 
        /// </summary>
        /// <param name="onlyAllWebSiteSEPositionList"></param>
        /// <param name="oneAGSEMTool"></param>
        private void seeAllWebSite(
            Dictionary<string, List<Entity.Parser.SEPosition>> onlyAllWebSiteSEPositionList, AGSEMTool oneAGSEMTool, int pageNo, int sumseonum)
        {
            // Every key of the per-site lists must also exist in AllWebSiteInfo, because the
            // indexer there throws for a missing site.
            foreach (string webSite in onlyAllWebSiteSEPositionList.Keys)
            {
                seeOneWebSite(onlyAllWebSiteSEPositionList[webSite], oneAGSEMTool.AllWebSiteInfo[webSite],
                    pageNo, oneAGSEMTool.SemLeftNum[pageNo], sumseonum);   
            }

        }

        private void seeOneWebSite(List<Entity.Parser.SEPosition> onlyOneCompetitorWebSiteSEPositionList,
            List<CatchWebSiteInfoOnePage> oneWebSiteInfo, int pageNo, int semLeftNumByOnePage, int sumseonum)
        {

            CatchWebSiteInfoOnePage applyToModifyCatchWebSiteInfoOnePage = null;
            foreach (CatchWebSiteInfoOnePage singleSiteInfo in oneWebSiteInfo)
            {
                // The page entry is looked up by CatchPageNO. If no entry matches, the target
                // stays null.
                if (singleSiteInfo.CatchPageNo == pageNo)
                {
                    applyToModifyCatchWebSiteInfoOnePage = singleSiteInfo;
                    break;
                }
            }
            // A position already stored for the page is not added again, so repeated results do
            // not inflate the lists.
            for (int i = 0; i < onlyOneCompetitorWebSiteSEPositionList.Count; i++)
            {
                if (onlyOneCompetitorWebSiteSEPositionList[i].isLeft)
                {
                    // Left ads count when only left is monitored or when both sides are. A left
                    // entry that is not counted as an ad falls through to the SEO check.
                    if (onlyOneCompetitorWebSiteSEPositionList[i].semPos > 0 && (this._leftOnly || (!(this._leftOnly) && !(this._ignoreLeft))))
                    {
                        if (!applyToModifyCatchWebSiteInfoOnePage.CatchSemPositionLeft.Contains(onlyOneCompetitorWebSiteSEPositionList[i].semPos))
                        {
                            applyToModifyCatchWebSiteInfoOnePage.CatchSemPositionLeft.Add(onlyOneCompetitorWebSiteSEPositionList[i].semPos);
                        }
                    }
                    else if (onlyOneCompetitorWebSiteSEPositionList[i].seopos > 0)
                    {
                        if (!applyToModifyCatchWebSiteInfoOnePage.CatchSeoPosition.Contains(onlyOneCompetitorWebSiteSEPositionList[i].seopos))
                        {
                            applyToModifyCatchWebSiteInfoOnePage.CatchSeoPosition.Add(onlyOneCompetitorWebSiteSEPositionList[i].seopos);
                        }
                    }
                }
                else
                {
                    // Right ads count when only the right side is monitored or when both sides
                    // are. Under LeftOnly alone they are dropped, and unlike left entries they
                    // never fall through to the SEO check.
                    if (onlyOneCompetitorWebSiteSEPositionList[i].semPos > 0 && (this._ignoreLeft || (!(this._leftOnly) && !(this._ignoreLeft))))
                    {
                        if (!applyToModifyCatchWebSiteInfoOnePage.CatchSemPositionRight.Contains(onlyOneCompetitorWebSiteSEPositionList[i].semPos))
                        {
                            applyToModifyCatchWebSiteInfoOnePage.CatchSemPositionRight.Add(onlyOneCompetitorWebSiteSEPositionList[i].semPos);
                        }

                        // The real right position removes the left ads from the number. For
                        // example, semPos 5 with 3 left ads is stored as 2.
                        if (!applyToModifyCatchWebSiteInfoOnePage.CatchSemRealPositionRight.Contains(onlyOneCompetitorWebSiteSEPositionList[i].semPos - semLeftNumByOnePage))
                        {
                            applyToModifyCatchWebSiteInfoOnePage.CatchSemRealPositionRight.Add(onlyOneCompetitorWebSiteSEPositionList[i].semPos - semLeftNumByOnePage);
                        }
                    }
                }


            }
        }

        #endregion

        #region 品牌盗用监测
        /// <summary>
        /// 品牌盗用监测
        /// </summary>
        /// <param name="oneAGSEMTool"></param>
        /// <param name="txtoutput_price"></param>
        public void monitorKeywordTheif(AGSEMTool oneAGSEMTool, TextBox txtoutput_price, ProgressBarControl progressBar)
        {
            // Pages through one keyword's results like NewTaskRank, but the local path uses
            // getParserResultLocalExsit, and each analyzed page goes to the brand-misuse display.
            // There is no early exit once ranks are found. Every page up to PageNO is checked
            // unless the task is paused, stopped or capped.
            try
            {
                
                    
                        for (int pageNo = 1; pageNo <= oneAGSEMTool.PageNO; pageNo++)
                        {
                            if (pauseTask_Price || stopTask_Price) break;
                            if (TaskRunMax(oneAGSEMTool))
                                return;
                            Entity.Parser.ParserResult tempresult = null;
                            Entity.Parser.SEPosition[] allresult = null;
                            bool flag = true;
                            string localExsitPath = string.Empty;
                            if (oneAGSEMTool.Agent == "本地")
                            {
                                localExsitPath = string.Empty;
                                tempresult = DDL.Parser.getParserResultLocalExsit(oneAGSEMTool.KeyWord, oneAGSEMTool.SeType, pageNo, isExistLocal,
                                    oneAGSEMTool.Agent, out localExsitPath);
                                flag = checkTaskRankResultOfLocalDLL(tempresult, oneAGSEMTool, pageNo, txtoutput_price);
                                oneAGSEMTool.Localpath = localExsitPath;
                                oneAGSEMTool.Date = DateTime.Now;
                            }
                            else
                            {
                                localExsitPath = string.Empty;
                                tempresult = getTaskRankResultByWebService(oneAGSEMTool.KeyWord, oneAGSEMTool.SeType, pageNo, isExistLocal,
                                    oneAGSEMTool.Agent, out localExsitPath);
                                flag = checkTaskRankResultOfWebService(tempresult, oneAGSEMTool, pageNo, txtoutput_price);
                                oneAGSEMTool.Localpath = localExsitPath;
                                oneAGSEMTool.Date = DateTime.Now;
                            }
                           
                            if (flag)
                            {
                                allresult = tempresult.allPositions;
                                lock (globalLock)
                                {
                                    CLLog.Debug(string.Format("{0}-关键词：{1} 获得锁！", oneAGSEMTool.SeType, oneAGSEMTool.KeyWord));
                                    if (pageNo == 1)
                                    {
                                        this.initOneAGSEMTool(oneAGSEMTool);
                                    }
                                    // The page-1 reset and this analysis run under the same lock.
                                    // The overload used passes sumseonum 0.
                                    analyzeRankResult(allresult, oneAGSEMTool, pageNo);
                                    if (txtoutput_price != null)
                                    {
                                        //解析相关数据到页面显示
                                        displayBrandStealAnalyzeResultToTxt(oneAGSEMTool, txtoutput_price, pageNo);
                                        // This branch reads the progressBar parameter, not the
                                        // field, and advances it once per page, whether the page
                                        // succeeded or not.
                                        progressBar.EditValue = (Int32)progressBar.EditValue + 1;
                                    }
                                    CLLog.Debug(string.Format("{0}-关键词：{1} 释放锁！", oneAGSEMTool.SeType, oneAGSEMTool.KeyWord));
                                }
                                System.Threading.Thread.Sleep(3000);
                            }
                            else
                            {
                                lock (globalLock)
                                {                                   
                                    progressBar.EditValue = (Int32)progressBar.EditValue + 1;
                                }
                            }
                        }

            }
            catch (Exception ex)
            {
                CLLog.Error("SEMOperations.monitorKeywordTheif", ex);
            }
            finally
            {
                // Only a tool still "执行中" becomes "完成", so a failure status set during the run is
                // kept.
                if (oneAGSEMTool.Status == "执行中")
                {
                    oneAGSEMTool.Status = "完成";
                }
            }
        }

        /// <summary>
        /// Checks one page's saved results for ads that highlight every character of the keyword
        /// but link outside the own domain, and lists their URLs. When any match, it renders the
        /// first match's saved page to a JPEG in a dated folder. Errors are logged and rethrown,
        /// and monitorKeywordTheif's catch then logs them again.
        /// </summary>
        private void displayBrandStealAnalyzeResultToTxt(AGSEMTool oneAGSEMTool, TextBox txtoutput_price, int pageNo)
        {
            try
            {
                string logOutPut = string.Empty;
                string keyword = oneAGSEMTool.KeyWord;
                string corpSite = Common.UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.CorpSite;
                if (corpSite != null && corpSite.Length > 4)
                {
                    corpSite = corpSite.ToLower();
                    if (corpSite.Substring(0, 4).Equals("www."))
                    {
                        corpSite = corpSite.Substring(4).Trim();
                    }
                }

                HashSet<char> keywordOrigin = new HashSet<char>();
                HashSet<string> stealSiteFileName = new HashSet<string>();
                // The keyword is reduced to its set of distinct characters, so a repeated letter
                // counts once.
                for (int i = 0; i < keyword.Length; i++) keywordOrigin.Add(keyword[i]);
                //正式的词仓
                int trueIndex = pageNo - 1;
                logOutPut = string.Empty;
                logOutPut = string.Format("\r\n{0} {1} 关键词：{2} 第{3}页:\r\n", GetSearchEngineNameBySeType(oneAGSEMTool.SeType),
                    oneAGSEMTool.Agent,
                                                            oneAGSEMTool.KeyWord,
                                                            pageNo);

                bool isShowForDynamicPic = false;
                string _fileName = "";
                foreach (Entity.Parser.SEPosition sePosition in oneAGSEMTool.PResult[pageNo])
                {
                    List<string> redWords = sePosition.redWords;
                    string redWordsAll = "";
                    string url = sePosition.url;
                    // Entries without a URL are skipped completely.
                    if (url == null) continue;
                    if (url != null && url.Length > 4)
                    {
                        url = url.ToLower();
                        if (url.Substring(0, 4).Equals("www."))
                        {
                            url = url.Substring(3).Trim();
                        }
                    }

                    // The highlighted fragments are joined without separators, so characters taken
                    // from different fragments still count together.
                    for (int i = 0; i < redWords.Count; i++)
                    {
                        redWordsAll += redWords[i];
                    }

                    int sameKwLength = 0;
                    foreach (char word in keywordOrigin)
                    {
                        // A result counts only if every distinct character of the keyword appears
                        // somewhere in its highlighted words, in any order. For example, keyword
                        // "ab" matches the highlighted text "xba".
                        if (redWordsAll.Contains(word)) sameKwLength++;
                    }


                    // Misuse means all keyword characters are highlighted, the URL does not
                    // contain "." plus the own domain, and the entry is an ad.
                    bool isMyUrl = (sameKwLength == keywordOrigin.Count) && !(url.ToLower().Contains("." + corpSite.ToLower())) && sePosition.semPos > 0;
                    
                    // LeftOnly and IgnoreLeft are read here from the user settings, not from this
                    // instance's fields.
                    bool isPC =NorraTor.Common.UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.LeftOnly
                            || NorraTor.Common.UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.IgnoreLeft;

                    // With neither LeftOnly nor IgnoreLeft set, every ad counts. Otherwise only
                    // ads on the selected side count.
                    bool isAdSite = !isPC || 
                        ((NorraTor.Common.UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.LeftOnly && sePosition.isLeft)
                        || (NorraTor.Common.UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings.IgnoreLeft && !sePosition.isLeft ) );

                    if (isMyUrl && isAdSite  )
                    {
                        // One match is enough to trigger the screenshot for this page.
                        isShowForDynamicPic = true;
                        // Only the first matching entry's saved page is rendered to an image,
                        // however many sites match.
                        if (_fileName == "")
                        {
                            _fileName = sePosition.fileName;
                        }
                        // The set keeps each misusing URL once for the listing below.
                        stealSiteFileName.Add(sePosition.url);
                    }


                }
                #region 屏幕截图

                if (isShowForDynamicPic)
                {
                    string fullPath = "";
                    // Images go into DataPath\images\ in a folder named by today's date in
                    // yyyyMMdd form.
                    string _path = NorraTor.Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\images\\";
                    var dtNow = DateTime.Now;
                    // The image name joins the agent, engine type, keyword and current time.
                    // replaceSpecialChar then turns characters that file names cannot contain into
                    // underscores.
                    string fileName = oneAGSEMTool.Agent + "_" + oneAGSEMTool.SeType + "_" + oneAGSEMTool.KeyWord + "_" + dtNow.ToString("yyyyMMdd_HHmmss") + ".jpg";
                    fileName = replaceSpecialChar(fileName);
                    fullPath = _path + dtNow.ToString("yyyyMMdd") + "\\" + fileName;


                    // File.Exists returns false for a folder, so CreateDirectory runs every time,
                    // and it leaves an existing folder in place.
                    if (!System.IO.File.Exists(_path + dtNow.ToString("yyyyMMdd")))
                    {
                        System.IO.Directory.CreateDirectory(_path + dtNow.ToString("yyyyMMdd"));
                    }

                    // The capture thread receives the saved page's file name, not fullPath, and
                    // the handler names the image after that page file.
                    if (!System.IO.File.Exists(fullPath))
                    {
                        System.Threading.Thread threadForEachGrabPicture = null;
                        threadForEachGrabPicture = new System.Threading.Thread(transHTMLtoImage);
                        // WebBrowser needs a single-threaded apartment. Join blocks this call
                        // until the capture thread finishes.
                        threadForEachGrabPicture.SetApartmentState(System.Threading.ApartmentState.STA);
                        
                        CLLog.Debug(string.Format("准备启动生成图片的线程：" + threadForEachGrabPicture.ManagedThreadId));
                        threadForEachGrabPicture.Start(_fileName);
                        threadForEachGrabPicture.Join();
                        
                    }

                }
                #endregion

                if (stealSiteFileName.Count > 0)
                {
                    logOutPut += string.Format("有无盗用: 有\r\n");
                    foreach (string site in stealSiteFileName)
                    {
                        logOutPut += string.Format("URL:{0}\r\n", site);
                    }
                }
                else
                {
                    logOutPut += string.Format("有无盗用: 无\r\n");
                }
                CLFunction.OutputLog(txtoutput_price, logOutPut);
            }
            catch (Exception ex)
            {
                CLLog.Error("SEMOperation.displayBrandStealAnalyzeResultToTxt出错", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 从HTML生成图片相关代码，下同
        /// WebBrowser的生成图片功能其实是有严重缺陷的。
        /// 
        /// WebBrowser在通过InvokeScript添加完脚本以后不会重新进行document_completed，
        /// 并且，js代码在ready之前添加或载入的话是根本没有作用的，js代码会被清除掉。
        /// 
        /// document_completed事件不会被重新触发，对于操作而言会造成js的方法不会被调用。
        /// 并且对于载入aspx页面而不是html的如果查询字符串有所变动也会导致document_completed完全不会被触发。
        /// 网页中的js方法不会被调用。
        /// 
        /// 实测发现，在document_completed事件触发之后，网页中的js方法也没有办法调用成功，
        /// 无论是通过document.execCommand、document.call还是invokescript。
        /// </summary>
        /// <param name="obj"></param>
        private void transHTMLtoImage(object obj)
        {
            // Runs on the STA capture thread. It loads the saved page from DataPath into a hidden
            // WebBrowser and waits, pumping messages, until loading is complete; the
            // DocumentCompleted handler does the capture. A failure is logged, and the using block
            // disposes the browser.
            string fileName = obj as string;// bmp将要保存至的文件地址  
            using (WebBrowser m_WebBrowser = new WebBrowser())
            {

                try
                {
                    // Suppressing script errors stops error dialogs from blocking the hidden
                    // browser, which is never shown.
                    m_WebBrowser.ScriptErrorsSuppressed = true;
                    m_WebBrowser.ScrollBarsEnabled = false;
                    m_WebBrowser.Visible = false;
                    m_WebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(m_WebBrowser_DocumentCompleted);
                    CLLog.Debug("已进入线程：" + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
                    // The path joins DataPath and the page file name with a backslash.
                    m_WebBrowser.Navigate(Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\" + fileName);

                    int trytimes = 0;
                    // Only polls in the Interactive state count toward the fallback. In any other
                    // state the loop keeps waiting until loading is complete.
                    while (m_WebBrowser.ReadyState != WebBrowserReadyState.Complete)
                    {
                        CLLog.Debug(string.Concat("Thread",
                            System.Threading.Thread.CurrentThread.ManagedThreadId,"WebBrowserReadyState : ",
                            m_WebBrowser.ReadyState));
                            if (m_WebBrowser.ReadyState == WebBrowserReadyState.Interactive)
                            {
                                trytimes++;
                                // The fallback starts after 500 polls in the Interactive state,
                                // about 50 seconds at 100 ms each. The capture handler is then
                                // called directly with null event args.
                                if (trytimes == 500)
                                {

                                    m_WebBrowser_DocumentCompleted(m_WebBrowser, null);
                                    break;
                                }
                            }
    
                        System.Threading.Thread.Sleep(100);
                        // DoEvents pumps this thread's messages so the browser can keep loading
                        // while the loop waits.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                    string trace = ex.StackTrace;
                    CLLog.Error(trace, ex);
                    
                }
            }
        }

        /// <summary>
        /// Draws the loaded page into a 950x900 bitmap and saves it as a JPEG in today's image
        /// folder, named after the page file. The sender must be the WebBrowser. e is never read,
        /// which lets the fallback pass null.
        /// </summary>
        void m_WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            #region 截图
            CLLog.Debug(string.Format("线程{0}的图片已装载到WebBrowser里！", System.Threading.Thread.CurrentThread.ManagedThreadId.ToString()));
            WebBrowser _WebBrowser = null;
            System.Drawing.Bitmap m_Bitmap = null;
            
            try
            {
                _WebBrowser = (WebBrowser)sender;
                string _url = _WebBrowser.Url.ToString();
                int _spIndex = _url.LastIndexOf('/');

                string _fileName = _url.Substring(_spIndex + 1);
                // The image takes the page file's name with its last extension replaced. For
                // example, "x.html" becomes "x.jpg".
                _fileName = _fileName.Substring(0, _fileName.LastIndexOf('.')) + ".jpg";
                if (!System.IO.File.Exists(Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\images\\" + System.DateTime.Now.ToString("yyyyMMdd")))
                {
                    System.IO.Directory.CreateDirectory(Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\images\\" + System.DateTime.Now.ToString("yyyyMMdd"));
                }
                string fullPath = Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\images\\" + System.DateTime.Now.ToString("yyyyMMdd")
                    + "\\" + _fileName;

                // The control is sized taller than the bitmap, so only the top 950x900 pixels of
                // the page are drawn.
                _WebBrowser.ClientSize = new System.Drawing.Size(950, 2100);
                _WebBrowser.ScrollBarsEnabled = false;

                m_Bitmap = new System.Drawing.Bitmap(950,900);
                _WebBrowser.BringToFront();


                _WebBrowser.DrawToBitmap(m_Bitmap, _WebBrowser.Bounds);
            
                m_Bitmap = (System.Drawing.Bitmap)m_Bitmap.GetThumbnailImage(950, 900, null, IntPtr.Zero);

                try
                {
                    CLLog.Debug("正在生成截图" + Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\images\\" + System.DateTime.Now.ToString("yyyyMMdd")
                        + "\\" + _fileName
                        );
                    m_Bitmap.Save(fullPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                    CLLog.Debug("截图" + Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\images\\" + System.DateTime.Now.ToString("yyyyMMdd")
                        + "\\" + _fileName + "生成成功！"
                        );

                }
                catch (Exception ex)
                {
                    CLLog.Error("截图" + Common.UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\images\\" + System.DateTime.Now.ToString("yyyyMMdd")
                        + "\\" + _fileName + "生成失败！"
                        ,ex);
                    // The save failure is logged and rethrown. The outer catch logs it a second
                    // time, and the handler then returns normally.
                    throw ex;
                }
            }
            catch (Exception ex)
            {

                CLLog.Error("SEMOpewrations.m_WebBrowser_DocumentCompleted:", ex);
            }
            finally
            {
                if (m_Bitmap != null)
                {
                    m_Bitmap.Dispose();
                }
            }
            #endregion
        }

        /// <summary>
        /// 检查置空非法字符
        /// </summary>
        /// <param name="kid"></param>
        /// <returns></returns>
        public static string replaceSpecialChar(string kid)
        {
            // These are the characters Windows forbids in file names, plus the apostrophe. Each
            // one becomes an underscore.
            char[] arrChar = new char[10]{'\\','/',':','*','?','\"','<','>','|','\''};
            // The replacements are skipped when none of the characters occur. For example, "a:b?c"
            // becomes "a_b_c".
            if(kid.IndexOfAny(arrChar) != -1)
            {
                foreach (char c in arrChar)
                {
                    kid = kid.Replace(c, '_');
                }
            }
            return kid;
        }
        #endregion
    }
}
