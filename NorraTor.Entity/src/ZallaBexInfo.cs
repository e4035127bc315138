namespace NorraTor.Entity
{
    /// <summary>
    /// An ad account of the customer (media, channel, credentials and state).
    /// </summary>
    public class ZallaBexInfo
    {
        private int accid;
        private string accname;
        private string accpass;
        private int cid;
        private int mediaId;
        private string mediaName;
        private int channelId;
        private string channelName;
        private int channelTypeId;
        private string token;
        private string authToken;
        private string developerToken;
        private string clientID;
        private string mcc;
        private string mccpwd;
        private string mccid;
        private int status;
        private int delFlag;
        private int accountType;
        private bool isLocalAccount;

        /// <summary>
        /// 账户ID
        /// </summary>
        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        /// <summary>
        /// 账户名
        /// </summary>
        public string Accname
        {
            get { return accname; }
            set { accname = value; }
        }

        /// <summary>
        /// 账户密码
        /// </summary>
        public string Accpass
        {
            get { return accpass; }
            set { accpass = value; }
        }

        /// <summary>
        /// 客户ID
        /// </summary>
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 媒体ID
        /// </summary>
        public int MediaId
        {
            get { return mediaId; }
            set { mediaId = value; }
        }

        /// <summary>
        /// 媒体名
        /// </summary>
        public string MediaName
        {
            get { return mediaName; }
            set { mediaName = value; }
        }

        /// <summary>
        /// 渠道ID
        /// </summary>
        public int ChannelId
        {
            get { return channelId; }
            set { channelId = value; }
        }

        /// <summary>
        /// 渠道名
        /// </summary>
        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }

        /// <summary>
        /// 渠道类型
        /// </summary>
        public int ChannelTypeId
        {
            get { return channelTypeId; }
            set { channelTypeId = value; }
        }

        /// <summary>
        /// token
        /// </summary>
        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        /// <summary>
        /// 授权token
        /// </summary>
        public string AuthToken
        {
            get { return authToken; }
            set { authToken = value; }
        }

        /// <summary>
        /// 开发者令牌
        /// </summary>
        public string DeveloperToken
        {
            get { return developerToken; }
            set { developerToken = value; }
        }

        /// <summary>
        /// 客户端ID
        /// </summary>
        public string ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }

        /// <summary>
        /// 第三方管理账户名
        /// </summary>
        public string Mcc
        {
            get { return mcc; }
            set { mcc = value; }
        }

        /// <summary>
        /// 第三方管理账户密码
        /// </summary>
        public string Mccpwd
        {
            get { return mccpwd; }
            set { mccpwd = value; }
        }

        /// <summary>
        /// 第三方管理账户客户端ID
        /// </summary>
        public string Mccid
        {
            get { return mccid; }
            set { mccid = value; }
        }

        /// <summary>
        /// 状态 (1 = 暂停)
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 删除标志
        /// </summary>
        public int DelFlag
        {
            get { return delFlag; }
            set { delFlag = value; }
        }

        /// <summary>
        /// 账户类型
        /// </summary>
        public int AccountType
        {
            get { return accountType; }
            set { accountType = value; }
        }

        /// <summary>
        /// 本地账户
        /// </summary>
        public bool IsLocalAccount
        {
            get { return isLocalAccount; }
            set { isLocalAccount = value; }
        }

        /// <summary>
        /// 搜索引擎: the account's media id (1 Baidu, 2 Google, 3 Sogou, ...).
        /// </summary>
        public int SE
        {
            get { return mediaId; }
        }

        /// <summary>
        /// 是否暂停: Status 1 is paused.
        /// </summary>
        public bool IsPaused
        {
            get { return status == 1; }
        }
    }
}
