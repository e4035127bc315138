namespace NorraTor.Entity
{
    /// <summary>
    /// A remembered login and the user's SEM settings.
    /// </summary>
    public class User
    {
        private int userID;
        private string userName;
        private string password;
        private bool isSavedPassword;
        private SEMSettings semSettings;

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID
        {
            get { return userID; }
            set { userID = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// 是否保存密码
        /// </summary>
        public bool IsSavedPassword
        {
            get { return isSavedPassword; }
            set { isSavedPassword = value; }
        }

        /// <summary>
        /// SEM设置
        /// </summary>
        public SEMSettings SEMSettings
        {
            get { return semSettings; }
            set { semSettings = value; }
        }
    }
}
