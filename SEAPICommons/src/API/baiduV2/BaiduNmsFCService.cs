/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
using NMSAPIV2.AdService;
using com.baidu.api;
using log4net;
using SEAPICommons.common;
using SEAPICommons.common.Entity;

namespace SEAPICommons.API.baiduV2
{
    public class BaiduNmsFCService
    {
        public BaiduNmsFCService()
        {
        }
    }
}
