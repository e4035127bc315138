// Stand-in for the result pages of www.baidu.com (/s, and / for its cookies), m.baidu.com (/s),
// www.sogou.com (/web) and www.google.com.hk (/search): builds each engine's page for the keyword and
// page asked, from the ResultData, in the markup CrawlerLibrary's parsers read (for Baidu PC and
// mobile: the markup its embedded templates select).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

namespace SearchPages
{
    public class ResultPages
    {
        public class Page
        {
            public int Status = 200;
            public string Html = "";
            public readonly List<string> Cookies = new List<string>();
        }

        private const int PageSize = 10;
        private readonly ResultData data;
        private readonly Random random = new Random();

        public ResultPages(ResultData data)
        {
            this.data = data;
        }

        /// <summary>The page for a request to host + path + query (the keyword percent-encoded as GB2312, or UTF-8 with ie=utf-8).</summary>
        public Page Answer(string host, string path, string query)
        {
            Encoding encoding = query.Contains("ie=utf-8") ? Encoding.UTF8 : Encoding.GetEncoding("GB2312");
            NameValueCollection q = HttpUtility.ParseQueryString(query, encoding);
            switch (host.ToLowerInvariant() + path)
            {
                case "www.baidu.com/":
                    return BaiduHome();
                case "www.baidu.com/s":
                    return Baidu(q["wd"] ?? "", Number(q["pn"]) / PageSize + 1);
                case "m.baidu.com/s":
                    return BaiduMobile(q["word"] ?? "");
                case "www.sogou.com/web":
                    return Sogou(q["query"] ?? "", Math.Max(1, Number(q["page"])));
                case "www.google.com.hk/search":
                    return Google(q["q"] ?? "", Number(q["start"]) / PageSize + 1);
            }
            // Any host and path other than the five listed gets a 404 here, while the real sites
            // answer many more paths.
            return new Page { Status = 404, Html = "<html><body>not found: " + Encode(host + path) + "</body></html>" };
        }

        private static int Number(string s)
        {
            int n;
            return int.TryParse(s, out n) ? n : 0;
        }

        private static string Encode(string s)
        {
            return HttpUtility.HtmlEncode(s ?? "");
        }

        /// <summary>The text, with the keyword marked in em as the engines highlight it.</summary>
        private static string Mark(string text, string kw)
        {
            string html = Encode(text);
            return kw.Length == 0 ? html : html.Replace(Encode(kw), "<em>" + Encode(kw) + "</em>");
        }

        private static List<ResultData.Entry> Naturals(ResultData.KeywordResults r, int page)
        {
            return r.Of("natural").Skip((page - 1) * PageSize).Take(PageSize).ToList();
        }

        /// <summary>Page links 1..n (at most 10) and a next link while more results follow; format gets the label, page number and result offset.</summary>
        private static string Pager(long total, int page, string format)
        {
            StringBuilder sb = new StringBuilder();
            long pages = Math.Min(10, (total + PageSize - 1) / PageSize);
            for (int n = 1; n <= pages && pages > 1; n++)
                sb.AppendFormat(format, n, n, (n - 1) * PageSize);
            if (total > (long)page * PageSize)
                sb.AppendFormat(format, "下一页&gt;", page + 1, page * PageSize);
            return sb.ToString();
        }

        private static string Count(long n)
        {
            return n.ToString("N0", CultureInfo.InvariantCulture);
        }

        private Page BaiduHome()
        {
            Page p = new Page { Html = "<html><head><title>百度一下，你就知道</title></head><body><form action=\"/s\"><input name=\"wd\"></form></body></html>" };
            // The cookie values are made up from a fresh GUID and random numbers on each call, not
            // issued by Baidu's servers.
            p.Cookies.Add("BAIDUID=" + Guid.NewGuid().ToString("N").ToUpperInvariant() + ":FG=1; path=/; domain=.baidu.com");
            p.Cookies.Add("H_PS_PSSID=" + random.Next(1000, 9999) + "_" + random.Next(1000, 9999) + "; path=/; domain=.baidu.com");
            p.Cookies.Add("BDSVRTM=" + random.Next(0, 20) + "; path=/");
            return p;
        }

        private const string BaiduVerify = "<html><head><title>百度安全验证</title></head><body><form action=\"http://verify.baidu.com/verify\" method=\"get\"><p>请输入验证码</p><input name=\"vcode\"><input type=\"submit\"></form></body></html>";

        private static string BaiduAd(ResultData.Entry e, string kw)
        {
            return "<div class=\"ec_item\"><h3 class=\"t\"><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Title, kw) + "</a></h3><div class=\"ec_desc\">"
                + Mark(e.Description, kw) + "</div><span class=\"ec_url\">" + Encode(e.Url) + "</span></div>";
        }

        private Page Baidu(string kw, int page)
        {
            ResultData.KeywordResults r = data.Find(kw);
            if (r != null && r.Verify)
                return new Page { Html = BaiduVerify };
            StringBuilder sb = new StringBuilder("<html><head><meta http-equiv=\"content-type\" content=\"text/html;charset=utf-8\"><title>" + Encode(kw) + "_百度搜索</title></head><body><div id=\"wrapper\">");
            if (r == null)
            {
                sb.Append("<div id=\"content_left\"><div class=\"nors\"><p>很抱歉，没有找到与“<em>" + Encode(kw) + "</em>”相关的网页。</p></div></div></div></body></html>");
                return new Page { Html = sb.ToString() };
            }
            sb.Append("<div class=\"head_nums_cont_inner\"><span class=\"nums\">百度为您找到相关结果约" + Count(r.StatedTotal) + "个</span></div><div id=\"content_left\">");
            List<ResultData.Entry> top = r.Of("top");
            if (top.Count > 0)
                sb.Append("<div id=\"ec_top\">" + string.Concat(top.Select(e => BaiduAd(e, kw))) + "</div>");
            int rank = (page - 1) * PageSize;
            foreach (ResultData.Entry e in Naturals(r, page))
                sb.Append("<div class=\"result c-container\" id=\"" + (++rank) + "\"><h3 class=\"t\"><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Title, kw)
                    + "</a></h3><div class=\"c-abstract\">" + Mark(e.Description, kw) + "</div><span class=\"c-showurl\">" + Encode(e.Url) + "</span></div>");
            sb.Append("</div><div id=\"content_right\"><div id=\"ec_right\">" + string.Concat(r.Of("side").Select(e => BaiduAd(e, kw))) + "</div></div>");
            sb.Append("<div id=\"page\">" + Pager(r.StatedTotal, page, "<a href=\"/s?wd=" + HttpUtility.UrlEncode(kw) + "&amp;pn={2}&amp;ie=utf-8\">{0}</a>") + "</div></div></body></html>");
            return new Page { Html = sb.ToString() };
        }

        private static string MobileItem(string cls, ResultData.Entry e, string kw)
        {
            return "<div class=\"" + cls + "\"><a class=\"c-blocka\" href=\"http://" + Encode(e.Url) + "\"><span class=\"c-title\">" + Mark(e.Title, kw)
                + "</span><p class=\"c-abs\">" + Mark(e.Description, kw) + "</p></a><span class=\"c-showurl\">" + Encode(e.Url) + "</span></div>";
        }

        private Page BaiduMobile(string kw)
        {
            ResultData.KeywordResults r = data.Find(kw);
            if (r != null && r.Verify)
                return new Page { Html = BaiduVerify };
            StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + Encode(kw) + " - 百度</title></head><body><div id=\"results\">");
            if (r == null)
                sb.Append("<div class=\"nors\">抱歉，没有找到与“" + Encode(kw) + "”相关的结果</div>");
            else
            {
                List<ResultData.Entry> top = r.Of("top"), side = r.Of("side");
                if (top.Count > 0)
                    sb.Append("<div class=\"ec_wise_ad\">" + string.Concat(top.Select(e => MobileItem("ec_resitem", e, kw))) + "</div>");
                sb.Append(string.Concat(Naturals(r, 1).Select(e => MobileItem("c-result", e, kw))));
                if (side.Count > 0)
                    sb.Append("<div class=\"ec_wise_pp\">" + string.Concat(side.Select(e => MobileItem("ec_resitem", e, kw))) + "</div>");
            }
            sb.Append("</div></body></html>");
            return new Page { Html = sb.ToString() };
        }

        private Page Sogou(string kw, int page)
        {
            ResultData.KeywordResults r = data.Find(kw);
            Page p = new Page();
            p.Cookies.Add("SUID=" + Guid.NewGuid().ToString("N").ToUpperInvariant() + "; path=/; domain=.sogou.com");
            if (r != null && r.Verify)
            {
                p.Html = "<html><head><title>搜狗搜索</title></head><body><p>您的访问出错了</p><form name=\"authform\" method=\"post\" action=\"/antispider/thank.php\"><p>请您输入验证码</p><input name=\"c\"></form></body></html>";
                return p;
            }
            StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + Encode(kw) + " - 搜狗搜索</title></head><body><div id=\"main\">");
            if (r == null)
            {
                sb.Append("<div class=\"no-result\">抱歉，没有找到与“" + Encode(kw) + "”相关的网页。</div><div class=\"results\"></div></div></body></html>");
                p.Html = sb.ToString();
                return p;
            }
            // The elapsed time is fixed text here, while the real Sogou page reports the time the
            // search took.
            sb.Append("<p class=\"num-tips\"><span id=\"scd_num\">找到相关网页约" + Count(r.StatedTotal) + "篇，用时0.02秒</span></p>");
            List<ResultData.Entry> top = r.Of("top");
            if (top.Count > 0)
                sb.Append("<div id=\"promotion_adv_container\"><ol>" + string.Concat(top.Select(e => "<li><h3><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Title, kw)
                    + "</a></h3><p>" + Mark(e.Description, kw) + "</p><a href=\"http://" + Encode(e.Url) + "\"><cite>" + Encode(e.Url) + "</cite></a></li>")) + "</ol></div>");
            sb.Append("<div class=\"results\">" + string.Concat(Naturals(r, page).Select(e => "<div class=\"rb\"><h3 class=\"pt\"><a href=\"http://" + Encode(e.Url) + "\">"
                + Mark(e.Title, kw) + "</a></h3><div class=\"ft\">" + Mark(e.Description, kw) + "</div><div class=\"fb\"><cite>" + Encode(e.Url) + "</cite></div></div>")) + "</div>");
            sb.Append("<div class=\"right\">" + string.Concat(r.Of("side").Select(e => "<div class=\"rb\"><h3 class=\"pt \"><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Title, kw)
                + "</a></h3><div class=\"ft\"><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Description, kw) + "</a></div><div class=\"fb\"><cite>" + Encode(e.Url) + "</cite></div></div>")) + "</div>");
            sb.Append("<div id=\"pagebar_container\">" + Pager(r.StatedTotal, page, "<a href=\"/web?query=" + HttpUtility.UrlEncode(kw) + "&amp;page={1}&amp;ie=utf-8\">{0}</a>") + "</div></div></body></html>");
            p.Html = sb.ToString();
            return p;
        }

        private Page Google(string kw, int page)
        {
            ResultData.KeywordResults r = data.Find(kw);
            if (r != null && r.Verify)
                return new Page { Html = "<html><head><title>Sorry...</title></head><body><p>我们的系统检测到您的计算机网络中存在异常流量。</p><form action=\"/sorry/CaptchaRedirect\"><input name=\"captcha\"></form></body></html>" };
            StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + Encode(kw) + " - Google 搜索</title></head><body>");
            if (r == null)
            {
                sb.Append("<div id=\"center_col\"><div id=\"res\"><p>找不到和您的查询 \"<em>" + Encode(kw) + "</em>\" 相符的内容或信息。</p></div></div></body></html>");
                return new Page { Html = sb.ToString() };
            }
            // The elapsed time is fixed text here as well, while the real Google page reports the
            // time the search took.
            sb.Append("<div id=\"resultStats\">获得约 " + Count(r.StatedTotal) + " 条结果<nobr> （用时 0.21 秒）</nobr></div><div id=\"center_col\">");
            List<ResultData.Entry> top = r.Of("top");
            if (top.Count > 0)
                sb.Append("<div id=\"tads\"><ol>" + string.Concat(top.Select(e => "<li><h3><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Title, kw)
                    + "</a></h3><div><cite>" + Encode(e.Url) + "</cite></div><span>" + Mark(e.Description, kw) + "</span></li>")) + "</ol></div>");
            sb.Append("<div id=\"res\"><ol>" + string.Concat(Naturals(r, page).Select(e => "<li class=\"g\"><h3 class=\"r\"><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Title, kw)
                + "</a></h3><div class=\"s\"><cite>" + Encode(e.Url) + "</cite><span class=\"st\">" + Mark(e.Description, kw) + "</span></div></li>")) + "</ol></div></div>");
            List<ResultData.Entry> side = r.Of("side");
            if (side.Count > 0)
                sb.Append("<table id=\"mbEnd\"><tr><td><ol>" + string.Concat(side.Select(e => "<li><h3><a href=\"http://" + Encode(e.Url) + "\">" + Mark(e.Title, kw)
                    + "</a></h3><cite>" + Encode(e.Url) + "</cite><span>" + Mark(e.Description, kw) + "</span></li>")) + "</ol></td></tr></table>");
            sb.Append("<table id=\"nav\"><tr valign=\"top\">" + Pager(r.StatedTotal, page, "<td><a href=\"/search?q=" + HttpUtility.UrlEncode(kw) + "&amp;start={2}&amp;ie=utf-8\">{0}</a></td>") + "</tr></table></body></html>");
            return new Page { Html = sb.ToString() };
        }
    }
}
