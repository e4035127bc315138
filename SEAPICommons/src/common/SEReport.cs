/*
 * Carries the settings of one report request plus returned rows in PerformanceData. The private
 * fields give defaults for type, detail level, format, time unit, stat range and platform, so a
 * new instance already holds a full set of settings. Dates start at DateTime.MinValue, and ids,
 * attributes and data start as null.
 */
namespace SEAPICommons.common{

	using Google.Api.Ads.AdWords.Lib;
	using Google.Api.Ads.Common.Lib;
	using Google.Api.Ads.Common.Util.Reports;				
	using Google.Api.Ads.AdWords.Util.Reports;	

    
    using System;

    //百度ReportType = 2, reportFormat = 1, levelOfDetails = 2/3/4, unitOfTime = 5
	public class SEReport{
        private string[] performanceData = null;
        /// <summary>
        /// StartDate is read back through .Date while EndDate is returned as stored. A start set to
        /// 14:30 therefore reads as midnight of that day, but an end set to 14:30 keeps its time.
        /// </summary>
        private System.DateTime startDate = System.DateTime.MinValue;
        private System.DateTime endDate = System.DateTime.MinValue;
        private bool idOnly = false;
        private int reportType = 2;
        private int levelOfDetails = 2;
        private int format = 1;
        private int unitOfTime = 5;
        private int statRange = 2;
        /// <summary>
        /// Stays null until assigned, and the array reference is stored and returned as given, not
        /// copied.
        /// </summary>
        private long[] statIds = null;
        private int platform = 1;
        private SEReportAttribute[] attributes = null;

        #region Public
        public string[] PerformanceData{
            get { return performanceData; }
            set { performanceData = value; }
        }
        public DateTime StartDate{
            get { return startDate.Date; }
            set { startDate = value; }
        }
        public DateTime EndDate{
            get { return endDate; }
            set { endDate = value; }
        }
        public bool IDOnly{
            get { return idOnly; }
            set { idOnly = value; }
        }

        public int ReportType{
            get { return reportType; }
            set { reportType = value; }
        }
        public int LevelOfDetails{
            get { return levelOfDetails; }
            set { levelOfDetails = value; }
        }
        public int Format{
            get { return format; }
            set { format = value; }
        }
        public int UnitOfTime{
            get { return unitOfTime; }
            set { unitOfTime = value; }
        }
        public int StatRange{
            get { return statRange; }
            set { statRange = value; }
        }
        public long[] StatIds{
            get { return statIds; }
            set { statIds = value; }
        }
        public SEReportAttribute[] Attributes{
            get { return attributes; }
            set { attributes = value; }
        }
        public int Platform{
            get { return platform; }
            set { platform = value; }
        }
        #endregion
	}
}
