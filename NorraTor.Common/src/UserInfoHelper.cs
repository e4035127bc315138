/*
 * Keeps one shared holder for the signed-in user's data and the program's settings, created on
 * first use. GetInstance builds the single UserInfoHelper under lockObj with a check before and
 * after taking the lock. The Custom property uses the same lock in the same way to create its
 * UserCustom. Account's object is created together with the holder. Other code reaches this state
 * through GetInstance().Account and GetInstance().Custom; for example, the report-job code reads
 * AuthHeader, UserCID and CurUserAccountInfo from it.
 */
using System.Collections.Generic;
using NorraTor.Entity;

namespace NorraTor.Common
{
    /// <summary>
    /// Holds the signed-in user (Account) and the application's own settings (Custom) for the
    /// whole program. Login fills Account; the start of the program fills Custom.AppInfo.
    /// </summary>
    public class UserInfoHelper
    {
        /// <summary>
        /// Stays null until the first GetInstance call, which replaces it once.
        /// </summary>
        private static UserInfoHelper instance = null;
        /// <summary>
        /// Guards both the creation of the holder and the lazy creation of custom.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// Created along with the holder and never replaced, because Account has no setter; callers
        /// change its properties instead.
        /// </summary>
        private UserAccount account = new UserAccount();
        /// <summary>
        /// Left null so that the first read of Custom creates it.
        /// </summary>
        private UserCustom custom = null;

        private UserInfoHelper()
        {
        }

        public static UserInfoHelper GetInstance()
        {
            if (instance == null)
            {
                lock (lockObj)
                {
                    // Checked again inside the lock, so two threads that both saw null still
                    // create only one instance.
                    if (instance == null)
                    {
                        instance = new UserInfoHelper();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public UserAccount Account
        {
            get { return account; }
        }

        /// <summary>
        /// 程序配置信息
        /// </summary>
        public UserCustom Custom
        {
            get
            {
                // The first check skips the lock after custom exists; the second check inside the
                // lock stops a second UserCustom from replacing the first.
                if (custom == null)
                {
                    lock (lockObj)
                    {
                        if (custom == null)
                        {
                            custom = new UserCustom();
                        }
                    }
                }
                return custom;
            }
        }
    }

    public class UserAccount
    {
        /// <summary>
        /// Starts as an empty list, but the setter accepts null, which is why GetSelectedAccidList
        /// checks for null.
        /// </summary>
        private List<ZallaBexInfo> curUserAccountInfo = new List<ZallaBexInfo>();
        /// <summary>
        /// Key is an int ID; each value is the list of accounts stored under it. Starts empty.
        /// </summary>
        private Dictionary<int, List<ZallaBexInfo>> superAccoutInfo = new Dictionary<int, List<ZallaBexInfo>>();

        //登录信息
        public AGAuthHeader AuthHeader { get; set; }
        public LoginStatus LoginStatus { get; set; }
        public CusRoleLicense CurUserRoleLicense { get; set; }
        //用户ID及用户名
        public int UserCID { get; set; }
        public string UserName { get; set; }
        //企业ID
        public int CustomerCID { get; set; }

        //当前用户的账户
        public List<ZallaBexInfo> CurUserAccountInfo
        {
            get { return curUserAccountInfo; }
            set { curUserAccountInfo = value; }
        }

        //按媒体ID保存的账户
        public Dictionary<int, List<ZallaBexInfo>> SuperAccoutInfo
        {
            get { return superAccoutInfo; }
            set { superAccoutInfo = value; }
        }
    }

    /// <summary>
    /// The config, database-structure, customer-setting and column-list fields start as new empty
    /// objects, while AppInfo and CustomCols stay null until something assigns them.
    /// </summary>
    public class UserCustom
    {
        /// <summary>
        /// Exposed only through a getter, so callers change the object in place rather than
        /// replacing it.
        /// </summary>
        private Config.UserConfig userConfig = new Config.UserConfig();
        private Config.AGDBConfig dbConfig = new Config.AGDBConfig();
        private AGCustomerSetting customerSetting = new AGCustomerSetting();
        private List<AGNewRevDetailDef> eidCols = new List<AGNewRevDetailDef>();

        public AGApplicationInfo AppInfo { get; set; }

        //已保存的用户及其设置
        public Config.UserConfig UserConfig
        {
            get { return userConfig; }
        }

        //本地数据库结构
        public Config.AGDBConfig DBConfig
        {
            get { return dbConfig; }
        }

        public AGCustomerSetting CustomerSetting
        {
            get { return customerSetting; }
            set { customerSetting = value; }
        }

        //自定义收益列
        public List<AGRevDef> CustomCols { get; set; }

        public List<AGNewRevDetailDef> EidCols
        {
            get { return eidCols; }
            set { eidCols = value; }
        }
    }
}
