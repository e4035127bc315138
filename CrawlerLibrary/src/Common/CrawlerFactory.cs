using CrawlerLibrary.Interface;
using CrawlerLibrary.Entity;
namespace CrawlerLibrary.Common
{
    /// <summary>
    /// 爬虫料想工厂方法
    /// </summary>
    public class CrawlerFactory
    {
        /// <summary>
        /// Returns null for any SE_TYPE that has no case here, so callers must check the result.
        /// </summary>
        public static ICrawler CreateCralwer(SE_TYPE seType)
        {
            ICrawler cralwer = null;
            switch (seType)
            {
                case SE_TYPE.BAIDU:
                    cralwer = new BaiduCrawler();
                    break;
                case SE_TYPE.GOOGLE:
                    cralwer = new GoogleCrawler();
                    break;
                case SE_TYPE.SOGOU:
                    cralwer = new SogouCrawler();
                    break;
				case SE_TYPE.BAIDUMOBILE:
					cralwer = new BaiduMobileCrawler();
					break;
            }
            return cralwer;
        }
    }
}
