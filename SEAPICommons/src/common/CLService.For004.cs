using System;
using SEAPICommons.API.baiduV3;

namespace SEAPICommons.common
{
    public partial class CLService
    {
        private IKRService krService;

        /// <summary>
        /// Keywords related to a seed word through the media's keyword-research service. Only
        /// Baidu (Se 1) has one here, on krV2; for the other media the call is refused.
        /// </summary>
        public SEKRResult[] GetKRByseedWord(string seedWord, SESeedFilter seedFilter)
        {
            if (header.Se != 1)
                throw new NotSupportedException("媒体 " + header.Se + " 没有关键词推荐服务");
            if (krService == null) krService = new BaiduV3KRService(header);
            return krService.GetKRByseedWord(seedWord, seedFilter);
        }
    }
}
