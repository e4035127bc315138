/*
 * Holds one ad unit's data as plain properties: ids, names, max price, negative word lists, pause
 * flags, status, unit line and type. The ids, MaxPrice, PauseStatus, UnitLine and Type default to
 * -1, while names and word lists default to null and Pause to false. No value is checked when set.
 */
using System;

namespace SEAPICommons.common
{
    public class SEUnitBaiduV2
    {
        /// <summary>
        /// Status has no initializer and starts at 0, unlike the other numeric fields, which start
        /// at -1.
        /// </summary>
        private int status;
        private long unitId = -1;
        private long planId = -1;
        private string planName = null;
        private string unitName = null;
        private double maxPrice = -1;
        private string[] negativeWords = null;
        private string[] exactNegativeWords = null;
        /// <summary>
        /// Pause and PauseStatus are stored separately, and nothing here keeps them consistent.
        /// </summary>
        private bool pause = false;
        private int pauseStatus = -1;
        private int unitLine = -1;
        private int type = -1;

        public long UnitId
        {
            get { return unitId; }
            set { unitId = value; }
        }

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

        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        public double MaxPrice
        {
            get { return maxPrice; }
            set { maxPrice = value; }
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

        public int UnitLine
        {
            get { return unitLine; }
            set { unitLine = value; }
        }

        public int Type
        {
            get { return type; }
            set { type = value; }
        }


    }
}
