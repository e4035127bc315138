/*
 * Groups an array of SESiteUrlItem entries, each holding a pair of URL strings, under one unit id.
 * Both classes are plain get/set containers with defaults and no checks, so no URL is parsed or
 * validated here.
 */
namespace SEAPICommons.common.Entity
{
    public class SESiteUrl
    {
        /// <summary>
        /// Starts at -1 rather than 0 until a caller sets it.
        /// </summary>
        private long unitID = -1;

        /// <summary>
        /// Null until set; the getter returns the stored array, not a copy.
        /// </summary>
        private SESiteUrlItem[] siteUrlItem = null;

        /// <summary>
        /// 获取或设置推广单元id.
        /// </summary>
        public long UnitID
        {
            get
            {
                return unitID;
            }

            set
            {
                unitID = value;
            }
        }
    
        /// <summary>
        /// 获取或设置站内URL信息.
        /// </summary>
        public SESiteUrlItem[] SiteUrlItem
        {
            get
            {
                return siteUrlItem;
            }

            set
            {
                siteUrlItem = value;
            }
        }
    }

    public class SESiteUrlItem
    {
        /// <summary>
        /// Both URLs start null and are stored exactly as given.
        /// </summary>
        private string siteUrl = null;

        private string targetUrl = null;

        /// <summary>
        /// 获取或设置抓取URL.
        /// </summary>
        public string SiteUrl
        {
            get
            {
                return siteUrl;
            }

            set
            {
                siteUrl = value;
            }
        }

        /// <summary>
        /// 获取或设置展示URL.
        /// </summary>
        public string TargetUrl
        {
            get
            {
                return targetUrl;
            }

            set
            {
                targetUrl = value;
            }
        }
    }
}
