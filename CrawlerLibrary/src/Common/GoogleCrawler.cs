/*
 * Builds a Google Hong Kong search URL for a keyword, downloads the result page, and turns its
 * HTML into a KeywordResult made of RankInfo entries. Parse loads the page once into an
 * HtmlAgilityPack document and hands it to each analyzer in turn. The header gives the result
 * count, and the footer gives a page count. The left, middle and right analyzers each return their
 * own ArrayList of entries, which are joined in that order. AnalyzeAll numbers the joined list by
 * its order, so left ads come first, then organic results, then right-column ads. The analyzers
 * share no fields; all state lives in the lists passed between them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;

using System.Web;

using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using CrawlerLibrary.Utility;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace CrawlerLibrary.Common
{
    public class GoogleCrawler : ICrawler
    {
        public string Crawl(Keyword kw)
        {
            // Delegates with page 1, which produces a URL without a start offset.
            return Crawl(kw, 1);
        }

        /// <param name="kw"></param>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public string Crawl(Keyword kw, int pageNo)
        {

            UtilHelper m_helper = new UtilHelper();
            string strEncoding = "utf-8";

            string searchUrl = "";

            // Any pageNo of 1 or less, including zero and negatives, takes the branch without a
            // start parameter.
            if (pageNo > 1)
            {
                // The start offset assumes ten results per page, so page 3 gives (3 - 1) * 10 =
                // 20. The keyword is URL-encoded as GB2312 bytes in both branches.
                searchUrl = string.Format("http://www.google.com.hk/search?" +
                    "hl=zh-CN&newwindow=1&safe=strict&" +
                    "q={0}&oq={0}&aq=f&" +
                    "aqi=g-e2g8&gs_l=serp.3..0i9l2j0l8.191311.191476.0.191913.2.2.0.0.0.0.127.249.0j2.2.0...0.0.KuZXAlI7K14&" +
                    "sei=ie6pT_XyJ-WuiQfYnqmbAw&gbv=2&start={1}",
                    HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")), (pageNo - 1) * 10);
            }
            else
            {
                searchUrl = string.Format("http://www.google.com.hk/search?" +
                    "hl=zh-CN&newwindow=1&safe=strict&" +
                    "q={0}&oq={0}&aq=f&" +
                    "aqi=g-e2g8&gs_l=serp.3..0i9l2j0l8.191311.191476.0.191913.2.2.0.0.0.0.127.249.0j2.2.0...0.0.KuZXAlI7K14&" +
                    "sei=ie6pT_XyJ-WuiQfYnqmbAw&gbv=2",
                    HttpUtility.UrlEncode(kw.KwName, Encoding.GetEncoding("GB2312")));
            }
            // Passes the "utf-8" encoding name and the keyword's own proxy to UtilHelper.Download,
            // and returns its string unchanged for Parse to consume.
            return m_helper.Download(searchUrl, strEncoding, kw.MyProxy);
        }

        /// <param name="kw"></param>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        public string CrawlWithCookie(Keyword kw, int pageNo)
        {
            // Ignores both arguments and always returns an empty string; passing that to Parse
            // yields null.
            return string.Empty;
        }


        /// <param name="html"></param>
        /// <returns></returns>
        public KeywordResult Parse(string html)
        {
            // Null or empty input returns null rather than an empty KeywordResult, so callers must
            // check for null.
            if (String.IsNullOrEmpty(html))
                return null;

            int numberOfRank=0;
            int numOfPages=0;

            KeywordResult kr = new KeywordResult();



            // An ArrayList lets each analyzer's results be appended with AddRange; the entries are
            // cast back to RankInfo at the end.
            ArrayList rankInfoSet = new ArrayList();

            HtmlDocument doc = new HtmlDocument();

            doc.LoadHtml(html);

            // Any exception from the analyzers, including AnalyzeAll, is replaced by a generic
            // Exception with a fixed message, and the original is not attached as an inner
            // exception.
            try
            {
                numberOfRank = AnalyzeHeader(doc);
                rankInfoSet.AddRange(AnalyzeLeft(doc));
                rankInfoSet.AddRange(AnalyzeMiddle(doc));
                rankInfoSet.AddRange(AnalyzeRight(doc));
                numOfPages = AnalyzeFooter(doc);
                rankInfoSet = AnalyzeAll(rankInfoSet);
            }
            catch (Exception ex)
            {
                
                throw new Exception("解析网页出错：未获取对应的网页节点.");
            }


            kr.TotalPages = numOfPages;
            kr.TotalResults = numberOfRank;
            // The cast succeeds because every analyzer adds only RankInfo objects.
            kr.RankInfoSet = rankInfoSet.Cast<RankInfo>().ToList();



            return kr;
        }

        /// <summary>
        /// Reads the approximate total result count from the resultStats div, and returns 0 when
        /// the div is missing or the text does not parse.
        /// </summary>
        private int AnalyzeHeader(HtmlDocument doc)
        {
            int numberOfRank=0;

            HtmlNode resultStats = doc.DocumentNode.SelectSingleNode("//div[@id='resultStats']");

            if (resultStats != null)
            {
                string text = resultStats.InnerText;

            /////   获得约 31,300,000 条结果 (0.11 秒) 

                text = text.Split()[1];

                // Split() with no arguments splits on whitespace, so the sample text yields
                // "31,300,000" at index 1. The label replacements then find nothing, and removing
                // commas leaves "31300000", which TryParse turns into 31300000. A count above
                // int.MaxValue fails TryParse and leaves 0.
                text = text.Replace("获得约 ", "");
                text = text.Replace(" 条结果", "");
                text = text.Replace(",", "");

                int.TryParse(text, out numberOfRank);
            }

  
            return numberOfRank;
        }

        /// <summary>
        /// 未实现
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private int AnalyzeFooter(HtmlDocument doc)
        {
            // Returns 10 when the first row with valign='top' has more than ten child nodes, and 0
            // otherwise; it does not count the actual page links.
            int numOfPages = 0;
            
            HtmlNode pageNo = doc.DocumentNode.SelectSingleNode("//tr[@valign='top']");

            if (pageNo != null)
            {

                if (pageNo.ChildNodes.Count > 10)
                {
                    // TryParse of this constant always succeeds, so this amounts to assigning 10.
                    int.TryParse("10", out numOfPages); 
                }
            }

            return numOfPages;
        }

        /// <summary>
        /// Collects entries from every cite element under the tads block and then under the tadsb
        /// block of center_col. Both loops build identical entries with semType 3 and isLeft 1, so
        /// AnalyzeAll counts them as ads.
        /// </summary>
        private ArrayList AnalyzeLeft(HtmlDocument doc)
        {
            ArrayList rankInfoSet = new ArrayList();

            HtmlNode center_col = doc.DocumentNode.SelectSingleNode("//div[@id='center_col']");

            if (center_col != null)
            {
                // SelectNodes returns null rather than an empty collection when nothing matches,
                // which is why both results are null-checked.
                HtmlNodeCollection nodesLeft =
                    center_col.SelectNodes(".//div[@id='tads']//cite");

                HtmlNodeCollection nodesLeftBottom =
                    center_col.SelectNodes(".//div[@id='tadsb']//cite");

                if (nodesLeft != null)
                {
                    foreach (HtmlNode node in nodesLeft)
                    {
                        HtmlNode aNode = node;

                        RankInfo rankInfo = new RankInfo();

                        // seoPos is set to 0 here and again in AnalyzeAll; semPos and semNum are
                        // left for AnalyzeAll to fill.
                        rankInfo.isLeft = 1;
                        rankInfo.semType = 3;
                        rankInfo.seoPos = 0;

                        rankInfo.url = aNode.InnerText.Trim();
                        //remove leading www.360buy.com &rsaquo; 图书 &rsaquo; ...
                        if (rankInfo.url.Contains("&rsaquo;"))
                            rankInfo.url = Regex.Split(rankInfo.url, "&rsaquo;")[0].Trim();

                        // 尝试获取域名
                        rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                        rankInfoSet.Add(rankInfo);
                    }
                }


                if (nodesLeftBottom != null)
                {
                    foreach (HtmlNode node in nodesLeftBottom)
                    {
                        HtmlNode aNode = node;

                        RankInfo rankInfo = new RankInfo();

                        rankInfo.isLeft = 1;
                        rankInfo.semType = 3;
                        rankInfo.seoPos = 0;

                        rankInfo.url = aNode.InnerText.Trim();
                        //remove leading www.360buy.com &rsaquo; 图书 &rsaquo; ...
                        if (rankInfo.url.Contains("&rsaquo;"))
                            rankInfo.url = Regex.Split(rankInfo.url, "&rsaquo;")[0].Trim();

                        // 尝试获取域名
                        rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                        rankInfoSet.Add(rankInfo);
                    }
                }
            }

            return rankInfoSet;
        }

        /// <summary>
        /// 我们姑且认为只有ED广告
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private ArrayList AnalyzeMiddle(HtmlDocument doc)
        {
            // Builds organic entries from each li with class g under the res block. semType 0
            // marks them as organic for AnalyzeAll, and each entry takes its url from the first
            // nested cite; items without a cite are skipped.
            ArrayList rankInfoSet = new ArrayList();

            HtmlNode center_col = doc.DocumentNode.SelectSingleNode("//div[@id='center_col']");

            if (center_col != null)
            {
                HtmlNodeCollection nodesMiddle =
                    center_col.SelectNodes(".//div[@id='res']//li[@class='g']");


                if (nodesMiddle != null)
                {
                    foreach (HtmlNode node in nodesMiddle)
                    {
                        //查看是否有新闻box
                        if (node.Attributes["id"]!=null && node.Attributes["id"].Value == "newsbox")
                            continue;

                        HtmlNode table = node.SelectSingleNode(".//table");
                        // A result item without a nested table is kept whenever it has a cite,
                        // with no check on its text.
                        if (table == null)
                        {
                            HtmlNode aNode = node.SelectSingleNode(".//cite");

                            if (aNode == null)
                            {
                                continue;
                            }
                            RankInfo rankInfo = new RankInfo();

                            rankInfo.isLeft = 1;
                            rankInfo.semNum = 0;
                            rankInfo.semPos = 0;
                            rankInfo.semType = 0;

                            rankInfo.url = aNode.InnerText.Trim();

                            // Unlike AnalyzeLeft, this split needs a space on both sides of
                            // &rsaquo;, so "a.com &rsaquo; b" becomes "a.com" while
                            // "a.com&rsaquo;b" is left whole.
                            rankInfo.url = rankInfo.url.Contains(" &rsaquo; ") ? Regex.Split(rankInfo.url, " &rsaquo; ").ElementAt(0) : rankInfo.url;

                            rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                            rankInfoSet.Add(rankInfo);
                        }
                        else
                        {
                            //只有带“网页快照”的才加入
                            if (node.InnerText.IndexOf("网页快照") != -1)
                            {
                                HtmlNode aNode = node.SelectSingleNode(".//cite");

                                if (aNode == null)
                                {
                                    continue;
                                }
                                
                                RankInfo rankInfo = new RankInfo();

                                rankInfo.isLeft = 1;
                                rankInfo.semNum = 0;
                                rankInfo.semPos = 0;
                                rankInfo.semType = 0;

                                rankInfo.url = aNode.InnerText.Trim();
                                rankInfo.url = rankInfo.url.Contains(" &rsaquo; ") ? Regex.Split(rankInfo.url, " &rsaquo; ").ElementAt(0) : rankInfo.url;


                                rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);
                               

                                rankInfoSet.Add(rankInfo);
                            }
                        }
                    }
                }
            }

            return rankInfoSet;
        }


        private ArrayList AnalyzeRight(HtmlDocument doc)
        {
            // Collects every cite under the mbEnd table as an entry with semType 4 and isLeft 0.
            // These urls are only trimmed, not cut at &rsaquo;.
            ArrayList rankInfoSet = new ArrayList();

            HtmlNode mbEnd = doc.DocumentNode.SelectSingleNode("//table[@id='mbEnd']");

            if (mbEnd != null)
            {

                HtmlNodeCollection nodesRight =
                    mbEnd.SelectNodes(".//cite");

                if (nodesRight != null)
                {
                    foreach (HtmlNode node in nodesRight)
                    {
                        HtmlNode aNode = node;

                        RankInfo rankInfo = new RankInfo();

                        rankInfo.isLeft = 0;
                        rankInfo.semType = 4;
                        rankInfo.seoPos = 0;

                        rankInfo.url = aNode.InnerText.Trim();
                        rankInfo.webName = UtilHelper.GetHostName(rankInfo.url);

                        rankInfoSet.Add(rankInfo);
                    }
                }
            }

            return rankInfoSet;
        }
        /// <summary>
        /// 处理ST和ED排名
        /// </summary>
        /// <param name="rankInfoSet"></param>
        /// <returns></returns>
        private ArrayList AnalyzeAll(ArrayList rankInfoSet)
        {
            // The first pass numbers ads and organic entries separately; the second pass
            // normalizes urls and assigns overall positions. With [left ad, organic, right ad],
            // semPos becomes 1, 0, 2 and seoPos becomes 0, 1, 0. After the second pass, semNum is
            // 2 on all three entries and position is 1, 2, 3.
            int pos = 0;

            //ST和ED结果的计数
            int j = 0;
            //ST和ED结果的sem排名
            int k = 0;
            //自然搜索结果的计数
            int countOfEd = 0;
            //先计算ST和ED的sem排名以及自然搜索结果的seo排名
            foreach (RankInfo r in rankInfoSet)
            {
                if (r.semType > 0)  //ST和ED结果的seo排名为0
                {
                    // j and k advance together, so semNum and semPos are equal after this pass;
                    // semNum is overwritten in the second loop.
                    r.semNum = ++j;
                    r.semPos = ++k;
                    r.seoPos = 0;
                }
                else
                {
                    countOfEd++;
                    r.semNum = 0;
                    r.semPos = 0;
                    r.semType = 0;
                    r.seoPos = countOfEd;
                }
            }

            foreach (RankInfo r in rankInfoSet)
            {
                // Entries with a blank url keep their first-pass values and get no position, so
                // the position numbers skip them.
                if (string.IsNullOrEmpty(r.url.Trim()))
                    continue;
                //对url进行去除处理
                r.semNum = j;

                // Keeps only the text before the first whitespace, then drops one trailing slash,
                // so "a.com/ x" becomes "a.com".
                r.url = r.url.Split()[0];

                r.url = r.url[r.url.Length - 1] == '/' ? r.url.Remove(r.url.Length - 1) : r.url;

                // position is assigned only while it is still 0, so any existing value is kept,
                // and pos counts only the entries that receive a new number.
                r.position = r.position == 0 ? ++pos : r.position;
            }

            return rankInfoSet;
        }

    }
}
