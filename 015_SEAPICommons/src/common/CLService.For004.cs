using System;

namespace SEAPICommons.common
{
    public partial class CLService
    {
        /// <summary>
        /// Keywords related to a seed word through the media's keyword-research service. No
        /// media client here has one (013 carries only an empty KR contract), so the call is
        /// refused.
        /// </summary>
        public SEKRResult[] GetKRByseedWord(string seedWord, SESeedFilter seedFilter)
        {
            throw new NotSupportedException("媒体 " + header.Se + " 没有关键词推荐服务");
        }
    }
}
