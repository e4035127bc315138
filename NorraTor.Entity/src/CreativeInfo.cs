/*
 * Holds one creative row as string properties plus an int media ID, and derives from OperateInfo.
 * Each setter stores its value without trimming or checks, so an unset string reads as null and
 * MediaID as 0.
 */
namespace NorraTor.Entity
{
    /// <summary>
    /// A creative (idea) row of a bulk operation or an account download.
    /// </summary>
    public class CreativeInfo : OperateInfo
    {
        /// <summary>
        /// AccName, PlanName and UnitName sit beside the plan and unit IDs. Nothing here keeps a
        /// name and its ID in step.
        /// </summary>
        private string accName;
        /// <summary>
        /// The plan, unit and creative IDs are kept as text rather than numbers, so values such as
        /// "012" and "12" stay distinct.
        /// </summary>
        private string pid;
        private string planName;
        private string uid;
        private string unitName;
        private string id;
        /// <summary>
        /// Name and Description1 and Description2 are stored with no length limit or trimming in
        /// this class.
        /// </summary>
        private string name;
        private string description1;
        private string description2;
        /// <summary>
        /// Desktop and mobile URLs are separate fields. Leaving the mobile pair null does not copy
        /// the desktop values into them.
        /// </summary>
        private string destinationUrl;
        private string displayUrl;
        private string mobileDestinationUrl;
        private string mobileDisplayUrl;
        /// <summary>
        /// Pause and Status are strings here, unlike the int Pause of AGTaskInfo. Whatever text a
        /// source supplies is kept without conversion.
        /// </summary>
        private string pause;
        private string status;
        /// <summary>
        /// MediaID is the only numeric field of this class and defaults to 0 when it is not set.
        /// </summary>
        private int mediaID;

        /// <summary>
        /// 账户名
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 计划ID
        /// </summary>
        public string PID
        {
            get { return pid; }
            set { pid = value; }
        }

        /// <summary>
        /// 计划名
        /// </summary>
        public string PlanName
        {
            get { return planName; }
            set { planName = value; }
        }

        /// <summary>
        /// 单元ID
        /// </summary>
        public string UID
        {
            get { return uid; }
            set { uid = value; }
        }

        /// <summary>
        /// 单元名
        /// </summary>
        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        /// <summary>
        /// 创意ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 描述1
        /// </summary>
        public string Description1
        {
            get { return description1; }
            set { description1 = value; }
        }

        /// <summary>
        /// 描述2
        /// </summary>
        public string Description2
        {
            get { return description2; }
            set { description2 = value; }
        }

        /// <summary>
        /// 访问URL
        /// </summary>
        public string DestinationUrl
        {
            get { return destinationUrl; }
            set { destinationUrl = value; }
        }

        /// <summary>
        /// 显示URL
        /// </summary>
        public string DisplayUrl
        {
            get { return displayUrl; }
            set { displayUrl = value; }
        }

        /// <summary>
        /// 移动访问URL
        /// </summary>
        public string MobileDestinationUrl
        {
            get { return mobileDestinationUrl; }
            set { mobileDestinationUrl = value; }
        }

        /// <summary>
        /// 移动显示URL
        /// </summary>
        public string MobileDisplayUrl
        {
            get { return mobileDisplayUrl; }
            set { mobileDisplayUrl = value; }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public string Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 媒体ID
        /// </summary>
        public int MediaID
        {
            get { return mediaID; }
            set { mediaID = value; }
        }
    }
}
