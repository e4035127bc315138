/*
 * Adds one mobile destination URL string to the V2 keyword entity, alongside the inherited PC URL;
 * it stays null until set, and its documented length limit is not enforced here.
 */
using SEAPICommons.common;

namespace SEAPICommons.common.Entity.baiduV3
{
    public class SEKeywordBaiduV3:SEKeywordBaiduV2
    {
        /// <summary>
        /// 移动端访问url
        /// 描述：关键词对应移动端访问url
        /// 是否必填：空为单元与计划地址，关键词URL未设置时页面中显示：使用单元URL与“使用推广计划URL”，留空时，也将显示单元与计划URL。在临港地区使用此参数时单元级和计划级不设置移动端url参数
        /// 数据类型：String型，url长度不能超过1024
        /// 数据格式：url长度不能超过1024
        /// </summary>
        public string MobileDestinationUrl
        {
            get { return mobileDestinationUrl; }
            set { mobileDestinationUrl = value; }
        }

        private string mobileDestinationUrl = null;
    }
}
