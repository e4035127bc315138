namespace CymeLix
{
    /// <summary>
    /// 账户下载控件的状态值
    /// </summary>
    public enum DownStatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        UNWork = -1,
        /// <summary>
        /// 已结束（取消或出错）
        /// </summary>
        Complete = 1,
        /// <summary>
        /// 已下载，待保存到数据库
        /// </summary>
        SaveDB = 3,
        /// <summary>
        /// 处理结束，数据已保存（与Complete一样视为结束）
        /// </summary>
        Error = 4,
    }

    /// <summary>
    /// 下载记录的状态（DOWNLOAD_INFO.STATUS）
    /// </summary>
    public enum OperatorStateEnum
    {
        /// <summary>
        /// 用户终止
        /// </summary>
        Cancel = 2,
    }
}
