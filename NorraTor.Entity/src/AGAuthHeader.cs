namespace NorraTor.Entity
{
    /// <summary>
    /// The logged-in user's credentials, sent in the header of every backend call.
    /// </summary>
    public class AGAuthHeader
    {
        private string userID;
        private string passWord;
        private int systemID;
        private string version;
        private int productID;
        private bool isSavedPassword;

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord
        {
            get { return passWord; }
            set { passWord = value; }
        }

        /// <summary>
        /// 系统ID
        /// </summary>
        public int SystemID
        {
            get { return systemID; }
            set { systemID = value; }
        }

        /// <summary>
        /// 版本
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductID
        {
            get { return productID; }
            set { productID = value; }
        }

        /// <summary>
        /// 是否保存密码
        /// </summary>
        public bool IsSavedPassword
        {
            get { return isSavedPassword; }
            set { isSavedPassword = value; }
        }
    }
}
