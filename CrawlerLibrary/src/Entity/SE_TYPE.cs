/*
 * Four values numbered from 1: BAIDU 1, GOOGLE 2, SOGOU 3, BAIDUMOBILE 4; zero matches none.
 */
namespace CrawlerLibrary.Entity
{
    public enum SE_TYPE
    {
        BAIDU=1, GOOGLE, SOGOU,BAIDUMOBILE
    }
}
