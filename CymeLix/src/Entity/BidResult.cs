/*
 * Carries the outcome of one bid attempt: whether it succeeded, whether it should be retried,
 * whether it was forbidden or hit a download error, a free-form argument and a bid count. All
 * flags start false, the count starts at 0 and the argument starts as null.
 */
namespace CymeLix.Entity
{
    public partial class BidResult
    {
        bool isBidSuccess = false;
        bool isNeedRetry = false;
        object arg = null;
        int bidCnt = 0;

        public BidResult()
        {
            IsForbidden = false;
            IsDownloadError = false;
        }

        public bool IsBidSuccess
        {
            get { return isBidSuccess; }
            set { isBidSuccess = value; }
        }
        public bool IsNeedRetry
        {
            get { return isNeedRetry; }
            set { isNeedRetry = value; }
        }
        public object Arg
        {
            get { return arg; }
            set { arg = value; }
        }
        public int BidCnt
        {
            get { return bidCnt; }
            set { bidCnt = value; }
        }
        /// <summary>
        /// These two flags use separate backing fields that the constructor sets explicitly rather
        /// than through field initializers.
        /// </summary>
        bool isForbidden;
        bool isDownloadError;
        public bool IsForbidden { get => isForbidden; set => isForbidden = value; }
        public bool IsDownloadError { get => isDownloadError; set => isDownloadError = value; }
    }
}
