/*
 * Builds a Sogou web-search URL for a keyword and page number, downloads it with one of five
 * UtilHelper download methods, and turns a returned result page into a KeywordResult. A rotating
 * counter shared across the process picks the download method. Parse loads the HTML once into an
 * HtmlAgilityPack document and hands that same document to each region parser in turn: header
 * total, top ads, middle results, lower sponsored ads, right column, then the footer page count.
 * The region lists are joined in that order, and AnalyzeAll numbers paid and natural entries from
 * that order and strips marker comments. AnalyzeLeft and AnalyzeDownLeft delete nodes from the
 * shared document while they read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using HtmlAgilityPack;
using System.Collections;
using System.Text.RegularExpressions;
using CrawlerLibrary.Utility;


namespace CrawlerLibrary.Common
{
    /// <summary>
    /// Fetches and parses Sogou result pages for one keyword.
    /// </summary>
    public class SogouCrawler : ICrawler
    {
        /// <summary>
        /// Static, so the request counter and the download-method selector are shared by every
        /// instance in the process.
        /// </summary>
        static int count = 0;
        /// <summary>
        /// Index of the download method Crawl uses, from 0 to 4. It advances once each time count
        /// passes 5 and wraps from 5 back to 0.
        /// </summary>
        static int flag = 0;

        /// <summary>
        /// Fetches the first page.
        /// </summary>
        public String Crawl(Keyword kw)
        {
            // The two-argument overload keeps the page parameter only for values of 1 or more, so
            // on this path the URL always carries "&page=1".
            return Crawl(kw, 1);
        }

        /// <summary>
        /// 抓取搜狗相关关键词的抓取
        /// </summary>
        /// <param name="kw"></param>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public String Crawl(Keyword kw, int pageNo)
        {

            // The same charset goes to whichever download method the rotation picks, so all five
            // read the response the same way.
            string charSet = "utf-8";
            string url = string.Empty;

            // Counter for rotating the download method.
            count++;
            // A page number below 1 drops the page parameter from the URL.
            if (pageNo < 1)
            {
                // The keyword is percent-encoded as GB2312, while the response is read as utf-8.
                url = string.Format(@"http://www.sogou.com/web?query={0}",
                                    HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")));

            }
            else
            {
                // pageNo is written into the query unchanged, and no upper bound is checked here.
                url = string.Format(@"http://www.sogou.com/web?query={0}&page={1}",
                                HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")), pageNo);
            }

            // Each call raises count. When it passes 5, count resets and flag moves on, cycling
            // 0..4. Calls 1-5 use flag 0, calls 6-11 use flag 1, calls 12-17 use flag 2, and so
            // on.
            if (count > 5)
            {
                // Resetting to 0 rather than 1 is why each later method gets six calls, not five:
                // the call that triggers the reset is already the first call of the new method.
                count = 0;
                flag++;
                // After flag 4 (calls 24-29), the wrap sends call 30 back to flag 0. From then on
                // every method, flag 0 included, gets six consecutive calls per round.
                if (flag == 5)
                    flag = 0;
            }
            // count was raised at the start of the call, so a download that fails still moves the
            // rotation on for the next call.
            if (flag == 0)
                return UtilHelper.DownloadSoGouFF(url, charSet, kw.MyProxy);
            else if (flag == 1)
                return UtilHelper.DownloadSoGouIE(url, charSet, kw.MyProxy);
            else if (flag == 2)
                return UtilHelper.DownloadSoGouCR(url, charSet, kw.MyProxy);
            else if (flag == 3)
                return UtilHelper.DownloadSoGouAY(url, charSet, kw.MyProxy);
            else
                return UtilHelper.DownloadSoGouSG(url, charSet, kw.MyProxy);

        }

        /// <summary>
        /// Returns an empty string for any input.
        /// </summary>
        public string CrawlWithCookie(Keyword kw, int pageNo)
        {
            // Neither argument is read and no request is sent.
            return string.Empty;
        }

        /// <summary>
        /// Parses one result page into totals and ranked entries. Null or empty HTML returns null.
        /// </summary>
        public KeywordResult Parse(string html)
        {
            // An empty page returns null instead of throwing, so callers have to tell a null
            // result apart from the exceptions below.
            if (string.IsNullOrEmpty(html)) return null;

            // The page asks for a verification code, so the results cannot be parsed.
            if (html.Contains("请您输入验证码"))
            {
                // This check runs before the try block, so this message reaches the caller as it
                // is and is not replaced by the generic parse error.
                throw new Exception("访问过于频繁，输入验证码");
            }

            // Both totals stay 0 when their page elements are missing.
            int totalResults = 0;
            int totalPages = 0;
            KeywordResult kwRst = new KeywordResult();
            // An untyped list that only ever receives RankInfo objects. It is later reassigned to
            // AnalyzeAll's return value, which is this same list after numbering.
            ArrayList rankInfoSet = new ArrayList();

            HtmlDocument doc = new HtmlDocument();
            // One document object serves every analyzer below, including the two that remove nodes
            // from it.
            doc.LoadHtml(html);
            // The order of these steps is the order of entries in the list. AnalyzeAll numbers
            // positions from it: top ads, middle results, lower ads, then the right column.
            try
            {
                // 解析Haeder
                totalResults = this.AnalyzeHeader(doc);
                // 解析Left
                rankInfoSet.AddRange(this.AnalyzeLeft(doc));
                // 解析Miiddle
                rankInfoSet.AddRange(this.AnalyzeMiddle(doc));
                // 解析DownLeft
                rankInfoSet.AddRange(this.AnalyzeDownLeft(doc));
                // 解析Right
                rankInfoSet.AddRange(this.AnalyzeRight(doc));
                // 解析GneralResult
                totalPages = this.AnalyzeFooter(doc);
                // 解析Position
                rankInfoSet = this.AnalyzeAll(rankInfoSet);
            }
            catch (Exception e)
            {
                // Any failure in the steps above is reported with this single message.
                throw new Exception("解析网页出错：未获取对应的网页节点.");
            }

            // Reached only if every step in the try block succeeded. A failure anywhere discards
            // the entries already collected.
            kwRst.TotalPages = totalPages;
            kwRst.TotalResults = totalResults;
            // Every element added above is a RankInfo, so the cast cannot fail on this list.
            kwRst.RankInfoSet = rankInfoSet.Cast<RankInfo>().ToList();

            // TotalPages is 0 or 10, TotalResults is 0 when unreadable, and the ranked list may be
            // empty but is not null.
            return kwRst;
        }

        /// <summary>
        /// 解析页头
        /// </summary>
        /// <param name="doc">sougou页面</param>
        /// <returns></returns>
        private int AnalyzeHeader(HtmlDocument doc)
        {
            // Stays 0 when the span is missing or its text does not parse as an int.
            int totalResult = 0;
            //找出出totalResult
            HtmlNode header = doc.DocumentNode.SelectSingleNode("//span[@id='scd_num']");
            // If the span text is empty or only a full-width comma, Split with RemoveEmptyEntries
            // returns no parts. The [0] below then throws, and Parse reports that as its generic
            // parse error.
            if (header != null)
            {
                // Example: "找到相关网页约1,234,000篇，用时…". Splitting on the full-width comma keeps the
                // text before it. Stripping the prefix, "篇" and the ASCII thousands commas leaves
                // "1234000".
                string strToTal = header.InnerText;
                //传一个分割参数{“，”}【剔除最后一个字符“，”后面的字符】，取分割后得到的字符串数组的第【0】个[部分]
                strToTal = strToTal.Split(new string[] { "，" }, StringSplitOptions.RemoveEmptyEntries)[0];
                strToTal = strToTal.Replace("找到相关网页约", "");
                strToTal = strToTal.Replace("篇", "");
                // This is the ASCII comma used as a thousands separator, not the full-width one
                // split on above.
                strToTal = strToTal.Replace(",", "");
                // TryParse sets totalResult to 0 on failure, for example when other text is left
                // over or the number is too large for int.
                int.TryParse(strToTal, out totalResult);
            }
            return totalResult;
        }

        /// <summary>
        /// 解析页尾
        /// </summary>
        /// <param name="doc">sougou页面</param>
        /// <returns></returns>
        private int AnalyzeFooter(HtmlDocument doc)
        {
            //##############
            //### 计算总页码 
            //##############
            int totalPages = 0;
            //找到底部的table
            HtmlNode footer = doc.DocumentNode.SelectSingleNode("//div[@id='pagebar_container']");
            // No page count is read from the links, so the result is only ever 0 or 10. ChildNodes
            // counts every direct child, including the whitespace text nodes HtmlAgilityPack
            // keeps, so the threshold depends on markup layout as well as on the number of links.
            if (footer != null)
            {
                //判断<div id=pagebar_container>下<tr>标签的childNodes个数是否大于10
                if (footer.ChildNodes.Count > 10)
                {
                    //若是大于10时，totalpage=10，否则保持totlepage=0
                    int.TryParse("10", out totalPages);
                }
            }
            return totalPages;
        }

        /// <summary>
        /// 左侧广告的解析
        /// </summary>
        /// <param name="doc">sougou页面</param>
        /// <returns></returns>
        private ArrayList AnalyzeLeft(HtmlDocument doc)
        {
            // Top-of-page ads. Each kept entry gets semType 1 and isLeft 1, and an ad without a
            // cite is dropped.
            ArrayList rankInfoSet = new ArrayList();
            //获取结果节点
            HtmlNodeCollection top = doc.DocumentNode.SelectNodes("//div[@id='promotion_adv_container']/ol/li");
            // SelectNodes returns null, not an empty collection, when nothing matches, so this
            // check is what handles a page with no ads.
            if (top != null)
            {
                foreach (HtmlNode item in top)
                {
                    List<string> redWords = new List<string>();
                    RankInfo rankInfo = new RankInfo();
                    // Set before any other checks, so every ad kept from this section counts as
                    // paid in AnalyzeAll.
                    rankInfo.semType = 1;
                    //在当前item树里面寻找"././/cite"
                    HtmlNode urlNode = item.SelectSingleNode(".//cite");
                    // All four nodes are looked up before anything is removed. titleNode sits
                    // inside headNode, and its text stays readable after headNode is detached.
                    HtmlNode headNode = item.SelectSingleNode(".//h3");//标题和链接在此
                    HtmlNode titleNode = item.SelectSingleNode(".//h3/a");//标题和链接在此
                    HtmlNode ideaNode = item.SelectSingleNode("./a");
                    // tempItem refers to the same node as item, so these removals change the
                    // parsed document itself. What remains becomes the ad description.
                    HtmlNode tempItem = item;
                    // The heading is removed from its own parent, which may be a descendant of
                    // item rather than item itself.
                    if (headNode != null)
                        headNode.ParentNode.RemoveChild(headNode);
                    // Only a link that is a direct child of the li is removed. Links deeper inside
                    // stay in the description text.
                    if (ideaNode != null)
                    {
                        tempItem.RemoveChild(ideaNode);
                    }
                    //获取redWords
                    rankInfo.Title = titleNode != null ? titleNode.InnerText.Trim() : null;
                    // The description is whatever text remains after the heading and the direct
                    // link are gone, so it can still include the cite text when the cite was
                    // outside them.
                    rankInfo.Idea = tempItem.InnerText.Trim();
                    //Ex：<h3><a href="#" target="_blank"><em>sem营销</em>专家，有效提升<em>搜索</em>排名，解决商家竞价难题</a></h3>
                    HtmlNodeCollection titleEmNodes = titleNode != null ? titleNode.SelectNodes(".//em") : null;
                    // Read after the removals, so emphasized words from the heading are not picked
                    // up a second time here.
                    HtmlNodeCollection ideaEmNodes = tempItem.SelectNodes(".//em");

                    if (titleEmNodes != null)
                    {
                        // Highlighted words are the em texts with the red markers removed, kept
                        // once each. Title words come before description words.
                        foreach (HtmlNode emNode in titleEmNodes)
                        {
                            HtmlNode em = emNode;
                            string word = em.InnerText;
                            word = word.Replace("<!--red_beg-->", "");
                            word = word.Replace("<!--red_end-->", "");
                            // Exact string comparison, so words that differ only in case or
                            // surrounding whitespace are each kept.
                            if (!redWords.Contains(word))
                            {
                                redWords.Add(word);
                            }
                        }
                    }

                    if (ideaEmNodes != null)
                    {
                        foreach (HtmlNode emNode in ideaEmNodes)
                        {
                            HtmlNode em = emNode;
                            string word = em.InnerText;
                            word = word.Replace("<!--red_beg-->", "");
                            word = word.Replace("<!--red_end-->", "");
                            if (!redWords.Contains(word))
                            {
                                redWords.Add(word);
                            }
                        }
                    }
                    rankInfo.RedWords = redWords;
                    //有可能取不到
                    if (urlNode != null)//截取url
                    {
                        rankInfo.url = urlNode.InnerText;
                    }
                    // Without a cite the url is still null, and the ad is not added.
                    if (rankInfo.url == null)
                    {
                        continue;
                    }
                    rankInfo.url = rankInfo.url.Trim();
                    // Replacing &nbsp; with a space lets the whitespace split below cut the url at
                    // that point.
                    rankInfo.url = rankInfo.url.Replace("&nbsp;", " ");
                    rankInfo.url = rankInfo.url.Replace("&amp;", "&");
                    // An empty separator array makes Split break on whitespace.
                    rankInfo.url = rankInfo.url.Split(new char[] { }/*新式的C#写法:空数组*/)[0];//按空格切割
                    rankInfo.url = rankInfo.url.Contains("/") ? rankInfo.url.Split(new char[] { '/' })[0] : rankInfo.url;//如果不含“/”则为原值
                    if (rankInfo.url == null)
                    {
                        continue;
                    }
                    rankInfo.isLeft = 1;
                    try
                    {
                        rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                    }
                    catch (Exception e)
                    {
                        // When the host cannot be parsed, this fixed text is stored as the site
                        // name instead.
                        rankInfo.webName = "无效的 URI: 无法分析主机名";
                    }
                    // Only ads that reached a url are added, in the order their li elements
                    // appear.
                    rankInfoSet.Add(rankInfo);
                    // Each kept ad is logged at debug level as "url | semType".
                    LogHelper.log.Debug(rankInfo.url + " | " + rankInfo.semType);
                }
            }
            return rankInfoSet;
        }

        /// <summary>
        /// 中间部分的解析
        /// </summary>
        /// <param name="doc">sougou页面</param>
        /// <returns></returns>
        private ArrayList AnalyzeMiddle(HtmlDocument doc)
        {
            // Collects natural results and vertical blocks. Unlike the ad parsers, this method
            // keeps a vertical block even when it has no url.
            ArrayList rankInfoSet = new ArrayList();
            // Only direct div children of the results container are examined, so results nested
            // deeper are not seen.
            HtmlNodeCollection top = doc.DocumentNode.SelectNodes("//div[@class='results']/div");
            if (top != null)
            {
                foreach (HtmlNode item in top)
                {
                    string curStyle = string.Empty;
                    if (item.Attributes["style"] != null)
                    {
                        curStyle = item.Attributes["style"].Value.ToString();
                    }
                    // Only this exact style string is treated as hidden. Other spellings of
                    // display:none are still parsed.
                    if (curStyle == "display:none;") continue;//隐藏的节点跳过

                    // The class is compared as a whole string. A div whose classes combine "rb"
                    // with another name fails the "rb" test and is kept only if the string
                    // contains "vrwrap".
                    string curClass = item.Attributes["class"] != null ? item.Attributes["class"].Value.ToString() : string.Empty;
                    // A div whose class is neither "rb" nor contains "vrwrap" is no result.
                    if (curClass != "rb" && curClass.IndexOf("vrwrap") == -1) continue;
                    List<string> redWords = new List<string>();
                    RankInfo rankInfo = new RankInfo();

                    // An entry of class "rb" is a natural result with semType 0.
                    if (curClass == "rb")  //rb为自然搜索区
                    {
                        // Only the first cite in the block is used.
                        HtmlNode urlNode = item.SelectSingleNode(".//cite");
                        if (urlNode != null)//截取url
                        {
                            rankInfo.url = urlNode.InnerText;
                            // semType 0 marks a natural result, which AnalyzeAll counts toward
                            // seoPos.
                            rankInfo.semType = 0;
                            rankInfo.url = rankInfo.url.Trim();
                            // Keeps the part before the first "&nbsp;-&nbsp;".
                            rankInfo.url = rankInfo.url.Contains("&nbsp;-&nbsp;") ? Regex.Split(rankInfo.url, "&nbsp;-&nbsp;").ElementAt(0) : rankInfo.url;//如果url包含“&nbsp;-&nbsp;”取Regex切割结果的第一项，否则取原值
                            // Keeps the second part around " - ". For example, "a - b - c" becomes
                            // "b".
                            rankInfo.url = rankInfo.url.Contains(" - ") ? Regex.Split(rankInfo.url, " - ").ElementAt(1) : rankInfo.url;//如果url包含“ - ”，取Regex切割结果的第二项，否则取原值
                            rankInfo.url = rankInfo.url.Trim();
                        }
                        // A natural result with no cite is dropped entirely.
                        if (rankInfo.url == null)
                        {
                            continue;
                        }
                        //遍历元素pt，过滤出Title 标题
                        HtmlNode titleNode = item.SelectSingleNode(".//h3[@class='pt']/a");
                        // A missing title leaves Title null, and the entry is still kept.
                        if (titleNode != null)
                        {
                            rankInfo.Title = titleNode.InnerText.Trim();
                            HtmlNodeCollection titleEmNodes = titleNode.SelectNodes(".//em");
                            if (titleEmNodes != null)
                            {
                                foreach (HtmlNode emNode in titleEmNodes)
                                {
                                    HtmlNode em = emNode;
                                    string word = em.InnerText;
                                    word = word.Replace("<!--red_beg-->", "");
                                    word = word.Replace("<!--red_end-->", "");
                                    if (!redWords.Contains(word))
                                    {
                                        redWords.Add(word);
                                    }
                                }
                            }
                        }
                        // The description comes from the first div with class "ft". Its em words
                        // follow the title words in RedWords.
                        HtmlNode ideaNode = item.SelectSingleNode(".//div[@class='ft']");
                        //获取redWords
                        if (ideaNode != null)
                        {
                            rankInfo.Idea = ideaNode.InnerText.Trim();
                            //过滤 关键词所标红的对象
                            HtmlNodeCollection ideaEmNodes = ideaNode.SelectNodes(".//em"); //过滤摘要里的EM，即有搜索关键词标红者
                            if (ideaEmNodes != null)
                            {
                                foreach (HtmlNode emNode in ideaEmNodes)
                                {
                                    HtmlNode em = emNode;
                                    string word = em.InnerText;
                                    word = word.Replace("<!--red_beg-->", "");
                                    word = word.Replace("<!--red_end-->", "");
                                    if (!redWords.Contains(word))
                                    {
                                        redWords.Add(word);
                                    }
                                }
                            }
                        }
                    }
                    
                    // Substring match, so any class containing "vrwrap" takes this branch. semType
                    // is not set here.
                    if (curClass.IndexOf("vrwrap") > -1)   //vrwrap 为<div></div>,IndexOf返回字符串出现的位置，如果没有带检字符串就返回-1
                    {
                        //找到Title
                        HtmlNode titleNode = item.SelectSingleNode(".//h3[@class='vrt'][last()]");
                        // [last()] applies within each parent's matching h3 children, and
                        // SelectSingleNode returns the first such match in document order. That is
                        // not always the last heading in the block.
                        if (titleNode != null)
                        {
                            rankInfo.Title = titleNode.InnerText.Trim();
                            HtmlNodeCollection titleEmNodes = titleNode.SelectNodes(".//em");
                            if (titleEmNodes != null)
                            {
                                foreach (HtmlNode emNode in titleEmNodes)
                                {
                                    HtmlNode em = emNode;
                                    string word = em.InnerText;
                                    word = word.Replace("<!--red_beg-->", "");
                                    word = word.Replace("<!--red_end-->", "");
                                    if (!redWords.Contains(word))
                                    {
                                        redWords.Add(word);
                                    }
                                }
                            }
                        }
                        //找到Idea
                        HtmlNode ideaNode = item.SelectSingleNode(".//table[@class='vrbox']");
                        // For a vrbox layout the url is taken from the green font text first and
                        // otherwise from the first cite.
                        if (ideaNode != null)
                        {
                            rankInfo.Idea = ideaNode.InnerText.Trim();
                            //过滤 关键词所标红的对象
                            HtmlNodeCollection ideaEmNodes = ideaNode.SelectNodes(".//em"); //过滤摘要里的EM，即有搜索关键词标红者
                            if (ideaEmNodes != null)
                            {
                                foreach (HtmlNode emNode in ideaEmNodes)
                                {
                                    HtmlNode em = emNode;
                                    string word = em.InnerText;
                                    word = word.Replace("<!--red_beg-->", "");
                                    word = word.Replace("<!--red_end-->", "");
                                    if (!redWords.Contains(word))
                                    {
                                        redWords.Add(word);
                                    }
                                }
                            }
                            //retrieve rankInfo.url
                            HtmlNode urlNode = item.SelectSingleNode(".//font[@color='#008000']");//颜色分割
                            if (urlNode != null)
                            {
                                rankInfo.url = urlNode.InnerText.Trim();
                            }
                            else if (item.SelectSingleNode(".//cite") != null)
                            {
                                urlNode = item.SelectSingleNode(".//cite");
                                // This branch takes the first cite, while the fallback below takes
                                // the last one.
                                rankInfo.url = urlNode.InnerText.Trim();
                            }
                        }
                        else if (item.SelectSingleNode(".//table[@class='vvr'][last()]") != null)//地址、二维码
                        {
                            ideaNode = item.SelectSingleNode(".//table[@class='vvr'][last()]");
                            rankInfo.Idea = ideaNode.InnerText.Trim();
                            //过滤 关键词所标红的对象
                            HtmlNodeCollection ideaEmNodes = ideaNode.SelectNodes(".//em"); //过滤摘要里的EM，即有搜索关键词标红者
                            if (ideaEmNodes != null)
                            {
                                foreach (HtmlNode emNode in ideaEmNodes)
                                {
                                    HtmlNode em = emNode;
                                    string word = em.InnerText;
                                    word = word.Replace("<!--red_beg-->", "");
                                    word = word.Replace("<!--red_end-->", "");
                                    if (!redWords.Contains(word))
                                    {
                                        redWords.Add(word);
                                    }
                                }
                            }
                            //retrieve rankInfo.url
                            HtmlNode urlNode = item.SelectSingleNode(".//cite");
                            if (urlNode != null)
                            {
                                rankInfo.url = urlNode.InnerText.Trim();
                            }
                        }
                        else if (item.SelectSingleNode(".//table[@class='newsvr']") != null)//新闻
                        {
                            // A news block sets only Title, Idea and its words here, so its url
                            // comes from the fallback below.
                            ideaNode = item.SelectSingleNode(".//table[@class='newsvr']");
                            rankInfo.Idea = ideaNode.InnerText.Trim();
                            //过滤 关键词所标红的对象
                            HtmlNodeCollection ideaEmNodes = ideaNode.SelectNodes(".//em"); //过滤摘要里的EM，即有搜索关键词标红者
                            if (ideaEmNodes != null)
                            {
                                foreach (HtmlNode emNode in ideaEmNodes)
                                {
                                    HtmlNode em = emNode;
                                    string word = em.InnerText;
                                    word = word.Replace("<!--red_beg-->", "");
                                    word = word.Replace("<!--red_end-->", "");
                                    if (!redWords.Contains(word))
                                    {
                                        redWords.Add(word);
                                    }
                                }
                            }
                           
                        }
                        //尚未取到url时再查找，取最后一个cite
                        if (rankInfo.url == null)
                        {
                            // Runs for any layout whenever no url was found above, and still
                            // prefers the green font text over a cite.
                            HtmlNode urlNode = item.SelectSingleNode(".//font[@color='#008000']");//颜色分割
                            if (urlNode != null)
                            {
                                rankInfo.url = urlNode.InnerText.Trim();
                            }
                            else if (item.SelectNodes(".//cite") != null)
                            {
                                // SelectNodes returned a non-null collection, so cnt is at least 1
                                // and cnt - 1 is a valid index.
                                int cnt = item.SelectNodes(".//cite").Count;
                                urlNode = item.SelectNodes(".//cite")[cnt - 1];
                                rankInfo.url = urlNode.InnerText.Trim();
                            }
                        }

                        // Keeps the text before the first "&nbsp;-&nbsp;" and strips tabs and
                        // newlines.
                        if (rankInfo.url != null)
                        {
                            rankInfo.url = rankInfo.url.Contains("&nbsp;-&nbsp;") ? Regex.Split(rankInfo.url, "&nbsp;-&nbsp;").ElementAt(0) : rankInfo.url;
                            rankInfo.url = rankInfo.url.Trim();
                            rankInfo.url = rankInfo.url.Replace("\t", "");
                            rankInfo.url = rankInfo.url.Replace("\n", "");
                            
                        }
                     }

                    rankInfo.RedWords = redWords;
                    // Every middle entry is marked isLeft 1, whether it is natural or vertical.
                    rankInfo.isLeft = 1;
                    // Unlike the other sections, a failed host parse leaves webName unset here
                    // rather than writing the fallback text.
                    try
                    {
                        rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                    }
                    catch (Exception e)
                    {

                    }
                    // Entries are added here even when url, Title and Idea are all null.
                    rankInfoSet.Add(rankInfo);
                    LogHelper.log.Debug(rankInfo.url + " | " + rankInfo.semType);
                }
            }
            return rankInfoSet;
        }
        /// <summary>
        /// 左下方的赞助商的解析
        /// </summary>
        /// <param name="doc">sougou页面</param>
        /// <returns></returns>
        private ArrayList AnalyzeDownLeft(HtmlDocument doc)
        {
            // Reads only the items of the last sponsored div, and only when the page has at least
            // two such divs.
            ArrayList rankInfoSet = new ArrayList();
            //判断是否存在class="sponsored"的<div></div>
            HtmlNodeCollection countNode = doc.DocumentNode.SelectNodes("//div[@class='sponsored']");
            if (countNode == null)
            {
                return rankInfoSet;
            }
            //节点数小于2，返回空数据
            if (countNode.Count < 2)
            {
                // With a single sponsored div nothing is returned, so that div's ads are not read
                // by this method.
                return rankInfoSet;
            }
            //获取结果节点<div class="sponsored">...直到最后一个节点为止(相当于区域赞助商结束标志)</div></ol></li>
            HtmlNodeCollection top = doc.DocumentNode.SelectNodes("//div[@class='sponsored'][last()]/ol/li");//GET ./ol/li 节点中的内容
            //进入判断"赞助商"区域
            if (top != null)
            {
                foreach (HtmlNode item in top)
                {
                    List<string> redWords = new List<string>();
                    RankInfo rankInfo = new RankInfo();
                    // Also semType 1, so AnalyzeAll's semPos continues after the top ads and the
                    // middle results. For example, with three top ads the first lower ad gets
                    // semPos 4.
                    rankInfo.semType = 1;
                    //在当前item树里面寻找"././/cite"
                    HtmlNode urlNode = item.SelectSingleNode(".//cite");
                    HtmlNode headNode = item.SelectSingleNode(".//h3");//标题和链接在此
                    HtmlNode titleNode = item.SelectSingleNode(".//h3/a");//标题和链接在此
                    HtmlNode ideaNode = item.SelectSingleNode("./a");
                    // Same node as item, so the removals below alter the parsed document. The
                    // remaining text is the description.
                    HtmlNode tempItem = item;
                    // These stay null when their nodes are missing, and the em loops below then
                    // add no words.
                    HtmlNodeCollection titleEmNodes = null;
                    HtmlNodeCollection ideaEmNodes = null;
                    // A missing h3 or direct link is tolerated here, as in AnalyzeLeft.
                    if (headNode != null)
                        headNode.ParentNode.RemoveChild(headNode);
                    if (ideaNode != null)
                    {
                        tempItem.RemoveChild(ideaNode);
                    }
                    if (titleNode != null)//标题（赞助商标题）
                    {
                        rankInfo.Title = titleNode.InnerText.Trim();
                        titleEmNodes = titleNode.SelectNodes(".//em");
                    }
                    if (tempItem != null)//摘要(赞助商摘要)
                    {
                        // The description is the item text left after its heading and direct link
                        // were removed, as in AnalyzeLeft.
                        rankInfo.Idea = tempItem.InnerText.Trim();
                        ideaEmNodes = tempItem.SelectNodes(".//em");
                    }

                    //获取redWords
                    if (titleEmNodes != null)
                    {
                        foreach (HtmlNode emNode in titleEmNodes)
                        {
                            HtmlNode em = emNode;
                            string word = em.InnerText;
                            word = word.Replace("<!--red_beg-->", "");
                            word = word.Replace("<!--red_end-->", "");
                            if (!redWords.Contains(word))
                            {
                                redWords.Add(word);
                            }
                        }
                    }

                    if (ideaEmNodes != null)
                    {
                        foreach (HtmlNode emNode in ideaEmNodes)
                        {
                            HtmlNode em = emNode;
                            string word = em.InnerText;
                            word = word.Replace("<!--red_beg-->", "");
                            word = word.Replace("<!--red_end-->", "");
                            if (!redWords.Contains(word))
                            {
                                redWords.Add(word);
                            }
                        }
                    }

                    rankInfo.RedWords = redWords;
                    //有可能取不到
                    if (urlNode != null)//截取url
                    {
                        rankInfo.url = urlNode.InnerText;
                    }
                    if (rankInfo.url == null)
                    {
                        continue;
                    }
                    rankInfo.url = rankInfo.url.Trim();
                    rankInfo.url = rankInfo.url.Replace("&nbsp;", " ");
                    rankInfo.url = rankInfo.url.Replace("&amp;", "&");
                    // Same normalization as AnalyzeLeft: whitespace split first, then keep the
                    // part before the first '/'.
                    rankInfo.url = rankInfo.url.Split(new char[] { }/*新式的C#写法:空数组*/)[0];
                    rankInfo.url = rankInfo.url.Contains("/") ? rankInfo.url.Split(new char[] { '/' })[0] : rankInfo.url;//如果不含“/”则为原值
                    if (rankInfo.url == null)
                    {
                        continue;
                    }
                    rankInfo.isLeft = 1;
                    try
                    {
                        rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                    }
                    catch (Exception e)
                    {
                        rankInfo.webName = "无效的 URI: 无法分析主机名";
                    }
                    rankInfoSet.Add(rankInfo);
                    LogHelper.log.Debug(rankInfo.url + " | " + rankInfo.semType);
                }
            }
            return rankInfoSet;
        }

        /// <summary>
        /// 右侧的解析
        /// </summary>
        /// <param name="doc">sougou页面</param>
        /// <returns></returns>
        private ArrayList AnalyzeRight(HtmlDocument doc)
        {
            // Right-column results are all stored with semType 4, isLeft 0 and seoPos 0, and none
            // is dropped.
            ArrayList rankInfoSet = new ArrayList();
            // Matches every rb div at any depth under any div of class "right".
            HtmlNodeCollection rightTopNode = doc.DocumentNode.SelectNodes("//div[@class='right']/.//div[@class='rb']");           
            if (rightTopNode != null)
            {
                    foreach (HtmlNode item in rightTopNode)
                {
                    List<string> redWords = new List<string>();
                    RankInfo rankInfo = new RankInfo();
                    // The url comes only from a cite inside a div of class "fb".
                    HtmlNode urlNode = item.SelectSingleNode(".//div[@class='fb']/.//cite");
                    // The class must equal "pt " with the trailing space for XPath to match.
                    HtmlNode aNode = item.SelectSingleNode(".//h3[@class='pt ']");
                    // A non-null collection holds at least one link, so titlea[0] below is a valid
                    // index.
                    HtmlNodeCollection titlea = aNode != null ? aNode.SelectNodes("./a") : null;//过滤标题指向的a
                    if (titlea != null)//截取标题
                    {
                        // Only the first direct link under the heading is used as the title.
                        rankInfo.Title = titlea[0].InnerText.Trim();
                        //过滤 关键词所标红的对象
                        HtmlNodeCollection emNodes = titlea[0].SelectNodes(".//em");//过滤标题里的EM，即有搜索关键词标红者
                        if (emNodes != null)
                        {
                            foreach (HtmlNode emNode in emNodes)
                            {
                                HtmlNode em = emNode;
                                string word = em.InnerText;
                                word = word.Replace("<!--red_beg-->", "");
                                word = word.Replace("<!--red_end-->", "");
                                if (!redWords.Contains(word))
                                {
                                    redWords.Add(word);
                                }
                            }
                        }
                    }

                    // The description is the first link inside the ft div, not the whole div's
                    // text.
                    HtmlNode ida = item.SelectSingleNode(".//div[@class='ft']/a");
                    if (ida != null)//截取摘要Idea
                    {
                        rankInfo.Idea = ida.InnerText.Trim();//截取text中的内容，并用.Trim()去除空格
                        //过滤 关键词所标红的对象
                        HtmlNodeCollection emNodes = ida.SelectNodes(".//em"); //过滤摘要里的EM，即有搜索关键词标红者
                        if (emNodes != null)
                        {
                            foreach (HtmlNode emNode in emNodes)
                            {
                                HtmlNode em = emNode;
                                string word = em.InnerText;
                                word = word.Replace("<!--red_beg-->", "");
                                word = word.Replace("<!--red_end-->", "");
                                if (!redWords.Contains(word))
                                {
                                    redWords.Add(word);
                                }
                            }
                        }
                    }
                    rankInfo.RedWords = redWords;
                    // Left null when the fb cite is missing, and the entry is still kept.
                    if (urlNode != null)//截取url
                    {
                        // Unlike the other sections, the cite text is stored untrimmed and
                        // unnormalized.
                        rankInfo.url = urlNode.InnerText;
                    }
                    rankInfo.isLeft = 0;
                    rankInfo.semType = 4;
                    rankInfo.seoPos = 0;
                    try
                    {
                        // url may be null here, or still carry surrounding whitespace, because it
                        // was copied raw.
                        rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                    }
                    catch (Exception e)
                    {
                        rankInfo.webName = "无效的 URI: 无法分析主机名";
                    }
                    // Added even when no cite, title or link was found.
                    rankInfoSet.Add(rankInfo);
                }
            }
            return rankInfoSet;
        }


        /// <summary>
        /// 分析所有结果并调整POSITION
        /// </summary>
        /// <param name="rankInfoSet">URL解析后的Sougou解析数组</param>
        /// <returns></returns>
        private ArrayList AnalyzeAll(ArrayList rankInfoSet)
        {
            // Worked example: two top ads, three natural results and one right-column entry. The
            // ads get semPos 1 and 2, the natural results seoPos 1 to 3, and the right entry
            // semPos 3. After the second pass every entry has semNum 3 and, if none had a position
            // yet, positions 1 to 6 in list order.
            int position = 0;
            int semPos = 0;
            int seoPos = 0;
            int semNum = 0;
            // Paid entries (semType > 0) and natural entries are counted separately. Natural
            // entries are forced to semType 0.
            foreach (RankInfo item in rankInfoSet)
            {
                // semType 4 from the right column counts as paid here, the same as ads with
                // semType 1.
                if (item.semType > 0)
                {
                    semPos++;
                    semNum++;
                    // A running count at this point: the first paid entry gets 1, the second 2,
                    // until the next pass replaces every value with the total.
                    item.semNum = semNum;
                    item.semPos = semPos;
                    // A paid entry keeps only semPos nonzero and a natural entry only seoPos, so
                    // each entry sits in exactly one of the two sequences.
                    item.seoPos = 0;
                }
                else
                {
                    seoPos++;
                    item.semNum = 0;
                    item.semPos = 0;
                    // Any semType of 0 or below ends up as 0.
                    item.semType = 0;
                    item.seoPos = seoPos;
                }
            }
            //设置position
            foreach (RankInfo item in rankInfoSet)
            {
                // Overwrites the running count from the first pass with the total number of paid
                // entries.
                item.semNum = semNum;
                if (item.url != null)
                    item.url = item.url[item.url.Length  - 1] == '/' ? item.url.Remove(item.url.Length - 1) : item.url;
                // A position already set before this pass is kept. Only zero gets the next number.
                item.position = item.position == 0 ? ++position : item.position;
            }
            //修改标题和内容
            foreach (RankInfo item in rankInfoSet)
            {
                RankInfo rankInfo = (RankInfo)item;
                if (rankInfo.Title != null)
                {
                    // Matches "awbg" followed by exactly one digit.
                    Regex regex = new Regex(@"<!--awbg\d-->");
                    // The pattern is built again for each entry that has a title.
                    rankInfo.Title = regex.Replace(rankInfo.Title, "");
                    rankInfo.Title = rankInfo.Title.Replace("<!--red_beg-->", "");
                    rankInfo.Title = rankInfo.Title.Replace("<!--red_end-->", "");
                }
                if (rankInfo.Idea != null)
                {
                    // The red markers already stripped from the em words are removed here from the
                    // full description text as well, along with the summary markers and the
                    // separator.
                    rankInfo.Idea = rankInfo.Idea.Replace("<!--summary_beg-->", "");
                    rankInfo.Idea = rankInfo.Idea.Replace("<!--summary_end-->", "");
                    rankInfo.Idea = rankInfo.Idea.Replace("<!--red_beg-->", "");
                    rankInfo.Idea = rankInfo.Idea.Replace("<!--red_end-->", "");
                    rankInfo.Idea = rankInfo.Idea.Replace("&nbsp;-&nbsp;", "");
                }
            }
            // The list passed in is changed in place and returned, so Parse's reassignment keeps
            // the same object.
            return rankInfoSet;
        }
    }
}
