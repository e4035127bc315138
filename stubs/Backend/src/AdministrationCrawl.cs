// Stand-in for the product's own backend web services: word segmentation and the crawl-task services.
// - Wordsegmentationservice: keyword recommendation answers the signed-in customer's keywords (AD_BASE.AD3)
//   that hold the seed word, by price; segmentation splits a word into runs of Chinese characters (n),
//   letters (en) and digits (m), Chinese runs into single characters when asked.
// - CrawTaskService (CrawTaskService and AsynchCrawlTaskService): the backend hands crawls to crawlers on
//   other machines; here each request is crawled in the background on this machine with CrawlerLibrary
//   through the CrawlProxy (the search-results page stand-in), and its result XML is kept by id until asked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using CrawlerLibrary.Common;
using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using MySql.Data.MySqlClient;
using Words = NorraTor.DDL.Wordsegmentationservice;
using Crawl = NorraTor.DDL.CrawTaskService;

namespace Backend
{
    public partial class BackendServer
    {
        /// <summary>host:port of the proxy the crawl tasks crawl through (the search-results page stand-in).</summary>
        public string CrawlProxy { get; set; }

        private readonly Dictionary<string, string> crawlResults = new Dictionary<string, string>();

        private bool TryWords(string operation, XElement w, out object result)
        {
            result = null;
            if (operation != "GetSolrZipKeywordsByModeOrderLimit" && operation != "GetTokenizedWordByMode" && operation != "GetTokenizedWordsByMode")
                return false;
            Words.AuthHeader auth = Arg<Words.AuthHeader>(w, "authHeader") ?? new Words.AuthHeader();
            UserStore.User user = SignedIn(auth.userName, auth.password);
            bool single = Arg<bool>(w, "singelword");
            string[] types = Arg<string[]>(w, "wordtype");
            if (operation == "GetTokenizedWordByMode")
                result = Tokens(Arg<string>(w, "keyword"), single, types);
            else if (operation == "GetTokenizedWordsByMode")
                result = (Arg<string[]>(w, "keyword") ?? new string[0]).Select(k => Tokens(k, single, types)).ToArray();
            else
            {
                string words = Arg<string>(w, "words") ?? "";
                result = new FennoRix.Operation.ZipOperator().getZipData(
                    Query(user.Cid, "SELECT des3, MAX(price) p FROM AD_BASE.AD3 WHERE cid=@cid AND pause<>-1 AND des3 LIKE @words GROUP BY des3 ORDER BY p "
                        + (Arg<int>(w, "order") == 1 ? "ASC" : "DESC") + " LIMIT @limit",
                        new MySqlParameter("@words", "%" + words + "%"), new MySqlParameter("@limit", Arg<int>(w, "limit")))
                    .Select(r => new MongoDBWebService.BaiduSearchKeyword
                    {
                        query = r[0], rawQuery = r[0], dateline = DateTime.Today, words = Tokens(r[0], false, null).Select(t => t.keyword).ToArray()
                    }).ToList());
            }
            return true;
        }

        /// <summary>The runs of Chinese characters (n), letters (en) and digits (m) of a word, of the asked types only.</summary>
        private static Words.Segmention[] Tokens(string word, bool single, string[] types)
        {
            List<Words.Segmention> tokens = new List<Words.Segmention>();
            string run = "", runType = null;
            foreach (char c in (word ?? "") + " ")
            {
                string type = c >= 0x4e00 && c <= 0x9fff ? "n" : char.IsDigit(c) ? "m" : char.IsLetter(c) ? "en" : null;
                if (run.Length > 0 && (type != runType || single && type == "n"))
                {
                    tokens.Add(new Words.Segmention { keyword = run, wordtype = runType });
                    run = "";
                }
                if (type != null)
                    run += c;
                runType = type;
            }
            return tokens.Where(t => types == null || types.Length == 0 || types.Contains(t.wordtype)).ToArray();
        }

        private bool TryCrawl(string operation, XElement w, out object result)
        {
            result = null;
            switch (operation)
            {
                case "GetCrawlResult":
                    result = CrawlXml(w.Elements().First(e => e.Name.LocalName == "request"));
                    return true;
                case "GetCrawlResultId":
                    List<string> ids = new List<string>();
                    foreach (XElement request in w.Elements().Where(e => e.Name.LocalName == "requestList").Elements())
                    {
                        string id = Guid.NewGuid().ToString("N");
                        lock (crawlResults)
                            crawlResults[id] = null;
                        ThreadPool.QueueUserWorkItem(_ =>
                        {
                            string xml = CrawlXml(request);
                            lock (crawlResults)
                                crawlResults[id] = xml;
                        });
                        ids.Add(id);
                    }
                    result = ids.ToArray();
                    return true;
                case "GetCrawlResultByIds":
                    lock (crawlResults)
                        result = (Arg<string[]>(w, "ids") ?? new string[0]).Where(i => crawlResults.ContainsKey(i) && crawlResults[i] != null)
                            .Select(i => new Crawl.KeywordResult { Id = i, Result = crawlResults[i] }).ToArray();
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Crawls the requested page and writes what the clients' parsers read: the status, the keyword and
        /// the page's positions, each position both as attributes and as child elements.
        /// </summary>
        private string CrawlXml(XElement request)
        {
            Func<string, string> field = name => (string)request.Elements().FirstOrDefault(e => e.Name.LocalName == name) ?? "";
            string keyword = field("KwName"), agent = field("Agent").ToUpperInvariant();
            int pageNo = Math.Max(1, int.Parse("0" + field("PageNo")));
            SE_TYPE se = field("SeType") == "GOOGLE" ? SE_TYPE.GOOGLE : field("SeType") == "SOGOU" ? SE_TYPE.SOGOU : SE_TYPE.BAIDU;
            string[] proxy = (CrawlProxy ?? "").Split(':');
            KeywordResult page = null;
            try
            {
                Keyword kw = new Keyword { KwName = keyword, SeType = se, MyProxy = proxy.Length < 2 ? null : new ProxySetting(proxy[0], int.Parse(proxy[1]), null, null) };
                ICrawler crawler = CrawlerFactory.CreateCralwer(se);
                string html = crawler.Crawl(kw, pageNo);
                page = string.IsNullOrEmpty(html) ? null : crawler.Parse(html);
            }
            catch (Exception)
            {
                page = null;
            }
            string[] agents = { "LOCAL", "BEIJING", "GUANGZHOU", "SHANGHAI", "OTHER" };
            List<RankInfo> infos = page == null || page.RankInfoSet == null ? new List<RankInfo>() : page.RankInfoSet;
            return new XElement("CrawlResult",
                new XElement("Status", new XElement("Desc", page == null ? "页面获取失败" : "数据获取成功")),
                new XElement("KeyWord", keyword),
                new XElement("RankInfoSet",
                    new XAttribute("kwName", keyword), new XAttribute("seId", (int)se), new XAttribute("totalResults", page == null ? 0 : page.TotalResults),
                    new XAttribute("totalPages", page == null ? 0 : page.TotalPages), new XAttribute("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                    new XAttribute("agentId", Math.Max(0, Array.IndexOf(agents, agent))), new XAttribute("pageNo", pageNo), new XAttribute("snapshotUrl", ""),
                    infos.Select(r => new XElement("RankInfo",
                        new XAttribute("webName", r.webName ?? ""), new XAttribute("url", r.url ?? ""), new XAttribute("seoPos", r.seoPos),
                        new XAttribute("semType", r.semType), new XAttribute("semPos", r.semPos), new XAttribute("semNum", r.semNum),
                        new XAttribute("position", r.position), new XAttribute("isLeft", r.isLeft),
                        new XElement("WebName", r.webName), new XElement("Url", r.url), new XElement("SeoPos", r.seoPos), new XElement("SemPos", r.semPos),
                        new XElement("SemNum", r.semNum), new XElement("Position", r.position), new XElement("IsLeft", r.isLeft),
                        new XElement("RedWords", string.Concat((r.RedWords ?? new List<string>()).Select(x => x + ";"))),
                        new XElement("Title", r.Title), new XElement("Idea", r.Idea))))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
