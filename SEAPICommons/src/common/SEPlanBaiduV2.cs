/*
 * Base plan entity with get/set properties over private fields, plus the Schedule and OfflineTime
 * classes used for time windows. Numbers default to -1, names and arrays to null, and Pause to
 * false. CLService treats any PlanId of zero or less as unknown, so a plan's default -1 makes
 * ResolvePlans look it up by PlanName before an update or delete.
 */
using System;

namespace SEAPICommons.common
{
    public class SEPlanBaiduV2
    {
        /// <summary>
        /// Default -1 sits in the "zero or less" range that the id-resolving code fills from the
        /// name.
        /// </summary>
        private long planId = -1;
        private string planName = null;
        private double budget = -1;
        private string[] regionTarget = null;
        private string[] negativeWords = null;
        private string[] exactNegativeWords = null;
        /// <summary>
        /// Pause is a plain bool defaulting to false, while PauseStatus and Status are ints
        /// starting at -1. Only those two ints can show that no value was given.
        /// </summary>
        private bool pause = false;
        private int pauseStatus = -1;
        private int status = -1;
        private int planLine = -1;
        private Schedule[] schedule = null;

        public long PlanId
        {
            get { return planId; }
            set { planId = value; }
        }

        public string PlanName
        {
            get { return planName; }
            set { planName = value; }
        }

        public double Budget
        {
            get { return budget; }
            set { budget = value; }
        }

        public string[] RegionTarget
        {
            get { return regionTarget; }
            set { regionTarget = value; }
        }

        public string[] NegativeWords
        {
            get { return negativeWords; }
            set { negativeWords = value; }
        }

        public string[] ExactNegativeWords
        {
            get { return exactNegativeWords; }
            set { exactNegativeWords = value; }
        }

        public bool Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        public int PauseStatus
        {
            get { return pauseStatus; }
            set { pauseStatus = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public int PlanLine
        {
            get { return planLine; }
            set { planLine = value; }
        }

        public Schedule[] Schedule
        {
            get { return schedule; }
            set { schedule = value; }
        }
    }

    /// <summary>
    /// 推广时段
    /// </summary>
    public class Schedule
    {
        public int WeekDay { get; set; }
        public int StartHour { get; set; }
        public int EndHour { get; set; }
    }

    /// <summary>
    /// 预算下线时间
    /// </summary>
    public class OfflineTime
    {
        public int Flag { get; set; }
        public DateTime Time { get; set; }
    }
}
