/*
 * Asks the keyword recommendation service for words related to one seed word. Each KRResult is
 * mapped to an SEKRResult carrying the word, the exact, phrase and broad page views, the
 * competition and the group. A nonzero reply status is logged as an error and gives null, while
 * success with no results gives an empty array. The remaining interface members throw
 * NotSupportedException instead of returning a failed OperResult, so callers get an exception from
 * them.
 */
using System;
using SEAPICommons.common;

namespace SEAPICommons.API.baiduV3
{
    using com.baidu.api.sem.pro.v2.krV2;

    /// <summary>
    /// 百度关键词推荐服务（krV2）：按种子词反搜推荐词。只有种子词反搜有调用方，
    /// 文件方式的反搜、文件状态、文件路径与配额不提供。
    /// </summary>
    internal class BaiduV3KRService : BaseService, IKRService
    {
        AuthHeader header = null;

        public BaiduV3KRService(SEAuthHeader seheader)
        {
            header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;
        }

        #region IKRService 成员
        /// <summary>
        /// 种子词反搜：过滤条件只发送匹配方式与最大个数；调用失败时返回null
        /// </summary>
        public SEKRResult[] GetKRByseedWord(string seedWord, SESeedFilter seedFilter)
        {
            KRServiceClient service = new KRServiceClient();
            SeedFilter filter = new SeedFilter();
            // A null seedFilter throws here, before any remote call.
            filter.matchType = seedFilter.MatchType;
            filter.maxNum = seedFilter.MaxNum;
            KRResult[] krResults = null;
            // krResults is passed by ref, starts as null, and is filled by the service.
            ResHeader result = service.getKRbySeedWord(header, seedWord, filter, ref krResults);

            string message = "[Baidu.GetKRByseedWord] - seedWord=" + seedWord +
                ", status=" + result.status +
                ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota;
            if (0 != result.status)
            {
                log.Error(message);
                return null;
            }
            log.Debug(message);

            // Null results on success become an empty array, so a null return from this method
            // always means the call failed.
            if (krResults == null) return new SEKRResult[0];
            SEKRResult[] rets = new SEKRResult[krResults.Length];
            // Each entry is read directly, so a null entry in the reply would throw.
            for (int i = 0; i < krResults.Length; i++)
            {
                SEKRResult r = new SEKRResult();
                r.Word = krResults[i].word;
                r.ExactPV = krResults[i].exactPV;
                r.PhrasePV = krResults[i].phrasePV;
                r.BroadPV = krResults[i].broadPV;
                r.Competition = krResults[i].competition;
                r.Group = krResults[i].group;
                rets[i] = r;
            }
            return rets;
        }

        public string GetKRFileIdbySeedWord(string[] seedWords, SESeedFilter seedFilter)
        {
            throw new NotSupportedException("百度关键词推荐：不提供文件方式的反搜");
        }

        public OperResult GetKRFileState(string krFileId, out int isGenerated)
        {
            throw new NotSupportedException("百度关键词推荐：不提供文件方式的反搜");
        }

        public OperResult GetKRFilePath(string krFileId, out string filePath)
        {
            throw new NotSupportedException("百度关键词推荐：不提供文件方式的反搜");
        }

        public OperResult GetKRQuota(out long total, out long remain)
        {
            throw new NotSupportedException("百度关键词推荐：不提供配额查询");
        }
        #endregion
    }
}
