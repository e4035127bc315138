/*
 * Carries the account and report-date fields shared by download records. AGDownLoadInfo inherits
 * it, and its Clone copies all five of these values.
 */
using System;

namespace NorraTor.Entity
{
    public class AGUpdateTimeInfo
    {
        private string accName = null;
        private int cidField;

        private int accidField;

        /// <summary>
        /// Both dates start at default(DateTime), which is DateTime.MinValue, until set. AccName
        /// starts null and both IDs start at 0.
        /// </summary>
        private System.DateTime rptDateField;

        private System.DateTime updateTimeField;
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        public int Cid
        {
            get { return cidField; }
            set { cidField = value; }
        }

        public int Accid
        {
            get { return accidField; }
            set { accidField = value; }
        }

        public System.DateTime RptDate
        {
            get { return rptDateField; }
            set { rptDateField = value; }
        }

        public System.DateTime UpdateTime
        {
            get { return updateTimeField; }
            set { updateTimeField = value; }
        }
    }
}
