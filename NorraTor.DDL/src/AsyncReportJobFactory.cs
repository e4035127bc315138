/*
 * Lazily creates one shared factory and maps a numeric report task type to a new IAsyncReportJob.
 * Types 1, 2 and 3 all give a cost report job, 4 a tracking job, 6 a union job and 7 a union daily
 * job. Every other value, 5 included, gives null, so callers must check the result.
 */
using NorraTor.Interface;

namespace NorraTor.DDL
{
    /// <summary>
    /// 异步报表下载任务工厂
    /// </summary>
    internal class AsyncReportJobFactory
    {
        #region 静态实例对象
        /// <summary>
        /// Set on the first GetInstance call and reused by every later call.
        /// </summary>
        private static AsyncReportJobFactory instance = null;

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static AsyncReportJobFactory GetInstance()
        {
            if (instance == null)
            {
                instance = new AsyncReportJobFactory();
            }
            return instance;
        }
        #endregion

        public IAsyncReportJob CreateAsyncReportJob(int taskType)
        {
            if (taskType == 1)
            {
                return new AsyncCostReportJob();
            }
            if (taskType == 2)
            {
                return new AsyncCostReportJob();
            }
            if (taskType == 3)
            {
                return new AsyncCostReportJob();
            }
            if (taskType == 4)
            {
                return new AsyncTrackingReportJob();
            }
            if (taskType == 6)
            {
                return new AsyncUnionReportJob();
            }
            if (taskType == 7)
            {
                return new AsyncUnionDailyReportJob();
            }
            return null;
        }
    }

}
