/*
 * Routes match-type checks and Chinese-name translation to the API info service of the chosen
 * search engine, building a new service object on each call.
 */
using SEAPICommons.API.baiduV3;
using SEAPICommons.API.google;
using SEAPICommons.API.qihoo;
using SEAPICommons.API.sogou;
using SEAPICommons.common;

namespace NorraTor.RENTETIX
{
    /// <summary>
    /// 匹配方式服务。按搜索引擎代码（1 百度，2 谷歌，3 搜狗，其他 360）交给对应媒体的接口信息服务
    /// </summary>
    public static class MatchTypeService
    {
        /// <summary>
        /// 获取搜索引擎的接口信息服务
        /// </summary>
        /// <param name="se">搜索引擎代码</param>
        private static IAPIInfoService GetAPIInfoService(int se)
        {
            switch (se)
            {
                case 1: return new BaiduV3APIInfoService();
                case 2: return new GoogleAPIInfoService();
                case 3: return new SogouAPIInfoService();
                // Every code other than 1, 2 or 3, including 0 and negatives, falls through to the
                // Qihoo service, so an unknown code is never rejected here.
                default: return new QihooAPIInfoService();
            }
        }

        /// <summary>
        /// 检查匹配方式是否正确
        /// </summary>
        /// <param name="se">搜索引擎代码</param>
        /// <param name="matchType">匹配方式</param>
        public static bool CheckMatchType(int se, string matchType)
        {
            // A fresh service is built per call, so no state carries over between checks.
            return GetAPIInfoService(se).CheckMatchType(matchType);
        }

        /// <summary>
        /// 匹配方式转为中文名
        /// </summary>
        /// <param name="se">搜索引擎代码</param>
        /// <param name="agMatchType">AG匹配方式名</param>
        public static string TransMatchType_CN(int se, string agMatchType)
        {
            return GetAPIInfoService(se).TransMatchType_CN(agMatchType);
        }
    }
}
