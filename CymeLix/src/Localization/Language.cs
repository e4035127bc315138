namespace CymeLix.Localization
{
    /// <summary>
    /// 界面文字
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// 执行地域下拉框中默认代理的提示项
        /// </summary>
        public static readonly string FrmBid_Msg_SelectLocationOfDefaultProxy = "请选择代理地域";
    }
}
