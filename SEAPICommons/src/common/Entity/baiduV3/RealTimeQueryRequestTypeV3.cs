/*
 * Gathers the fields of a real-time query as public auto-properties: which data to return, a date
 * range, a report type, ids, attribute filters and several integer options. Five of those options
 * also have a matching private status field, starting at -1, behind a PascalCase property. Nothing
 * in the class links a status to its option, so setting device leaves DeviceStatus unchanged.
 */
using System;

namespace SEAPICommons.common.Entity.baiduV3
{
    public class RealTimeQueryRequestTypeV3
    {
        public string[] performanceData { get; set; }
        /// <summary>
        /// Unset dates stay at DateTime.MinValue, and nothing checks that startDate comes before
        /// endDate.
        /// </summary>
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public int levelOfDetails { get; set; }
        /// <summary>
        /// SEReportAttribute resolves without a using directive because this namespace sits inside
        /// SEAPICommons.common.
        /// </summary>
        public SEReportAttribute[] attributes { get; set; }
        public int reportType { get; set; }
        public long[] statIds { get; set; }
        public int statRange { get; set; }
        public int unitOfTime { get; set; }
        public int number { get; set; }
        public int device { get; set; }


        private int deviceStatus=-1;
        private int levelOfDetailsStatus=-1;
        private int statRangeStatus=-1;
        private int unitOfTimeStatus=-1;
        private int numberStatus=-1;

        public int LevelOfDetailsStatus
        {
            get
            {
                return levelOfDetailsStatus;
            }
            set
            {
                levelOfDetailsStatus = value;
            }
        }

        public int StatRangeStatus
        {
            get
            {
                return statRangeStatus;
            }
            set
            {
                statRangeStatus = value;
            }
        }

        public int NumberStatus
        {
            get
            {
                return numberStatus;
            }
            set
            {
                numberStatus = value;
            }
        }

        public int DeviceStatus
        {
            get
            {
                return deviceStatus;
            }
            set
            {
                deviceStatus = value;
            }
        }

        public int UnitOfTimeStatus
        {
            get
            {
                return unitOfTimeStatus;
            }
            set
            {
                unitOfTimeStatus = value;
            }
        }
    }
}
