/*
 * Records a file path and an MD5 string for each of the account, campaign, ad group, keyword and
 * creative levels, paired by property name. The properties only store and return their values. The
 * per-level strings start as string.Empty, so an unset path reads as empty rather than null.
 */
namespace SEAPICommons.common{
	using SEAPICommons.common.Entity;

	using Google.Api.Ads.AdWords.Lib;
	using Google.Api.Ads.Common.Lib;
	using Google.Api.Ads.Common.Util.Reports;				
	using Google.Api.Ads.AdWords.Util.Reports;	



	public class SEReportStatus{
	    private string accountFilePath = string.Empty;
        private string accountFileMd5 = string.Empty;

	    private string campaignFilePath = string.Empty;
        private string campaignFileMd5 = string.Empty;

	    private string adgroupFilePath = string.Empty;
        private string adgroupFileMd5 = string.Empty;

	    private string keywordFilePath = string.Empty;
        private string keywordFileMd5 = string.Empty;

	    private string creativeFilePath = string.Empty;
        private string creativeFileMd5 = string.Empty;

        /// <summary>
        /// These two arrays start as null. Nothing ties their lengths or order together, so callers
        /// that pair paths with MD5 strings by index must keep both arrays aligned.
        /// </summary>
        private string[] _newCreativeFilePaths;
        private string[] _newCreativeFileMd5s;

	    #region Public
	    public string AccountFilePath{
            get { return accountFilePath; }
            set { accountFilePath = value; }
        }
        public string AccountFileMd5{
            get { return accountFileMd5; }
            set { accountFileMd5 = value; }
        }
        public string CampaignFilePath{
            get { return campaignFilePath; }
            set { campaignFilePath = value; }
        }
        public string CampaignFileMd5{
            get { return campaignFileMd5; }
            set { campaignFileMd5 = value; }
        }
        public string AdgroupFilePath{
            get { return adgroupFilePath; }
            set { adgroupFilePath = value; }
        }
        public string AdgroupFileMd5{
            get { return adgroupFileMd5; }
            set { adgroupFileMd5 = value; }
        }
        public string KeywordFilePath{
            get { return keywordFilePath; }
            set { keywordFilePath = value; }
        }
        public string KeywordFileMd5{
            get { return keywordFileMd5; }
            set { keywordFileMd5 = value; }
        }
        public string CreativeFilePath{
            get { return creativeFilePath; }
            set { creativeFilePath = value; }
        }
        public string CreativeFileMd5{
            get { return creativeFileMd5; }
            set { creativeFileMd5 = value; }
        }

        /// <summary>
        /// Written as one-line properties with lowercase names, but they behave like the others:
        /// get returns the array reference and set replaces it.
        /// </summary>
        public string[] newCreativeFilePaths { get { return _newCreativeFilePaths; } set { _newCreativeFilePaths = value; } }
        public string[] newCreativeFileMd5s { get { return _newCreativeFileMd5s; } set { _newCreativeFileMd5s = value; } }
	    #endregion
	}
}
