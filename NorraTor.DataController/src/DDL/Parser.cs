/*
 * GetPositions crawls with CrawlerLibrary's crawler for the engine, saves the page if asked,
 * parses it and copies each RankInfo into an SEPosition. The service path turns the entity
 * KeywordRequest into the service's request type and parses the XML that comes back through
 * AsyncCrawlTaskService. Batch lookups take two steps: GetCrawlResultId submits the requests, and
 * GetCrawlResultByIds later collects whatever results exist for those ids. AgentIP, Username and
 * Password are static, so every call in the process uses the same proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CrawlerLibrary.Common;
using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using NorraTor.Common;
using NorraTor.Entity.Parser;

namespace NorraTor.DDL
{
    /// <summary>
    /// Rank lookups of the SEM tools. "本地" crawls the result page on this machine (through the
    /// agent proxy AgentIP "host:port" when one is set); the other agents ask the crawl-task
    /// service to crawl from their region. Code 1 with "数据获取成功" is a page read.
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// toAgent compares against this constant, so the local agent name must match it exactly.
        /// </summary>
        public const string LocalAgent = "本地";
        private const string Success = "数据获取成功";

        /// <summary>
        /// These static properties are shared by every thread, so a change applies to all later
        /// crawls.
        /// </summary>
        public static string AgentName { get; set; }
        public static string AgentIP { get; set; }
        public static string Username { get; set; }
        public static string Password { get; set; }

        /// <summary>
        /// Crawls page pageNo of the keyword on engine se (1 Baidu, 2 Google, 3 Sogou) here and
        /// reads its positions; with isSave the page is kept under DataPath\htmls and fullname
        /// is its path.
        /// </summary>
        public static ParserResult GetPositions(string keyword, int se, int pageNo, bool isSave, string agentName, out string fullname)
        {
            // An out parameter must be set on every path, including the early return and the
            // exception path, so it is cleared first.
            fullname = string.Empty;
            ParserResult result = new ParserResult();
            try
            {
                Keyword kw = new Keyword();
                kw.KwName = keyword;
                // Any se other than 2 or 3 falls back to Baidu. For example, 10 crawls Baidu.
                kw.SeType = toCrawlerSe(se);
                // This is null when AgentIP is unset.
                kw.MyProxy = getProxy();
                ICrawler crawler = CrawlerFactory.CreateCralwer(kw.SeType);
                string html = crawler.Crawl(kw, pageNo);
                // A null or empty page gives Code 0 with the failure description, and allPositions
                // is not filled.
                if (string.IsNullOrEmpty(html))
                {
                    result.Code = 0;
                    result.Description = "页面获取失败";
                    return result;
                }
                if (isSave)
                    fullname = savePage(keyword, se, pageNo, html);
                KeywordResult keywordResult = crawler.Parse(html);
                List<SEPosition> positions = new List<SEPosition>();
                // A null parse result or rank set still gives Code 1 with an empty position array.
                if (keywordResult != null && keywordResult.RankInfoSet != null)
                {
                    foreach (RankInfo info in keywordResult.RankInfoSet)
                    {
                        SEPosition pos = new SEPosition();
                        pos.website = info.webName;
                        pos.url = info.url;
                        pos.title = info.Title;
                        pos.idea = info.Idea;
                        pos.position = info.position;
                        pos.seopos = info.seoPos;
                        pos.semPos = info.semPos;
                        pos.semNum = info.semNum;
                        // Only an isLeft of exactly 1 counts as left.
                        pos.isLeft = info.isLeft == 1;
                        pos.redWords = info.RedWords;
                        pos.fileName = fullname;
                        positions.Add(pos);
                    }
                }
                result.Code = 1;
                result.Description = Success;
                result.allPositions = positions.ToArray();
            }
            catch (Exception e)
            {
                NorraTor.Function.CLLog.Error("Parser.GetPositions(): ", e);
                result.Code = 0;
                result.Description = "页面获取失败";
            }
            return result;
        }

        /// <summary>
        /// Same as GetPositions; the page is kept locally when isExistLocal.
        /// </summary>
        public static ParserResult getParserResultLocalExsit(string keyword, int se, int pageNo, bool isExistLocal, string agentName, out string localPath)
        {
            // isExistLocal is passed on as isSave.
            return GetPositions(keyword, se, pageNo, isExistLocal, agentName, out localPath);
        }

        /// <summary>
        /// Has the crawl-task service crawl the page from the agent's region and reads the
        /// positions it returns.
        /// </summary>
        public static ParserResult GetPositionsAgentV2(string keyword, int se, int pageNo, bool isSave, string agentName, out string fullname)
        {
            fullname = string.Empty;
            CrawTaskService.CrawTaskService service = new CrawTaskService.CrawTaskService();
            string xml = service.GetCrawlResult(toServiceRequest(CreateKeywordRequest(keyword, se, pageNo, agentName)), 1);
            // An empty reply gives null rather than a result with Code 0, so callers must check
            // for null.
            if (string.IsNullOrEmpty(xml)) return null;
            return new AsyncCrawlTaskService().ParseXml(xml);
        }

        public static NorraTor.Entity.KeywordRequest CreateKeywordRequest(string keyword, int se, int pageNo, string agentName)
        {
            NorraTor.Entity.KeywordRequest request = new NorraTor.Entity.KeywordRequest();
            request.KwName = keyword;
            request.PageNo = pageNo;
            // Uses the same engine numbering as toCrawlerSe, but with the entity's SE_TYPE: 2 is
            // Google, 3 is Sogou and anything else is Baidu.
            request.SeType = se == 2 ? NorraTor.Entity.SE_TYPE.GOOGLE : (se == 3 ? NorraTor.Entity.SE_TYPE.SOGOU : NorraTor.Entity.SE_TYPE.BAIDU);
            request.Agent = toAgent(agentName);
            return request;
        }

        /// <summary>
        /// Sends the requests to the crawl-task service; the ids it gives back are read later with
        /// GetCrawlResultByIds.
        /// </summary>
        public static List<string> GetCrawlResultId(List<NorraTor.Entity.KeywordRequest> requests)
        {
            // The service requests keep the order of the input list.
            CrawTaskService.KeywordRequest[] requestList = new CrawTaskService.KeywordRequest[requests.Count];
            for (int i = 0; i < requests.Count; i++)
                requestList[i] = toServiceRequest(requests[i]);
            string[] ids = new CrawTaskService.CrawTaskService().GetCrawlResultId(requestList, 1);
            // A null reply from the service becomes an empty list, never null.
            return ids == null ? new List<string>() : new List<string>(ids);
        }

        /// <summary>
        /// The results that are ready for the ids, by id.
        /// </summary>
        public static Dictionary<string, ParserResult> GetCrawlResultByIds(ref List<string> ids)
        {
            Dictionary<string, ParserResult> results = new Dictionary<string, ParserResult>();
            if (ids == null || ids.Count == 0) return results;
            CrawTaskService.KeywordResult[] resultSet = new CrawTaskService.CrawTaskService().GetCrawlResultByIds(ids.ToArray());
            if (resultSet == null) return results;
            AsyncCrawlTaskService parser = new AsyncCrawlTaskService();
            foreach (CrawTaskService.KeywordResult result in resultSet)
            {
                // Null or empty results are skipped, and so is a repeat of an id already added,
                // which keeps the first one. Ids with no result are absent from the dictionary, so
                // the caller asks for them again later.
                if (result == null || string.IsNullOrEmpty(result.Result) || results.ContainsKey(result.Id)) continue;
                results.Add(result.Id, parser.ParseXml(result.Result));
            }
            return results;
        }

        private static CrawTaskService.KeywordRequest toServiceRequest(NorraTor.Entity.KeywordRequest request)
        {
            CrawTaskService.KeywordRequest serviceRequest = new CrawTaskService.KeywordRequest();
            serviceRequest.KwName = request.KwName;
            serviceRequest.PageNo = request.PageNo;
            serviceRequest.SeType = request.SeType;
            serviceRequest.Agent = request.Agent;
            return serviceRequest;
        }

        private static GarraVia.Entity.Agent toAgent(string agentName)
        {
            switch (agentName)
            {
                case LocalAgent: return GarraVia.Entity.Agent.LOCAL;
                case "北京": return GarraVia.Entity.Agent.BeiJing;
                case "上海": return GarraVia.Entity.Agent.ShangHai;
                // Two region names map to GuangZhou. Any name not listed, including null, gives
                // Other.
                case "广东":
                case "广州": return GarraVia.Entity.Agent.GuangZhou;
            }
            return GarraVia.Entity.Agent.Other;
        }

        private static CrawlerLibrary.Entity.SE_TYPE toCrawlerSe(int se)
        {
            if (se == 2) return CrawlerLibrary.Entity.SE_TYPE.GOOGLE;
            if (se == 3) return CrawlerLibrary.Entity.SE_TYPE.SOGOU;
            return CrawlerLibrary.Entity.SE_TYPE.BAIDU;
        }

        private static ProxySetting getProxy()
        {
            if (string.IsNullOrEmpty(AgentIP)) return null;
            // AgentIP is "host:port". With no colon the port is 80, as in "host" giving host and
            // 80. With a port that does not parse, TryParse sets the port to 0, so "host:abc"
            // gives host and 0.
            string[] hostPort = AgentIP.Split(':');
            int port = 80;
            if (hostPort.Length > 1) int.TryParse(hostPort[1], out port);
            return new ProxySetting(hostPort[0], port, Username, Password);
        }

        private static string savePage(string keyword, int se, int pageNo, string html)
        {
            // Pages go into one folder per day under DataPath\htmls. CreateDirectory also creates
            // any missing parent folders.
            string dir = Path.Combine(Path.Combine(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath, "htmls"), DateTime.Now.ToString("yyyyMMdd"));
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // The name is se_keyword_pageNo_timestamp.html, with the timestamp to the second. Two
            // saves of the same page in the same second write the same file, and WriteAllText
            // overwrites it.
            string file = Path.Combine(dir, string.Format("{0}_{1}_{2}_{3}.html", se, keyword, pageNo, DateTime.Now.ToString("yyyyMMddHHmmss")));
            File.WriteAllText(file, html, Encoding.UTF8);
            return file;
        }
    }
}
