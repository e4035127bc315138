namespace NorraTor.Entity
{
    /// <summary>
    /// Result of a login: status, error and the customers' role licences.
    /// </summary>
    public class LoginStatus
    {
        private int userId;
        private StatusCode statusCode;
        private ErrCode errCode;
        private string errMsg;
        private CusRoleLicense[] cusRoleLicensList;

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public StatusCode StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }

        /// <summary>
        /// 错误代码
        /// </summary>
        public ErrCode ErrCode
        {
            get { return errCode; }
            set { errCode = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrMsg
        {
            get { return errMsg; }
            set { errMsg = value; }
        }

        /// <summary>
        /// 客户角色授权
        /// </summary>
        public CusRoleLicense[] CusRoleLicensList
        {
            get { return cusRoleLicensList; }
            set { cusRoleLicensList = value; }
        }
    }
}
