namespace NorraTor.Entity
{
    /// <summary>
    /// 检测任务
    /// </summary>
    public class CrawlerTask
    {
        public CrawlerTask()
        { }
    }
}
