/*
 * Downloads a Baidu mobile search results page for a keyword and turns its HTML into a list of
 * RankInfo records by matching XPath templates read from three XML files. Parse loads the page
 * with HtmlAgilityPack, runs the top, middle and down section parsers in that order on the same
 * document, appends their lists, and hands the combined list to AnalyzeAll for numbering. Each
 * section parser tries its templates in document order and limits its search to the first
 * containerPath found. It builds one record per node that a node entry's nodePath selects. The
 * parsers share a thread-static match flag, which each one resets on entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using CrawlerLibrary.TemPlates;
using CrawlerLibrary.Utility;
using HtmlAgilityPack;

namespace CrawlerLibrary.Common
{
    /// <summary>
    ///     百度搜索结果爬虫类
    /// </summary>
    public class BaiduMobileCrawler : ICrawler
    {
        /// <summary>
        /// Shared by all three section parsers of one thread and reset at the start of each one. It
        /// turns true once a template's nodePath finds result nodes, and that stops the search
        /// through further templates.
        /// </summary>
        [ThreadStatic]
        private static bool topContentTemplateMatch;
        /// <summary>
        /// Template documents loaded once by the static constructor and afterwards only read
        /// through XPath queries; every instance and every thread uses these same three objects.
        /// </summary>
        private static readonly XmlDocument topTemplateDoc;
        private static readonly XmlDocument middleTemplateDoc;
        private static readonly XmlDocument downTemplateDoc;

        /// <summary>
        /// Runs once, before the class is first used; if GetTempLate throws for any of the three
        /// files, the type initializer fails and every later use of the class throws
        /// TypeInitializationException.
        /// </summary>
        static BaiduMobileCrawler()
        {
            var tempLateHelper = new TemplateHelper();
            topTemplateDoc = tempLateHelper.GetTempLate("mobileTopTemplate.xml");
            middleTemplateDoc = tempLateHelper.GetTempLate("mobileMiddleTemplate.xml");
            downTemplateDoc = tempLateHelper.GetTempLate("mobileDownTemplate.xml");
        }

        #region ICrawler 成员

        /// <summary>
        /// Only downloads: it returns the raw page text without parsing it, so callers pass the
        /// result to Parse themselves. The request goes through UtilHelper.DownloadMobile with the
        /// keyword's MyProxy value and the utf-8 charset, and whatever that helper returns is
        /// passed straight back.
        /// </summary>
        public string Crawl(Keyword kw)
        {
            

            var utilHelper = new UtilHelper();
            const string charset = "utf-8";
            var searchURL         = "";
            // The keyword is percent-encoded from its GB2312 bytes: ASCII letters and digits stay
            // as they are, a space becomes '+', and a Chinese character in GB2312 becomes two %XX
            // escapes because it takes two bytes in that encoding.
            searchURL = string.Format("http://m.baidu.com/s?word={0}&tn=iphone", HttpUtility.UrlEncode(kw.KwName, System.Text.Encoding.GetEncoding("GB2312")));
            string pageContent = utilHelper.DownloadMobile(searchURL, charset, kw.MyProxy);
            return pageContent;
        }

        /// <summary>
        /// Returns string.Empty for every keyword and page number; passed on to Parse, that empty
        /// string yields a null result.
        /// </summary>
        public string Crawl(Keyword kw, int pageNo)
        {
            return string.Empty;
        }

        /// <summary>
        /// Likewise returns string.Empty for every input, without making any request.
        /// </summary>
        public string CrawlWithCookie(Keyword kw, int pageNo)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns null for a null or empty page, otherwise a KeywordResult whose RankInfoSet lists
        /// top results first, then middle, then down, each in the order its template selected them.
        /// Any exception from the section parsers or AnalyzeAll, such as a missing template element
        /// or attribute or an invalid XPath, is replaced by one Exception with a fixed message and
        /// no inner exception, so callers cannot tell which step failed.
        /// </summary>
        public KeywordResult Parse(string html)
        {
            if (string.IsNullOrEmpty(html))
                return null;
            var keyWordRst = new KeywordResult();
            // An ArrayList because AnalyzeAll takes and returns one; it only ever receives
            // RankInfo objects, which is what lets the Cast at the end succeed.
            var totalRankInfo = new ArrayList();
            var doc = new HtmlDocument();
            // The same HtmlDocument is passed to all three sections, so an idea node that one
            // section removes from a title is already gone when the next section queries the page.
            doc.LoadHtml(html);

            //根据模板解析网页内容
            try
            {
                //解析top排名
                totalRankInfo.AddRange(AnalyzeTop(doc));
                //解析left排名
                totalRankInfo.AddRange(AnalyzeMiddle(doc));
                //解析网页bottom排名
                totalRankInfo.AddRange(AnalyzeDown(doc));
                //对所有排名信息进行统一分析
                totalRankInfo=AnalyzeAll(totalRankInfo);
            }
            catch (Exception)
            {
                throw new Exception("解析网页出错：未获取对应的网页节点.");
            }
            // Converts to the typed list the result exposes, keeping the order in which the
            // records were appended.
            keyWordRst.RankInfoSet = totalRankInfo.Cast<RankInfo>().ToList();
            return keyWordRst;
        }

        #endregion

        /// <summary>
        ///     解析网页Top部分的排名信息
        /// </summary>
        /// <param name="doc">解析时使用的html文档</param>
        /// <returns>解析得到的排名信息列表</returns>
        private List<RankInfo> AnalyzeTop(HtmlDocument doc)
        {
            // Reset first: the flag is thread-static and shared with the other two sections, so a
            // true value left by an earlier call on this thread would end the template loop after
            // the first template whose container is found.
            topContentTemplateMatch = false;
            var topRankData = new List<RankInfo>();
            //获取mobileTopTemplate.xml中的所有模板并依次匹配
            XmlNodeList templateNodes = topTemplateDoc.SelectNodes("//template");
            // Templates are tried in the order they appear in the file; the first one whose node
            // entries select results is the only one whose records are returned, and templates
            // after it are not looked at.
            foreach (XmlNode node in templateNodes)
            {
                //获取一个模板文档的主容器节点的所有ContainerPath路径
                XmlNodeList containerPaths = node.SelectNodes("./containerPath");

                //定义html的主容器节点
                HtmlNode containerHtmlNode = null;
                // containerPath elements are alternatives: each is an XPath tried from the
                // document root, and the first that finds a node becomes the scope for every
                // nodePath of this template. With no containerPath, or none matching, the template
                // is skipped.
                foreach (XmlNode containNode in containerPaths)
                {
                    containerHtmlNode = doc.DocumentNode.SelectSingleNode(containNode.InnerText);
                    if (containerHtmlNode != null)
                        break;
                }
                //如果没有找到主容器节点，继续符合模板条件是放弃
                if (containerHtmlNode == null)
                    continue;

                //获取模板文档子节点集
                XmlNodeList subNodes = node.SelectNodes("./node");
                // Each node entry describes one kind of result block with its own nodePath,
                // fallback paths and semType; all entries of a matched template add their records,
                // in entry order.
                foreach (XmlNode node1 in subNodes)
                {
                    // Ordered fallback lists rebuilt for each entry; each needs at least one path,
                    // because the do-while loops below read index 0 before checking the count, and
                    // an empty list throws ArgumentOutOfRangeException.
                    var titlePaths = new List<string>();
                    var ideaPaths = new List<string>();
                    var urlPaths = new List<string>();
                    XmlNodeList titlePathList = node1.SelectNodes("./title/titlePath");
                    XmlNodeList ideaPathList = node1.SelectNodes("./idea/ideaPath");
                    XmlNodeList urlPathList = node1.SelectNodes("./url/urlPath");


                    foreach (XmlNode titlePathNode in titlePathList)
                    {
                        titlePaths.Add(titlePathNode.InnerText);
                    }

                    foreach (XmlNode ideaPathNode in ideaPathList)
                    {
                        ideaPaths.Add(ideaPathNode.InnerText);
                    }

                    foreach (XmlNode urlPathNode in urlPathList)
                    {
                        urlPaths.Add(urlPathNode.InnerText);
                    }
                    //定义正则判断路径
                    string nodePath = node1.SelectSingleNode("./nodePath").InnerText;

                    //在模板容器中查找celement节点
                    HtmlNodeCollection resultNodes = containerHtmlNode.SelectNodes(nodePath);
                    // HtmlAgilityPack returns null rather than an empty collection when the XPath
                    // matches nothing; such an entry adds no records and does not set the match
                    // flag.
                    if (resultNodes == null)
                        continue;
                    int i = 0;

                    //依次读取celement节点  获取网页结果信息
                    foreach (HtmlNode Node in resultNodes)
                    {
                        i++;
                        var rankinfo = new RankInfo();
                        var redWordbuff = new List<string>();
                        // Copied from the node entry to each record; AnalyzeAll later numbers
                        // records by whether this value is above zero or exactly zero. A missing
                        // attribute throws NullReferenceException and a non-numeric one
                        // FormatException, both surfacing as Parse's fixed error.
                        rankinfo.semType = Convert.ToInt32(node1.Attributes["semType"].Value);
                        // Placeholder; AnalyzeAll assigns the final seoPos.
                        rankinfo.seoPos = 0;

                        ////获取网页标题
                        HtmlNode titleNode;
                        int index = 0;
                        // Tries each title path in turn and stops at the first hit. With paths [A,
                        // B], if A finds nothing B is tried; if B also finds nothing, index
                        // reaches 2, the loop ends and titleNode stays null.
                        do
                        {
                            // Evaluated with the result node as context; by XPath rules a path
                            // starting with '//' would still search the whole page rather than
                            // this result.
                            titleNode = Node.SelectSingleNode(titlePaths[index]);
                            index++;
                        } while (titleNode == null && index < titlePaths.Count);

                        ////获取网页意见描述
                        index = 0;
                        HtmlNode ideaNode;
                        // Same first-hit fallback search, over the idea paths.
                        do
                        {
                            ideaNode = Node.SelectSingleNode(ideaPaths[index]);
                            index++;
                        } while (ideaNode == null && index < ideaPaths.Count);

                        ////获取除网站地址
                        index = 0;
                        HtmlNode urlPathNode;
                        // Same fallback search over the url paths; the url is taken from the found
                        // node's text, not from an href attribute.
                        do
                        {
                            urlPathNode = Node.SelectSingleNode(urlPaths[index]);
                            index++;
                        } while (urlPathNode == null && index < urlPaths.Count);
                        // With no url node the url becomes empty; the cleanup below keeps it empty
                        // and AnalyzeAll leaves it alone.
                        if (urlPathNode != null)
                        {
                            rankinfo.url = urlPathNode.InnerText;
                        }
                        else
                        {
                            rankinfo.url = "";
                        }
                        // Cleanup order matters: trim, turn the two entities into characters, then
                        // keep the first whitespace-separated token.
                        rankinfo.url = rankinfo.url.Trim();
                        // "&nbsp;" becomes a space so that the whitespace split below also cuts
                        // there.
                        rankinfo.url = rankinfo.url.Replace("&nbsp;", " ");
                        // Runs after the &nbsp; replacement, so the text '&amp;nbsp;' ends up as
                        // '&nbsp;' and is not cut at that point.
                        rankinfo.url = rankinfo.url.Replace("&amp;", "&");
                        // Split() with no arguments splits on any whitespace, and [0] keeps the
                        // text before the first break: 'A&nbsp;B' became 'A B' above and now
                        // becomes 'A'. An empty url splits into one empty string, so [0] still
                        // returns ''.
                        rankinfo.url = rankinfo.url.Split()[0];

                        // Idea is assigned only inside this branch; with no title node a found
                        // idea node is not recorded, and Idea keeps the value RankInfo starts
                        // with.
                        if (titleNode != null)
                        {
                            if (ideaNode != null)
                            {
                                // The idea text is read before the node is removed, so Idea keeps
                                // it whether or not removal follows.
                                rankinfo.Idea = ideaNode.InnerText;
                                // Only in this section does the title element's removeidea
                                // attribute control removal, and it must exist whenever an idea
                                // node is found. Removing detaches the idea from the loaded page,
                                // so the title's InnerText no longer includes it and later
                                // sections querying the same document will not find it.
                                if (node1.SelectSingleNode("./title").Attributes["removeidea"].Value.Equals("true"))
                                {
                                    titleNode.RemoveChild(ideaNode);
                                }

                            }
                            else
                            {
                                rankinfo.Idea = "";
                            }
                            rankinfo.Title = titleNode.InnerText;
                        }
                        else
                        {
                            rankinfo.Title = "";
                        }

                        //获取网站域名地址
                        try
                        {
                            // Exceptions from GetHostName are caught so one bad url does not abort
                            // the page; webName then holds a fixed fallback text instead of a
                            // host.
                            rankinfo.webName = UtilHelper.GetHostName(rankinfo.url);
                        }
                        catch (Exception)
                        {
                            rankinfo.webName = "无效的uri，无法分析的域名";
                        }
                        //获取标题和意见中红色关键字
                        HtmlNodeCollection titleNodeCollection = null;
                        // The red attributes of the title and idea template elements are XPaths
                        // evaluated inside the found nodes; each must be present whenever its node
                        // was found.
                        if (titleNode != null)
                        {
                            titleNodeCollection = titleNode.SelectNodes(node1.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        HtmlNodeCollection ideaNodeCollection = null;
                        if (ideaNode != null)
                        {
                            ideaNodeCollection = ideaNode.SelectNodes(node1.SelectSingleNode("./idea").Attributes["red"].Value);
                        }
                        // Collects matched texts without duplicates, title first and then idea:
                        // title words [a, b] and idea words [b, c] give [a, b, c].
                        if (titleNodeCollection != null)
                        {
                            foreach (HtmlNode TNode in titleNodeCollection)
                            {
                                if (!redWordbuff.Contains(TNode.InnerText))
                                    redWordbuff.Add(TNode.InnerText);
                            }
                        }
                        if (ideaNodeCollection != null)
                        {
                            foreach (HtmlNode TNode in ideaNodeCollection)
                            {
                                if (!redWordbuff.Contains(TNode.InnerText))
                                    redWordbuff.Add(TNode.InnerText);
                            }
                        }
                        // StreamPosition is the node's character offset in the original HTML text,
                        // so rankPosition records where the result sits in the page source rather
                        // than its ordinal.
                        rankinfo.rankPosition = Node.StreamPosition;

                        rankinfo.RedWords = redWordbuff;


                        topRankData.Add(rankinfo);

                    }

                    // Set after this entry's nodes are processed; the remaining node entries of
                    // the same template still run before the loop over templates stops.
                    topContentTemplateMatch = true; //匹配模板

                }
                if (topContentTemplateMatch)
                    break;
            }

            // With no matching template the section returns an empty list, never null, so Parse's
            // AddRange always receives a list.
            if (!topContentTemplateMatch)
                topRankData.Clear();
            return topRankData;
        }

        /// <summary>
        ///     解析网页中间部分的排名信息
        /// </summary>
        /// <param name="doc">解析时使用的html文档</param>
        /// <returns>解析得到的排名信息列表</returns>
        private List<RankInfo> AnalyzeMiddle(HtmlDocument doc)
        {
            // Same reset as in AnalyzeTop; the top section may have left the flag true on this
            // thread.
            topContentTemplateMatch = false;
            var middleRankData = new List<RankInfo>();

            //获取mobileMiddleTemplate.xml中的所有模板并依次匹配
            XmlNodeList templateNodes = middleTemplateDoc.SelectNodes("//template");
            // Same template walk as AnalyzeTop, over the middle templates; the first template
            // whose node entries select results ends it.
            foreach (XmlNode node in templateNodes)
            {
                //获取一个模板文档的主容器节点的所有ContainerPath路径
                XmlNodeList containerPaths = node.SelectNodes("./containerPath");

                //定义html的主容器节点
                HtmlNode containerHtmlNode = null;
                // The first containerPath that resolves from the document root scopes the
                // nodePaths; the template is skipped when none does.
                foreach (XmlNode containNode in containerPaths)
                {
                    containerHtmlNode = doc.DocumentNode.SelectSingleNode(containNode.InnerText);
                    if (containerHtmlNode != null)
                        break;
                }

                //如果没有找到主容器节点，继续符合模板条件是放弃
                if (containerHtmlNode == null)
                    continue;

                //获取模板文档子节点集
                XmlNodeList subNodes = node.SelectNodes("./node");
                foreach (XmlNode node1 in subNodes)
                {
                    // Each path list needs at least one entry, since the do-while loops read index
                    // 0 before checking the count.
                    var titlePaths = new List<string>();
                    var ideaPaths = new List<string>();
                    var urlPaths = new List<string>();
                    XmlNodeList titlePathList = node1.SelectNodes("./title/titlePath");
                    XmlNodeList ideaPathList = node1.SelectNodes("./idea/ideaPath");
                    XmlNodeList urlPathList = node1.SelectNodes("./url/urlPath");


                    foreach (XmlNode titlePathNode in titlePathList)
                    {
                        titlePaths.Add(titlePathNode.InnerText);
                    }

                    foreach (XmlNode ideaPathNode in ideaPathList)
                    {
                        ideaPaths.Add(ideaPathNode.InnerText);
                    }

                    foreach (XmlNode urlPathNode in urlPathList)
                    {
                        urlPaths.Add(urlPathNode.InnerText);
                    }
                    //定义正则判断路径
                    string nodePath = node1.SelectSingleNode("./nodePath").InnerText;

                    //在模板容器中查找celement节点
                    HtmlNodeCollection resultNodes = containerHtmlNode.SelectNodes(nodePath);
                    // No matching nodes: the entry is skipped and does not count as a match.
                    if (resultNodes == null)
                        continue;
                    int i = 0;
                    //依次读取celement节点  获取网页结果信息
                    foreach (HtmlNode Node in resultNodes)
                    {
                        i++;
                        var rankinfo = new RankInfo();
                        var redWordbuff = new List<string>();
                        // semType from the node entry drives AnalyzeAll's numbering; a missing or
                        // non-numeric attribute throws and ends the whole parse.
                        rankinfo.semType = Convert.ToInt32(node1.Attributes["semType"].Value);
                        rankinfo.seoPos = 0;
                        ////获取网页标题
                        HtmlNode titleNode;
                        int index = 0;
                        // First title path that finds a node wins; if every path fails, titleNode
                        // is null.
                        do
                        {
                            titleNode = Node.SelectSingleNode(titlePaths[index]);
                            index++;
                        } while (titleNode == null && index < titlePaths.Count);

                        ////获取网页意见描述
                        index = 0;
                        HtmlNode ideaNode;
                        do
                        {
                            ideaNode = Node.SelectSingleNode(ideaPaths[index]);
                            index++;
                        } while (ideaNode == null && index < ideaPaths.Count);

                        ////获取除网站地址
                        index = 0;
                        HtmlNode urlPathNode;
                        do
                        {
                            urlPathNode = Node.SelectSingleNode(urlPaths[index]);
                            index++;
                        } while (urlPathNode == null && index < urlPaths.Count);
                        if (urlPathNode != null)
                        {
                            rankinfo.url = urlPathNode.InnerText;
                        }
                        else
                        {
                            rankinfo.url = "";
                        }
                        // Same url cleanup as the top section: trim, replace the two entities,
                        // then keep the first whitespace-separated token.
                        rankinfo.url = rankinfo.url.Trim();
                        rankinfo.url = rankinfo.url.Replace("&nbsp;", " ");
                        rankinfo.url = rankinfo.url.Replace("&amp;", "&");
                        rankinfo.url = rankinfo.url.Split()[0];

                        if (titleNode != null)
                        {
                            if (ideaNode != null)
                            {
                                rankinfo.Idea = ideaNode.InnerText;
                                // Unlike the top section there is no removeidea check: a found
                                // idea is always detached from the title, and so from the shared
                                // document, before the title text is read.
                                titleNode.RemoveChild(ideaNode);
                            }
                            else
                            {
                                rankinfo.Idea = "";
                            }
                            // Removes every occurrence of the literal text &#160 from the title
                            // text.
                            rankinfo.Title = titleNode.InnerText.Replace("&#160", "");
                        }
                        else
                        {
                            rankinfo.Title = "";
                        }
                        //获取网站域名地址
                        try
                        {
                            // A url that GetHostName rejects gets the fixed fallback text instead
                            // of a host.
                            rankinfo.webName = UtilHelper.GetHostName(rankinfo.url);
                        }
                        catch (Exception)
                        {
                            rankinfo.webName = "无效的uri，无法分析的域名";
                        }
                        //获取标题和意见中红色关键字
                        HtmlNodeCollection titleNodeCollection = null;
                        if (titleNode != null)
                        {
                            // The title element's red XPath must exist whenever a title node was
                            // found.
                            titleNodeCollection = titleNode.SelectNodes(node1.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        HtmlNodeCollection ideaNodeCollection = null;
                        if (ideaNode != null)
                        {
                            ideaNodeCollection = ideaNode.SelectNodes(node1.SelectSingleNode("./idea").Attributes["red"].Value);
                        }
                        if (titleNodeCollection != null)
                        {
                            // Merges title then idea red words, skipping repeats.
                            foreach (HtmlNode TNode in titleNodeCollection)
                            {
                                if (!redWordbuff.Contains(TNode.InnerText))
                                    redWordbuff.Add(TNode.InnerText);
                            }
                        }
                        if (ideaNodeCollection != null)
                        {
                            foreach (HtmlNode TNode in ideaNodeCollection)
                            {
                                if (!redWordbuff.Contains(TNode.InnerText))
                                    redWordbuff.Add(TNode.InnerText);
                            }
                        }
                        // Source-text offset of the result node, as in the top section.
                        rankinfo.rankPosition = Node.StreamPosition;
                        rankinfo.RedWords = redWordbuff;
                        middleRankData.Add(rankinfo);
                    }

                    // Marks this template as matched; its other node entries still run before the
                    // template loop stops.
                    topContentTemplateMatch = true; //匹配模板

                }
                if (topContentTemplateMatch)
                    break;
            }

            // No template matched: an empty list is returned.
            if (!topContentTemplateMatch)
                middleRankData.Clear();
            return middleRankData;
        }

        /// <summary>
        ///     解析网页Bottom部分的排名信息
        /// </summary>
        /// <param name="doc">解析时使用的html文档</param>
        /// <returns>解析得到的排名信息列表</returns>
        private List<RankInfo> AnalyzeDown(HtmlDocument doc)
        {
            // Reset so the middle section's outcome does not cut this template search short.
            topContentTemplateMatch = false;
            var downRankData = new List<RankInfo>();
            //获取mobileDownTemplate.xml中的所有模板并依次匹配
            XmlNodeList templateNodes = downTemplateDoc.SelectNodes("//template");
            // Walk over the down templates, in the same steps as the middle section.
            foreach (XmlNode node in templateNodes)
            {
                //获取一个模板文档的主容器节点的所有ContainerPath路径
                XmlNodeList containerPaths = node.SelectNodes("./containerPath");

                //定义html的主容器节点
                HtmlNode containerHtmlNode = null;
                foreach (XmlNode containNode in containerPaths)
                {
                    // The first containerPath that finds a node from the document root is used;
                    // none found means the template is skipped.
                    containerHtmlNode = doc.DocumentNode.SelectSingleNode(containNode.InnerText);
                    if (containerHtmlNode != null)
                        break;
                }
                //如果没有找到主容器节点，继续符合模板条件是放弃
                if (containerHtmlNode == null)
                    continue;

                //获取模板文档子节点集
                XmlNodeList subNodes = node.SelectNodes("./node");
                foreach (XmlNode node1 in subNodes)
                {
                    // Non-empty path lists are required by the do-while lookups below.
                    var titlePaths = new List<string>();
                    var ideaPaths = new List<string>();
                    var urlPaths = new List<string>();
                    XmlNodeList titlePathList = node1.SelectNodes("./title/titlePath");
                    XmlNodeList ideaPathList = node1.SelectNodes("./idea/ideaPath");
                    XmlNodeList urlPathList = node1.SelectNodes("./url/urlPath");


                    foreach (XmlNode titlePathNode in titlePathList)
                    {
                        titlePaths.Add(titlePathNode.InnerText);
                    }

                    foreach (XmlNode ideaPathNode in ideaPathList)
                    {
                        ideaPaths.Add(ideaPathNode.InnerText);
                    }

                    foreach (XmlNode urlPathNode in urlPathList)
                    {
                        urlPaths.Add(urlPathNode.InnerText);
                    }
                    //定义正则判断路径
                    string nodePath = node1.SelectSingleNode("./nodePath").InnerText;

                    //在模板容器中查找celement节点
                    HtmlNodeCollection resultNodes = containerHtmlNode.SelectNodes(nodePath);
                    // An entry whose nodePath matches nothing adds no records and does not mark
                    // the template as matched.
                    if (resultNodes == null)
                        continue;
                    int i = 0;

                    //依次读取celement节点  获取网页结果信息
                    foreach (HtmlNode Node in resultNodes)
                    {
                        i++;
                        var rankinfo = new RankInfo();
                        var redWordbuff = new List<string>();
                        // A missing or non-numeric semType attribute throws and ends the whole
                        // parse.
                        rankinfo.semType = Convert.ToInt32(node1.Attributes["semType"].Value);
                        rankinfo.seoPos = 0;
                        ////获取网页标题
                        HtmlNode titleNode;
                        int index = 0;
                        // First-hit fallback over the title paths; titleNode stays null if all
                        // fail.
                        do
                        {
                            titleNode = Node.SelectSingleNode(titlePaths[index]);
                            index++;
                        } while (titleNode == null && index < titlePaths.Count);

                        ////获取网页意见描述
                        index = 0;
                        HtmlNode ideaNode;
                        do
                        {
                            ideaNode = Node.SelectSingleNode(ideaPaths[index]);
                            index++;
                        } while (ideaNode == null && index < ideaPaths.Count);

                        ////获取除网站地址
                        index = 0;
                        HtmlNode urlPathNode;
                        do
                        {
                            urlPathNode = Node.SelectSingleNode(urlPaths[index]);
                            index++;
                        } while (urlPathNode == null && index < urlPaths.Count);
                        // No url node found gives an empty url.
                        if (urlPathNode != null)
                        {
                            rankinfo.url = urlPathNode.InnerText;
                        }
                        else
                        {
                            rankinfo.url = "";
                        }
                        // Url cleanup identical to the other sections.
                        rankinfo.url = rankinfo.url.Trim();
                        rankinfo.url = rankinfo.url.Replace("&nbsp;", " ");
                        rankinfo.url = rankinfo.url.Replace("&amp;", "&");
                        rankinfo.url = rankinfo.url.Split()[0];

                        if (titleNode != null)
                        {
                            if (ideaNode != null)
                            {
                                rankinfo.Idea = ideaNode.InnerText;
                                // The idea node is always detached here, as in the middle section,
                                // so the title text excludes it.
                                titleNode.RemoveChild(ideaNode);
                            }
                            else
                            {
                                rankinfo.Idea = "";
                            }
                            rankinfo.Title = titleNode.InnerText;
                        }
                        else
                        {
                            rankinfo.Title = "";
                        }

                        //获取网站域名地址
                        try
                        {
                            // Failure to get a host gives the fixed fallback text.
                            rankinfo.webName = UtilHelper.GetHostName(rankinfo.url);
                        }
                        catch (Exception)
                        {
                            rankinfo.webName = "无效的uri，无法分析的域名";
                        }
                        //获取标题和意见中红色关键字
                        HtmlNodeCollection titleNodeCollection = null;
                        if (titleNode != null)
                        {
                            titleNodeCollection = titleNode.SelectNodes(node1.SelectSingleNode("./title").Attributes["red"].Value);
                        }
                        HtmlNodeCollection ideaNodeCollection = null;
                        if (ideaNode != null)
                        {
                            ideaNodeCollection = ideaNode.SelectNodes(node1.SelectSingleNode("./idea").Attributes["red"].Value);
                        }
                        // Title red words first, then idea red words, with repeats skipped.
                        if (titleNodeCollection != null)
                        {
                            foreach (HtmlNode TNode in titleNodeCollection)
                            {
                                if (!redWordbuff.Contains(TNode.InnerText))
                                    redWordbuff.Add(TNode.InnerText);
                            }
                        }
                        if (ideaNodeCollection != null)
                        {
                            foreach (HtmlNode TNode in ideaNodeCollection)
                            {
                                if (!redWordbuff.Contains(TNode.InnerText))
                                    redWordbuff.Add(TNode.InnerText);
                            }
                        }
                        // Offset of the node in the HTML source.
                        rankinfo.rankPosition = Node.StreamPosition;

                        rankinfo.RedWords = redWordbuff;


                        downRankData.Add(rankinfo);

                    }
                    // Marks this template as matched once an entry returned a collection.
                    topContentTemplateMatch = true; //匹配模板
                }
                if (topContentTemplateMatch)
                    break;
            }
            // No template matched: an empty list is returned.
            if (!topContentTemplateMatch)
                downRankData.Clear();
            return downRankData;
        }

        /// <summary>
        /// Numbers the combined list in place and returns the same ArrayList. The first pass walks
        /// records in list order, so top results are counted before middle and down: semType above
        /// zero gets the next semPos and seoPos 0, semType 0 gets the next seoPos and semPos 0, and
        /// a negative semType is left as the parser set it. Example: semTypes [1, 0, 2, 0] give
        /// semPos [1, 0, 2, 0] and seoPos [0, 1, 0, 2].
        /// </summary>
        private ArrayList AnalyzeAll(ArrayList rankInfoSet)
        {
            // Running counters; after the first pass semPos equals how many records had semType
            // above zero.
            int semPos = 0;
            int semNum = 0;
            int seoPos = 0;
            foreach (RankInfo t in rankInfoSet)
            {
                if (t.semType > 0)
                {
                    t.seoPos = 0;
                    t.semPos = ++semPos;
                }
                else if (t.semType == 0)
                {
                    t.seoPos = ++seoPos;
                    t.semPos = 0;
                }
            }

            // Second pass, run only after counting is finished, because semNum needs the final
            // semPos total.
            foreach (RankInfo t in rankInfoSet)
            {
                // Every record gets the same total: in the example above, semNum is 2 for all four
                // records.
                t.semNum = semPos;
                // Empty urls are skipped, since indexing the last character of an empty string
                // would throw.
                if (t.url != "")
                {
                    // Drops one trailing slash only: 'a/b/' becomes 'a/b', while 'a/b//' becomes
                    // 'a/b/'.
                    t.url = t.url[t.url.Length - 1] == '/' ? t.url.Remove(t.url.Length - 1) : t.url;
                }
            }
            return rankInfoSet;
        }
    }
}
