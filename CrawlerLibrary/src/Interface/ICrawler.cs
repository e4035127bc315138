/*
 * Declares a contract whose Crawl methods return source text for a Keyword, optionally per page
 * number, and whose Parse method turns such text into a KeywordResult.
 */
using System;

using CrawlerLibrary.Entity;

namespace CrawlerLibrary.Interface
{
    public interface ICrawler
    {
        //抓取关键字对应的搜索结果源码
        String Crawl(Keyword keyword);

        //抓取关键字对应的搜索结果的对应页的源码
        String Crawl(Keyword keyword,int pageNo);

        string CrawlWithCookie(Keyword kw, int pageNo);
        //解析搜索结果的源码
        KeywordResult Parse(string html);
    }
}
