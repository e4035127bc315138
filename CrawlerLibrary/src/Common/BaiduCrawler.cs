/*
 * Downloads search result pages for a keyword and turns their HTML into a KeywordResult that holds
 * a total count, a page count and ranked entries. Crawl and CrawlWithCookie only build the query
 * URL and return the downloaded HTML. Parse loads that HTML with HtmlAgilityPack and reads the
 * header count. It then runs the top, content and right section analyzers, each driven by its own
 * XML template loaded in the static constructor, and passes the combined entries to AnalyzeAll.
 * AnalyzeAll drops duplicates, numbers ads and organic results, and regroups them. The template
 * documents are shared by all instances and are only queried after loading, while the per-section
 * match flags are kept per thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using log4net;
using System.Xml;
using HtmlAgilityPack;
using CrawlerLibrary.Utility;
using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using CrawlerLibrary.TemPlates;

namespace CrawlerLibrary.Common
{
    /// <summary>
    /// Search-result crawler: builds result-page URLs for a keyword, downloads them, and parses the
    /// page into ranked entries using XML templates that are loaded once per process.
    /// </summary>
    public class BaiduCrawler:ICrawler
    {
        /// <summary>
        /// These match flags are thread-static, so Parse calls on separate threads do not share them;
        /// each Analyze method resets its own flag before use.
        /// </summary>
        [ThreadStatic]
        private static bool rightTemplateMatch;
        [ThreadStatic]
        private static bool leftTopTemplateMatch;
        [ThreadStatic]
        private static bool leftContentTemplateMatch;
        /// <summary>
        /// Assigned only in the static constructor and afterwards only queried with XPath; each
        /// template element is expected to carry containerPath and node children, and each node
        /// carries nodePath plus title/titlePath, idea/ideaPath and url/urlPath entries.
        /// </summary>
        private static XmlDocument rightTemplateDoc;
        private static XmlDocument leftTopTemplateDoc;
        private static XmlDocument leftContentTemplateDoc;

        /// <summary>
        /// Loads the three template files once, when the type is first used; an error here makes
        /// the whole type unusable.
        /// </summary>
        static BaiduCrawler()
        {
            // Each returned XmlDocument is kept for the life of the process; if one came back
            // null, the failure would appear only when the matching Analyze method first queries
            // it, and Parse would report it as its generic parse error.
            TemplateHelper helper = new TemplateHelper();
            rightTemplateDoc = helper.GetTempLate("rightTemplate.xml");
            leftTopTemplateDoc = helper.GetTempLate("leftTopTemplate.xml");
            leftContentTemplateDoc = helper.GetTempLate("leftContentTemplate.xml");
        }
        public string Crawl(Keyword kw)
        {
            // Page 1 takes the branch that omits pn, so this sends the bare query URL.
            return this.Crawl(kw, 1);
        }
        /// <summary>
        /// Page numbers start at 1; page N asks for result offset (N-1)*10, so page 3 gives pn=20.
        /// Page 1 and below send no pn.
        /// </summary>
        public string Crawl(Keyword kw,int pageNo)
        {
            UtilHelper help = new UtilHelper();
            string charset = "utf-8";
            string url = "";
            if (pageNo > 1)
            {
                // The keyword is URL-encoded as GB2312 while the response is read as utf-8; the
                // two encodings are set separately.
                url = string.Format(@"http://www.baidu.com/s?wd={0}&pn={1}", 
                    HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")),(pageNo-1)*10);
            }
            else
            {
                url = string.Format(@"http://www.baidu.com/s?wd={0}",
                    HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")));
            }
            // kw.MyProxy is passed straight to the download helper, so each keyword can carry its
            // own proxy setting; the returned string is the HTML that Parse consumes.
            return help.Download(url, charset, kw.MyProxy);
        }
        /// <summary>
        /// Same URL rules as Crawl; only the download call differs, sending cookies.
        /// </summary>
        public string CrawlWithCookie(Keyword kw, int pageNo)
        {
            UtilHelper help = new UtilHelper();
            string charset = "utf-8";
            string url = "";
            if (pageNo > 1)
            {
                url = string.Format(@"http://www.baidu.com/s?wd={0}&pn={1}",
                    HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")), (pageNo - 1) * 10);
            }
            else
            {
                url = string.Format(@"http://www.baidu.com/s?wd={0}",
                    HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")));
            }
            // The string returned here goes to Parse in the same way as the output of Crawl.
            return help.DownloadWithCookie(url, charset, kw.MyProxy);
        }
        //解析百度搜索结果源码
        public KeywordResult Parse(string html)
        {
            // Reset before the early return, so the flags never carry over from a previous page.
            rightTemplateMatch = false;
            leftTopTemplateMatch = false;
            leftContentTemplateMatch = false;
            // Null or empty input returns null rather than an empty KeywordResult, so callers must
            // check for null before reading TotalResults or RankInfoSet.
            if (string.IsNullOrEmpty(html))
            {
                return null;
            }
            // The verification form is detected by a plain substring test before any parsing;
            // because this throw sits outside the try block, callers see this message rather than
            // the generic parse error.
            if (html.Contains("form action=\"http://verify.baidu.com/verify\""))
            {
                throw new Exception("访问过于频繁，输入验证码");
            }
            int total = 0;
            int totalPage = 0;
            KeywordResult resInfo = new KeywordResult();
            // ArrayList lets the List<RankInfo> results of the left sections and the ArrayList
            // from AnalyzeRight be merged with AddRange, and it matches the type that AnalyzeAll
            // takes and returns.
            ArrayList rankInfoSet = new ArrayList();
            
            //加载html源码
            HtmlDocument doc = new HtmlDocument();
            // The StreamPosition later read from each result node is an offset into this html
            // string, so positions from all three sections share one scale and can be compared.
            doc.LoadHtml(html);
            // Any failure in the section analysis, such as a template element without nodePath or
            // without a semType or red attribute, is replaced below by one exception with a fixed
            // message and no inner exception.
            try
            {
                //分析head，获得样本数量
                total = this.AnalyzeHeader(doc);
                // Order matters: top ads, then content, then side ads, because AnalyzeAll keeps
                // the first entry it sees for each title and each position.
                rankInfoSet.AddRange(this.AnalyzeLeftTop(doc));
                rankInfoSet.AddRange(this.AnalyzeLeftContent(doc));
                rankInfoSet.AddRange(this.AnalyzeRight(doc));
                //分析footer，获得最大的分页数量
                totalPage = this.AnalyzeFooter(doc);
                // AnalyzeAll re-ranks and re-filters the combined list and returns a new list, so
                // it must run after all three sections have been collected.
                rankInfoSet = this.AnalyzeAll(rankInfoSet);
            }
            catch (Exception ex)
            {
                throw new Exception("解析网页出错：未获取对应的网页节点.");
            }
            // TotalPages is always 0 or 10, the only values AnalyzeFooter returns.
            resInfo.TotalResults = total;
            resInfo.TotalPages = totalPage;
            // Cast succeeds only because every section adds nothing but RankInfo objects.
            resInfo.RankInfoSet = rankInfoSet.Cast<RankInfo>().ToList<RankInfo>();
           
            return resInfo;
        }

        //解析head的span标签相关信息
        private int AnalyzeHeader(HtmlDocument doc)
        {
            // Stays 0 when the nums span is missing or when neither prefix removal leaves a
            // parsable integer.
            int total = 0;
            // The XPath compares the whole class attribute, so a span whose class lists other
            // names besides nums is not found.
            HtmlNode headSpanDocNode = doc.DocumentNode.SelectSingleNode("//span[@class='nums']");
            if (headSpanDocNode != null)
            {
                String totalStr = headSpanDocNode.InnerText;
                // Example: "百度为您找到相关结果约1,230,000个" becomes "1230000" after the three replacements
                // and parses to 1230000.
                totalStr = totalStr.Replace("百度为您找到相关结果约", "");
                totalStr = totalStr.Replace("个", "");
                totalStr = totalStr.Replace(",", "");
                //获取样本数量
                int.TryParse(totalStr, out total);
                // A second prefix is tried on the original text when the first parse gives 0; a
                // count above int.MaxValue also ends as 0.
                if (total == 0)
                {
                    // Example: "百度为您找到相关结果1,230个" is left unchanged by the first prefix removal,
                    // so the first parse fails; this pass strips the shorter prefix and yields
                    // 1230.
                    string totalStr2 = headSpanDocNode.InnerText;
                    totalStr2 = totalStr2.Replace("百度为您找到相关结果", "");
                    totalStr2 = totalStr2.Replace("个", "");
                    totalStr2 = totalStr2.Replace(",", "");
                    int.TryParse(totalStr2, out total);
                }
            }
            return total;
        }
        //解析footer的span标记相关信息
        private int AnalyzeFooter(HtmlAgilityPack.HtmlDocument doc)
        {
            // The page count is not read from the link labels; the result depends only on how many
            // children the pager has.
            int total = 0;
            // Looks up the element whose id attribute is "page"; if it is absent, the method
            // returns 0.
            HtmlAgilityPack.HtmlNode pageFooter = doc.GetElementbyId("page");
            if(pageFooter != null)
            {
                // ChildNodes includes text nodes as well as elements, so whitespace between pager
                // links also counts toward the threshold; more than 10 children gives 10 and
                // anything else gives 0.
                if (pageFooter.ChildNodes.Count > 10)
                {
                   //单页的分页数量取决于相应的分页的连接数，现在的连接数基本上是10
                    int.TryParse("10", out total);
                }
            }
            return total;
        }
        //解析左侧内容广告
        private List<RankInfo> AnalyzeLeftContent(HtmlDocument doc)
        {
            // Reset here as well as in Parse, because the flag alone decides whether the loop over
            // templates stops and whether the collected list is kept.
            leftContentTemplateMatch = false;
            //如果有多个广告，会将改数据存起来
            List<RankInfo> rankInfoSetLeftContent = new List<RankInfo>();
            //读取左侧广告模板
            XmlNodeList xnl = leftContentTemplateDoc.SelectNodes("//template");
            foreach (XmlNode contentTemplateNode in xnl)
            {
                //获得广告模板的容器子节点
                XmlNodeList leftContainerNodes = contentTemplateNode.SelectNodes("./containerPath");
                HtmlNode leftContentADDocNode = null;
                // Container paths are alternatives: the first one that selects a node wins.
                foreach (XmlNode containerNode in leftContainerNodes)
                {
                    //分析广告容器的Path
                    leftContentADDocNode = doc.DocumentNode.SelectSingleNode(containerNode.InnerText);
                    if (leftContentADDocNode != null)
                        break;
                }
                //匹配广告容器的节点
                if (leftContentADDocNode == null)
                    continue;
                // Every node element of the matched template contributes entries, so one template
                // can describe several kinds of result, each with its own semType.
                XmlNodeList contentTemplateMemberNodes = contentTemplateNode.SelectNodes("./node");

                foreach (XmlNode nodes in contentTemplateMemberNodes)
                {
                    // The three lists are rebuilt for each node element; each holds alternative
                    // XPaths, which are tried in order for every result entry.
                    List<string> titlePath = new List<string>();
                    List<string> ideaPath = new List<string>();
                    List<string> urlPath = new List<string>();
                    XmlNodeList titleNodes = nodes.SelectNodes("./title/titlePath");
                    XmlNodeList ideaNodes = nodes.SelectNodes("./idea/ideaPath");
                    XmlNodeList urlNodes = nodes.SelectNodes("./url/urlPath");
                    foreach (XmlNode titlenode in titleNodes)
                    {
                        titlePath.Add(titlenode.InnerText);
                    }
                    foreach (XmlNode ideanode in ideaNodes)
                    {
                        ideaPath.Add(ideanode.InnerText);
                    }
                    foreach (XmlNode urlnode in urlNodes)
                    {
                        urlPath.Add(urlnode.InnerText);
                    }
                    //获得每个节点的Path
                    string nodepath = nodes.SelectSingleNode("./nodePath").InnerText;
                    // nodePath is evaluated relative to the container node, not the document root;
                    // a node element without nodePath makes the InnerText read above throw, and
                    // Parse reports that as its generic error.
                    HtmlNodeCollection nodes64 = leftContentADDocNode.SelectNodes(nodepath);
                    //解决分析模板结果为null时发生异常的问题。
                    if (nodes64 == null)
                    {
                        continue;
                    }
                    int i = 0;
                    foreach (HtmlNode curnode in nodes64)
                    {
                        i++;
                        RankInfo info = new RankInfo();
                        List<string> redList = new List<string>();
                        info.isLeft = 1;
                        // The values 4, 1, 0 and -2 are the ones AnalyzeAll acts on; a missing
                        // attribute or non-numeric text throws here and fails the whole page.
                        info.semType = Convert.ToInt32(nodes.Attributes["semType"].Value);
                        info.seoPos = 0; //意味着还未判断是不是seo链接了
                        int index = 0;
                        HtmlNode titleNode;
                        // Tries the alternative paths in order and stops at the first hit; an
                        // empty path list throws because index 0 is read before the count is
                        // checked.
                        do
                        {
                            titleNode = curnode.SelectSingleNode(titlePath[index]);
                            index++;
                            // Example: with title paths [A, B], if A misses, index becomes 1 and
                            // the loop tries B; index then reaches 2 and the loop exits with B's
                            // node or null.
                            if (index >= titlePath.Count)
                                break;
                        } while (titleNode == null);
                        index = 0;
                        HtmlNode ideaNode;
                        do
                        {
                            ideaNode = curnode.SelectSingleNode(ideaPath[index]);
                            index++;
                            if (index >= ideaPath.Count)
                                break;
                        } while (ideaNode == null);
                        index = 0;
                        HtmlNode urlNode;
                        do
                        {
                            urlNode = curnode.SelectSingleNode(urlPath[index]);
                            index++;
                            if (index >= urlPath.Count)
                                break;
                        } while (urlNode == null);
                        if (urlNode != null)
                        {
                            // InnerText is the visible text of the node, so the stored URL is the
                            // displayed address, not an href attribute.
                            info.url = urlNode.InnerText;
                        }
                        else
                        {
                            info.url = "";
                        }
                        info.url = info.url.Trim();
                        info.url = info.url.Replace("&nbsp;", " ");
                        info.url = info.url.Replace("&amp;", "&");
                        // Splitting on an empty char array splits on whitespace, so only the first
                        // word of the URL text is kept.
                        info.url = info.url.Split(new char[0])[0];
                        if (titleNode != null)//make sure the template is right,for example,pg "10".
                        {
                            info.Title = titleNode.InnerText;
                        }
                        else
                        {
                            info.Title = "";
                        }
                        if (ideaNode != null)
                        {
                            info.Idea = ideaNode.InnerText;
                        }
                        else
                        {
                            info.Idea = "";
                        }
                        // An unparsable URL, including an empty one, gets a fixed placeholder
                        // domain instead of failing the whole page.
                        try
                        {
                            info.webName = UtilHelper.GetHostName(info.url);
                        }
                        catch (System.Exception ex)
                        {
                            info.webName = "无效的uri，无法分析的域名";
                        }
                        HtmlNodeCollection redNodes = null;

                        //匹配红字部分：这是个Dictionary，根据XML配置文件，
                        //将需要匹配的红字放置到main_node下，并将其标识为red="1",
                        //分别匹配标题和内容部分。
                        if (titleNode != null)
                        {
                            // Each title and idea element in the template needs a red attribute
                            // holding an XPath; the matches are collected as highlighted words,
                            // and a word is kept only once.
                            redNodes = titleNode.SelectNodes(nodes.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        HtmlNodeCollection ideaRedNode = null;
                        if (ideaNode != null)
                        {
                            // This section reads the idea's red XPath from the idea element
                            // itself, while AnalyzeLeftTop and AnalyzeRight read it from the title
                            // element.
                            ideaRedNode = ideaNode.SelectNodes(nodes.SelectSingleNode("./idea").Attributes["red"].Value);
                        }
                        if (redNodes != null)
                        {
                            foreach (HtmlNode redNode in redNodes)
                            {
                                // Matching is by whole string, and title words are added before
                                // idea words, so a word found in both appears once, in its title
                                // position.
                                if (!redList.Contains(redNode.InnerText))
                                    redList.Add(redNode.InnerText);
                            }
                        }
                        if (ideaRedNode != null)
                        {
                            foreach (HtmlNode ideaNode2 in ideaRedNode)
                            {
                                if (!redList.Contains(ideaNode2.InnerText))
                                    redList.Add(ideaNode2.InnerText);
                            }
                        }

                        // The node's offset in the source HTML serves as its rank position;
                        // AnalyzeAll sorts and removes duplicates by this value.
                        info.rankPosition = curnode.StreamPosition;
                        info.RedWords = redList;
                        rankInfoSetLeftContent.Add(info);
                    }
                    // Set after each template node, even when it produced no matches.
                    leftContentTemplateMatch = true;
                }
                // Once any node element of this template has been processed, later templates are
                // not tried, even if they would match more entries.
                if (leftContentTemplateMatch)
                    break;
            }
            if (!leftContentTemplateMatch)
            {
                // Leaves an empty list when no template produced a node collection.
                rankInfoSetLeftContent.Clear();
            }
            return rankInfoSetLeftContent;
        }
        //解析左上内容广告
        private List<RankInfo> AnalyzeLeftTop(HtmlDocument doc)
        {
            leftTopTemplateMatch = false;
            //如果有多个广告，会将改数据存起来
            List<RankInfo> rankInfoSetLeftTop = new List<RankInfo>();
            //读取左侧广告模板
            XmlNodeList xnl = leftTopTemplateDoc.SelectNodes("//template");
            foreach (XmlNode contentTemplateNode in xnl)
            {
                // Reset for each template, so only a template whose own node elements matched can
                // end the loop.
                leftTopTemplateMatch = false;
                // A template with no containerPath at all is skipped before any document lookup.
                if (contentTemplateNode.SelectSingleNode("./containerPath") == null)
                    continue;
                //获得广告模板的容器子节点
                XmlNodeList leftContainerNodes = contentTemplateNode.SelectNodes("./containerPath");
                HtmlNode leftTopADDocNode = null;
                foreach (XmlNode containerNode in leftContainerNodes)
                {
                    //分析广告容器的Path
                    leftTopADDocNode = doc.DocumentNode.SelectSingleNode(containerNode.InnerText);
                    if (leftTopADDocNode != null)
                        break;
                }
                //匹配广告容器的节点
                if (leftTopADDocNode == null)
                    continue;
                XmlNodeList contentTemplateMemberNodes = contentTemplateNode.SelectNodes("./node");

                foreach (XmlNode nodes in contentTemplateMemberNodes)
                {
                    List<string> titlePath = new List<string>();
                    List<string> ideaPath = new List<string>();
                    List<string> urlPath = new List<string>();
                    XmlNodeList titleNodes = nodes.SelectNodes("./title/titlePath");
                    XmlNodeList ideaNodes = nodes.SelectNodes("./idea/ideaPath");
                    XmlNodeList urlNodes = nodes.SelectNodes("./url/urlPath");
                    foreach (XmlNode titlenode in titleNodes)
                    {
                        titlePath.Add(titlenode.InnerText);
                    }
                    foreach (XmlNode ideanode in ideaNodes)
                    {
                        ideaPath.Add(ideanode.InnerText);
                    }
                    foreach (XmlNode urlnode in urlNodes)
                    {
                        urlPath.Add(urlnode.InnerText);
                    }
                    //获得每个节点的Path
                    string nodepath = nodes.SelectSingleNode("./nodePath").InnerText;
                    HtmlNodeCollection nodes64 = leftTopADDocNode.SelectNodes(nodepath);
                    if (nodes64 == null)
                    {
                        continue;
                    }
                    int i = 0;
                    foreach (HtmlNode curnode in nodes64)
                    {
                        i++;
                        RankInfo info = new RankInfo();
                        List<string> redList = new List<string>();
                        info.isLeft = 1;
                        info.semType = Convert.ToInt32(nodes.Attributes["semType"].Value);
                        info.seoPos = 0; //意味着还未判断是不是seo链接了
                        int index = 0;
                        HtmlNode titleNode;
                        do
                        {
                            titleNode = curnode.SelectSingleNode(titlePath[index]);
                            index++;
                            if (index >= titlePath.Count)
                                break;
                        } while (titleNode == null);
                        index = 0;
                        HtmlNode ideaNode;
                        do
                        {
                            ideaNode = curnode.SelectSingleNode(ideaPath[index]);
                            index++;
                            if (index >= ideaPath.Count)
                                break;
                        } while (ideaNode == null);
                        index = 0;
                        HtmlNode urlNode;
                        do
                        {
                            urlNode = curnode.SelectSingleNode(urlPath[index]);
                            index++;
                            if (index >= urlPath.Count)
                                break;
                        } while (urlNode == null);
                        if (urlNode != null)
                        {
                            info.url = urlNode.InnerText;
                        }
                        else
                        {
                            info.url = "";
                        }
                        if (titleNode != null)
                        {
                            info.Title = titleNode.InnerText;
                        }
                        else
                        {
                            info.Title = "";
                        }
                        // Unlike the other sections, Idea is left unset when no idea node matches,
                        // so AnalyzeAll null-checks it.
                        if (ideaNode != null)
                        {
                            info.Idea = ideaNode.InnerText;
                        }
                        // An empty URL gets an empty webName here instead of the placeholder
                        // domain used by the other sections.
                        if (info.url != "")
                        {
                            try
                            {
                                info.webName = UtilHelper.GetHostName(info.url);
                            }
                            catch (System.Exception ex)
                            {
                                info.webName = "无效的uri，无法分析的域名";
                            }
                        }
                        else
                        {
                            info.webName = "";
                        }
                        HtmlNodeCollection redNodes = null;

                        //匹配红字部分：这是个Dictionary，根据XML配置文件，
                        //将需要匹配的红字放置到main_node下，并将其标识为red="1",
                        //分别匹配标题和内容部分。
                        if (titleNode != null)
                        {
                            redNodes = titleNode.SelectNodes(nodes.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        HtmlNodeCollection ideaRedNode = null;
                        if (ideaNode != null)
                        {
                            // The red-word XPath for the idea is read from the title element's red
                            // attribute here.
                            ideaRedNode = ideaNode.SelectNodes(nodes.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        if (redNodes != null)
                        {
                            foreach (HtmlNode redNode in redNodes)
                            {
                                if (!redList.Contains(redNode.InnerText))
                                    redList.Add(redNode.InnerText);
                            }
                        }
                        if (ideaRedNode != null)
                        {
                            foreach (HtmlNode ideaNode2 in ideaRedNode)
                            {
                                if (!redList.Contains(ideaNode2.InnerText))
                                    redList.Add(ideaNode2.InnerText);
                            }
                        }

                        // Offsets from this section usually come before content entries in the
                        // page, which is what lets AnalyzeAll compare repeated ad titles against
                        // the first organic position.
                        info.rankPosition = curnode.StreamPosition;
                        info.RedWords = redList;
                        rankInfoSetLeftTop.Add(info);
                    }
                    leftTopTemplateMatch = true;
                }
                if (leftTopTemplateMatch)
                    break;
            }
            if (!leftTopTemplateMatch)
            {
                rankInfoSetLeftTop.Clear();
            }
            return rankInfoSetLeftTop;
        }

        //解析右侧内容广告
        private ArrayList AnalyzeRight(HtmlDocument doc)
        {
            // Cleared at entry so a value left by an earlier call on this thread cannot end the
            // template loop early.
            rightTemplateMatch = false;
            // Returned as ArrayList rather than List<RankInfo>; Parse merges it with AddRange
            // either way.
            ArrayList rankInfoSetRight = new ArrayList();
            XmlNodeList xnl = rightTemplateDoc.SelectNodes("//template");
            foreach (XmlNode contentTemplateNode in xnl)
            {
                // Reset per template, in the same way as AnalyzeLeftTop.
                rightTemplateMatch = false;
                XmlNodeList rightContainerNodes = contentTemplateNode.SelectNodes("./containerPath");
                HtmlNode rightADDocNode = null;
                foreach (XmlNode containerNode in rightContainerNodes)
                {
                    rightADDocNode = doc.DocumentNode.SelectSingleNode(containerNode.InnerText);
                    if (rightADDocNode != null)
                        break;
                }
                if (rightADDocNode == null)
                    continue;
                //获得广告模板的内容主体子结点
                var contentTemplateMemberNodes = contentTemplateNode.SelectNodes("./node");
                foreach (XmlNode nodes in contentTemplateMemberNodes)
                {
                    List<string> titlePath = new List<string>();
                    List<string> ideaPath = new List<string>();
                    List<string> urlPath = new List<string>();
                    var titleNodes = nodes.SelectNodes("./title/titlePath");
                    var ideaNodes = nodes.SelectNodes("./idea/ideaPath");
                    var urlNodes = nodes.SelectNodes("./url/urlPath");
                    foreach (XmlNode titlenode in titleNodes)
                    {
                        titlePath.Add(titlenode.InnerText);
                    }
                    foreach (XmlNode ideanode in ideaNodes)
                    {
                        ideaPath.Add(ideanode.InnerText);
                    }
                    foreach (XmlNode urlnode in urlNodes)
                    {
                        urlPath.Add(urlnode.InnerText);
                    }
                    string nodepath = nodes.SelectSingleNode("./nodePath").InnerText;
                    
                    // Resolved relative to the right-hand container; a null collection skips this
                    // node element without setting the match flag.
                    HtmlNodeCollection nodes45 = rightADDocNode.SelectNodes(nodepath);
                    if (nodes45 == null)
                    {
                        continue;
                    }

                    int i = 0;
                    foreach (HtmlNode curnode in nodes45)
                    {
                        i++;
                        RankInfo info = new RankInfo();
                        List<string> redList = new List<string>();
                        // isLeft = 0 is the only marker that separates right-side entries from the
                        // two left sections.
                        info.isLeft = 0;
                        info.semType = Convert.ToInt32(nodes.Attributes["semType"].Value);
                        info.seoPos = 0; //意味着还未判断是不是seo链接了
                        int index = 0;
                        HtmlNode titleNode;
                        do
                        {
                            titleNode = curnode.SelectSingleNode(titlePath[index]);
                            index++;
                            if (index >= titlePath.Count)
                                break;
                        } while (titleNode == null);
                        index = 0;
                        HtmlNode ideaNode;
                        do
                        {
                            ideaNode = curnode.SelectSingleNode(ideaPath[index]);
                            index++;
                            if (index >= ideaPath.Count)
                                break;
                        } while (ideaNode == null);
                        index = 0;
                        HtmlNode urlNode;
                        do
                        {
                            urlNode = curnode.SelectSingleNode(urlPath[index]);
                            index++;
                            if (index >= urlPath.Count)
                                break;
                        } while (urlNode == null);
                        if (urlNode != null)
                        {
                            info.url = urlNode.InnerText;
                        }
                        else
                        {
                            info.url = "";
                        }
                        if (titleNode != null)
                        {
                            info.Title = titleNode.InnerText;
                        }
                        else
                        {
                            info.Title = "";
                        }
                        if (ideaNode != null)
                        {
                            info.Idea = ideaNode.InnerText;
                        }
                        else
                        {
                            info.Idea = "";
                        }
                        // An empty or unparsable URL is passed to GetHostName as is, and the catch
                        // assigns the placeholder domain if it throws.
                        try
                        {
                            info.webName = UtilHelper.GetHostName(info.url);
                        }
                        catch (System.Exception ex)
                        {
                            info.webName = "无效的uri，无法分析的域名";
                        }
                        HtmlNodeCollection redNodes = null;

                        //匹配红字部分：这是个Dictionary，根据XML配置文件，
                        //将需要匹配的红字放置到main_node下，并将其标识为red="1",
                        //分别匹配标题和内容部分。
                        if (titleNode != null)
                        {
                            redNodes = titleNode.SelectNodes(nodes.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        HtmlNodeCollection ideaRedNode = null;
                        if (ideaNode != null)
                        {
                            // As in AnalyzeLeftTop, the idea's red XPath is taken from the title
                            // element's red attribute.
                            ideaRedNode = ideaNode.SelectNodes(nodes.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        if (redNodes != null)
                        {
                            foreach (HtmlNode redNode in redNodes)
                            {
                                if (!redList.Contains(redNode.InnerText))
                                    redList.Add(redNode.InnerText);
                            }
                        }
                        if (ideaRedNode != null)
                        {
                            foreach (HtmlNode ideaNode2 in ideaRedNode)
                            {
                                if (!redList.Contains(ideaNode2.InnerText))
                                    redList.Add(ideaNode2.InnerText);
                            }
                        }

                        info.rankPosition = curnode.StreamPosition;
                        info.RedWords = redList;
                        rankInfoSetRight.Add(info);
                    }
                    // Reached only after nodePath selected a collection, since a null collection
                    // continues past this line.
                    rightTemplateMatch = true;
                }
                if (rightTemplateMatch)
                    break;
            }
            if (!rightTemplateMatch)
            {
                rankInfoSetRight.Clear();
            }
            return rankInfoSetRight;
        }


        /// <summary>
        /// Assigns final sem types and positions. Afterwards semType &gt; 0 marks an ad, 0 marks an
        /// organic result, and -1 marks a duplicate that is excluded from the result.
        /// </summary>
        private ArrayList AnalyzeAll(ArrayList rankInfoSet)
        {
            // Running ad number used by the first numbering pass over the sorted list.
            int semPos = 0; //sem序号
            // Counted in list order before sorting, one per distinct ad title.
            int totalSem = 0; //sem总数

            int seoPos = 0; //seo序号 

            // Ad titles seen so far; the comparison uses the Title text before the quote removal
            // further down in the same loop.
            List<string> addedRankInfoList = new List<string>();
            // HTML offsets of organic entries already kept, used to reject a second organic entry
            // at the same offset and to resolve -2 entries later.
            List<long> addedOrgiPositionInfoList = new List<long>();

            //如果自然排名存在，根据自然排名在搜索结果中的位置，
            //将需要SEO的SEM但处于自然排名之上的数据的sem属性调整为follow(-1).
            long pos = -1;
            // pos is the position of the first organic entry in list order, or -1 if there is
            // none; in that case every repeated ad title is demoted.
            foreach (RankInfo t in rankInfoSet)
            {
                if (t.semType == 0)//判断每一条搜索结果的sem/访/自然属性，sem为0的是自然结果
                {
                    //若已存在自然搜索结果，则获取第一个自然结果的排名。
                    pos = t.rankPosition;
                    break;
                }
            }
            // Example: in list order [ad "A" at 100, organic at 500, ad "A" at 900], pos is 500;
            // the first "A" counts, totalSem becomes 1, and the second "A" has 900 > 500 and
            // becomes -1.
            foreach (RankInfo t in rankInfoSet)
            {
                
                if (t.semType > 0)//SEM/访对象
                {
                    //如果该SEM/访对象还未存在SEM列表中，则分析其title标题。
                    if(!addedRankInfoList.Contains(t.Title))
                    {
                        totalSem = totalSem + 1;
                        addedRankInfoList.Add(t.Title);
                    }
                    else
                    {
                        // A repeated ad title is demoted only when it appears after the first
                        // organic result; an earlier repeat is still counted as an ad.
                        if (t.rankPosition > pos)
                        {
                            t.semType = -1;
                        }
                    }
                }
                else
                {
                    //去掉那些明明是Sem/访，但未将其Sem/访属性获取(其属性值为-2)的
                    //这些个链接，其特征或属性值为-2
                    if (t.semType == -2)
                        continue;

                    // Two organic entries at the same HTML offset come from overlapping templates;
                    // only the first is kept.
                    if (addedOrgiPositionInfoList.Contains(t.rankPosition))
                    {
                        t.semType = -1;
                    }
                    else
                    {
                        addedOrgiPositionInfoList.Add(t.rankPosition);
                        // Every semType of 0 or below other than -2 reaches this branch, so a
                        // template value such as -3 becomes either organic (0) or a duplicate
                        // (-1).
                        t.semType = 0;
                    }
                }
                if (t.Title != null)
                {
                    t.Title = t.Title.Replace("\"", "");
                }
                if (t.Idea != null)
                {
                    t.Idea = t.Idea.Replace("\"", "");
                }
            }
            //继续处理在上一步中未被删掉的那些个Sem/访，相同的，如果其自然排名列表中已经存在，则将其删除
            //否则，将其sem属性设置为0.
            foreach (RankInfo t in rankInfoSet)
            {
                // -2 entries are resolved only after every organic offset is known: one that
                // shares an organic entry's offset becomes -1, and any other becomes organic.
                if (t.semType == -2)
                {
                    if (addedOrgiPositionInfoList.Contains(t.rankPosition))
                    {
                        t.semType = -1;
                    }
                    else
                    {
                        t.semType = 0;
                    }
                }
            }

            // The comparer argument presumably sorts by rankPosition so that numbering follows
            // page order; this is not shown here.
            rankInfoSet.Sort(new RankInfoComparer(1));
            // Example: sorted [ad, ad, organic, -1, organic] gives the ads semPos 1 and 2 and the
            // organic entries seoPos 1 and 2; entries of -1 are not touched by this loop.
            foreach (RankInfo t in rankInfoSet)
            {
                if (t.semType > 0)
                {
                    t.seoPos = 0;
                    // Every ad gets a running number here; types 4 and 1 are numbered again below.
                    t.semPos = semPos = semPos + 1;
                }
                else if (t.semType == 0)
                {
                    // seoPos follows sorted order, so it is the organic rank and ignores the ads
                    // in between.
                    t.seoPos = seoPos = seoPos + 1;
                    t.semPos = 0;
                }
            }
            foreach (RankInfo t in rankInfoSet)
            {
                // totalSem counts distinct ad titles, including ones that later became duplicates.
                t.semNum = totalSem;
                // Empty URLs are skipped, which also keeps the last-character index from being -1.
                if (t.url != "")
                {
                    // Removes a single trailing slash, so "a.com/" and "a.com" compare equal.
                    t.url = (t.url[t.url.Length - 1] == '/') ? t.url.Remove(t.url.Length - 1) : t.url;
                }
            }

            //将链接分布到左侧广告->自然搜索->右侧广告块
            ArrayList result = new ArrayList();
            // Output order is type-4 ads, then organic results, then type-1 ads. Ad numbering
            // continues across the two ad groups, so 3 type-4 ads mean the first type-1 ad is
            // numbered 4. Entries of other types are dropped.
            int leftCount = 0;
            // Type-4 ads are numbered from 1 in sorted order, replacing the semPos given above.
            foreach (RankInfo t in rankInfoSet)
            {
                if (t.semType == 4) 
                {
                    leftCount++;
                    t.semPos = leftCount;
                    result.Add(t);
                }
            }
            foreach (RankInfo t in rankInfoSet)
            {
                if (t.semType == 0)
                {
                    // Organic entries keep the seoPos assigned earlier; they are appended in
                    // sorted order between the two ad groups.
                    result.Add(t);
                }
            }
            foreach (RankInfo t in rankInfoSet)
            {
                if (t.semType == 1)
                {
                    leftCount++;
                    t.semPos = leftCount;
                    result.Add(t);
                }
            }
            // The result is a new list, but it holds the same RankInfo objects that the section
            // analyzers created, changed in place by this method.
            return result;
        }

        /// <summary>
        /// Splits a "{...},{...}" string into single objects, adds back the braces removed by the
        /// split, and strips font tags and backslashes.
        /// </summary>
        private static string[] dealInfo(string str)
        {
            // Example: "{a:1},{b:2},{c:3}" splits into "{a:1", "b:2" and "c:3}", and the brace
            // checks below restore "{a:1}", "{b:2}" and "{c:3}".
            string[] resStr = Regex.Split(str, "},{", RegexOptions.IgnoreCase);
            List<string> result = new List<string>();
            foreach (string s in resStr)
            {
                string res = s;
                // The checks look at the piece before any brace is added, so each piece gains at
                // most one opening and one closing brace.
                if (s.IndexOf("{") < 0)
                {
                    res = "{" + res;
                }
                if (s.IndexOf("}") < 0)
                {
                    res = res + "}";
                }
                // Only this exact opening tag text is removed; a font tag written with other
                // attributes or quoting stays in the string.
                res = res.Replace("<font color=#CC0000>", "");
                res = res.Replace("</font>", "");
                // Removes every backslash, including those that escape characters inside the
                // object text.
                res = res.Replace(@"\", "");
                result.Add(res);
                //要不就是没有头，只剩一个结尾"{}"，要不就是"{"+var"+"}",要么就是无头无尾的数据，所以只会出现一次
            }
            // An input without "},{" yields one element, wrapped in braces if either brace was
            // missing.
            return result.ToArray();
        }

    }
}
