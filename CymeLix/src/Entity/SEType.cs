namespace CymeLix.Entity
{
    /// <summary>
    /// 媒体类型（与账户的SE值相同）
    /// </summary>
    public enum SEType
    {
        Baidu = 1,
        /// <summary>
        /// 百度搜索推广PC账户
        /// </summary>
        SMB_SEMPC = Baidu,
    }

    /// <summary>
    /// 定时任务类型
    /// </summary>
    public enum AutoTaskType
    {
        TYPE_KEYWORDS = 1,
    }

    /// <summary>
    /// 定时任务状态
    /// </summary>
    public enum AutoTaskStatus
    {
        TIMING_ENABLE = 1,
    }
}
