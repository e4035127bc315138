namespace NorraTor.Entity
{
    /// <summary>
    /// The customer's system settings (click mode, tracking, local accounts).
    /// </summary>
    public class AGCustomerSetting
    {
        private int cid;
        private int useClickMode;
        private bool useAgTracking;
        private string agTrackingEntry;
        private bool useLocalAccount;

        /// <summary>
        /// 客户ID
        /// </summary>
        public int CID
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 点击模式
        /// </summary>
        public int UseClickMode
        {
            get { return useClickMode; }
            set { useClickMode = value; }
        }

        /// <summary>
        /// 是否使用跟踪
        /// </summary>
        public bool UseAgTracking
        {
            get { return useAgTracking; }
            set { useAgTracking = value; }
        }

        /// <summary>
        /// 跟踪入口
        /// </summary>
        public string AGTrackingEntry
        {
            get { return agTrackingEntry; }
            set { agTrackingEntry = value; }
        }

        /// <summary>
        /// 是否允许本地账户
        /// </summary>
        public bool UseLocalAccount
        {
            get { return useLocalAccount; }
            set { useLocalAccount = value; }
        }
    }
}
