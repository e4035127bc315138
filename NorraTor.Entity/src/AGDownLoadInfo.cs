/*
 * Holds one download task record. It adds a task type, CKey, file name, status and a route-data
 * flag to the account and report-date fields it inherits from AGUpdateTimeInfo, and Clone copies
 * both sets into a new instance.
 */
namespace NorraTor.Entity
{
    public class AGDownLoadInfo : AGUpdateTimeInfo
    {
        private bool isContainsRouteData = false;
        private string ckey = null;
        private string fileName = null;
        private int status = 0;
        private int taskType = 0;

        public int TaskType
        {
            get { return taskType; }
            set { taskType = value; }
        }

        public string CKey
        {
            get { return ckey; }
            set { ckey = value; }
        }

        public bool IsContainsRouteData
        {
            get { return isContainsRouteData; }
            set { isContainsRouteData = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// Copies all five fields of this class and all five inherited ones by property assignment.
        /// Each is a value type or a string, so a later change to either object does not show in
        /// the other.
        /// </summary>
        public AGDownLoadInfo Clone()
        {
            AGDownLoadInfo ad = new AGDownLoadInfo();
            ad.TaskType = this.TaskType;
            ad.CKey = this.CKey;
            ad.Cid = this.Cid;
            ad.Accid = this.Accid;
            ad.AccName = this.AccName;
            ad.RptDate = this.RptDate;
            ad.UpdateTime = this.UpdateTime;
            ad.FileName = this.FileName;
            ad.IsContainsRouteData = this.IsContainsRouteData;
            ad.Status = this.Status;
            return ad;
        }
    }
}
