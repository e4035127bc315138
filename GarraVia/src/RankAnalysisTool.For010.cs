using System;
using GarraVia.Entity;

namespace GarraVia
{
    /// <summary>
    /// 순위 분석: reads the paid positions of a domain from a crawled result page.
    /// </summary>
    public static class RankAnalysisTool
    {
        /// <summary>
        /// The first paid result (lowest SemPos) whose site or url belongs to the domain, or null
        /// when the domain has no paid result on the page.
        /// </summary>
        public static RecordItem get1stSemDomainRecordItem(string domain, PageRecord pageRecord)
        {
            RecordItem first = null;
            if (string.IsNullOrEmpty(domain) || pageRecord == null || pageRecord.RecordItems == null)
                return null;
            foreach (RecordItem item in pageRecord.RecordItems)
            {
                if (item == null || item.SemPos <= 0) continue;
                if (!isDomainOf(domain, item.Website) && !isDomainOf(domain, item.Url)) continue;
                if (first == null || item.SemPos < first.SemPos)
                    first = item;
            }
            return first;
        }

        /// <summary>
        /// 왼쪽 광고 수: the number of paid results on the left (top) of the page.
        /// </summary>
        public static int GetLeftSemCnt(PageRecord pageRecord)
        {
            int cnt = 0;
            if (pageRecord == null || pageRecord.RecordItems == null)
                return 0;
            foreach (RecordItem item in pageRecord.RecordItems)
            {
                if (item != null && item.SemPos > 0 && item.IsLeft)
                    cnt++;
            }
            return cnt;
        }

        // "a.com" matches "a.com", "www.a.com" and "www.a.com/path", not "xa.com"
        private static bool isDomainOf(string domain, string site)
        {
            if (string.IsNullOrEmpty(site)) return false;
            string host = site.Trim().ToLower();
            int scheme = host.IndexOf("://");
            if (scheme >= 0) host = host.Substring(scheme + 3);
            int slash = host.IndexOf('/');
            if (slash >= 0) host = host.Substring(0, slash);
            string d = domain.Trim().ToLower();
            if (d.StartsWith("www.")) d = d.Substring(4);
            return host == d || host.EndsWith("." + d);
        }
    }
}
