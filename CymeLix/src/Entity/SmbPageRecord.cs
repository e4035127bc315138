/*
 * Builds an SmbPageRecord from an existing PageRecord by copying the listed properties into a new
 * object, and adds two per-record flags that start false.
 */
using GarraVia.Entity;

namespace CymeLix.Entity
{
    /// <summary>
    /// 新的PageRecord 子类，保证操作是独立的
    /// </summary>
    class SmbPageRecord : PageRecord
    {
        /// <summary>
        /// Any PageRecord property not named in the initializer keeps its default value on the new
        /// instance.
        /// </summary>
        public static SmbPageRecord GetInstance(PageRecord pr)
        {
            return new SmbPageRecord()
            {
                Code = pr.Code,
                Description = pr.Description,
                Keyword = pr.Keyword,
                LocalFilePath = pr.LocalFilePath,
                PageNo = pr.PageNo,
                RecordItems = pr.RecordItems,
                Se = pr.Se,
                SnapshotUrl = pr.SnapshotUrl,
                StatusInfo = pr.StatusInfo
            };
        }
        
        /// <summary>
        /// 抓取守护服务时，将正在抓取的记录设置为true，查询关键字时候，跳过该记录，用于查询时不会清除掉正在抓取的
        /// </summary>
        public bool IsSemExist = false;
        /// <summary>
        /// 手动取消抓取，将正在抓取的记录设置为true,用于判断是否需要移除监控队列
        /// </summary>
        public bool CanceledByUser = false;
    }
}
