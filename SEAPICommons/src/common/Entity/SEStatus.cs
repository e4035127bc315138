/*
 * Pairs an account-linked id with an integer status; both start at -1 until they are set.
 */
namespace SEAPICommons.common.Entity
{
    public class SEStatus
    {
        private long id = -1;
        private int status = -1;

        public SEStatus(){}

        /// <summary>
        /// 与账户结合的编号
        /// </summary>
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

    }
}
