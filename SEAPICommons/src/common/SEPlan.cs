/*
 * Adds device, show-probability, IP-exclusion, offline-time, price-ratio and date-range fields,
 * plus two Specified flags, to the base plan. Each field is stored privately behind a plain
 * get/set property. Each starts at -1, null, DateTime.MinValue or false rather than a usable
 * value, the same convention as the base class's fields.
 */
using System;

namespace SEAPICommons.common
{
    /// <summary>
    /// 推广计划（百度V3、360 的扩展字段）
    /// </summary>
    public class SEPlan : SEPlanBaiduV2
    {
        private int device = -1;
        private int showProb = -1;
        private string[] excludeIp = null;
        private OfflineTime[] offlineTime = null;
        private float priceRatio = -1;
        /// <summary>
        /// Both dates default to DateTime.MinValue, so a plan with no dates set holds the same
        /// value in each.
        /// </summary>
        private DateTime startDate = DateTime.MinValue;
        private DateTime endDate = DateTime.MinValue;
        /// <summary>
        /// These flags stand beside the base class's RegionTarget and Schedule arrays, and nothing
        /// in this class sets them.
        /// </summary>
        private bool regionTargetSpecified = false;
        private bool scheduleSpecified = false;

        public int Device
        {
            get { return device; }
            set { device = value; }
        }

        public int ShowProb
        {
            get { return showProb; }
            set { showProb = value; }
        }

        public string[] ExcludeIp
        {
            get { return excludeIp; }
            set { excludeIp = value; }
        }

        public OfflineTime[] OfflineTime
        {
            get { return offlineTime; }
            set { offlineTime = value; }
        }

        public float PriceRatio
        {
            get { return priceRatio; }
            set { priceRatio = value; }
        }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public bool RegionTargetSpecified
        {
            get { return regionTargetSpecified; }
            set { regionTargetSpecified = value; }
        }

        public bool ScheduleSpecified
        {
            get { return scheduleSpecified; }
            set { scheduleSpecified = value; }
        }
    }
}
