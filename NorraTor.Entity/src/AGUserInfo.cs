/*
 * Carries one user's identity, password, contact details and audit times as get/set properties
 * over private fields; no property validates, converts or links to another, so each returns
 * exactly what was last assigned.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// A user of the customer as the user centre shows it.
    /// </summary>
    public class AGUserInfo
    {
        /// <summary>
        /// Defaults to 0 until assigned, so an ID of 0 cannot be told apart from an unset one.
        /// </summary>
        private int userID;
        private string userName;
        /// <summary>
        /// Kept as the exact string assigned; nothing in this class transforms or checks it.
        /// </summary>
        private string password;
        private string contact;
        private string telephone;
        private string email;
        /// <summary>
        /// These three DateTime fields are value types, so an unset time reads as DateTime.MinValue
        /// rather than null, and a caller must compare against that value to detect a missing time.
        /// </summary>
        private DateTime lastLogin;
        private DateTime createtime;
        private DateTime updatetime;
        /// <summary>
        /// Null until assigned, like the other string fields.
        /// </summary>
        private string modifier;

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
            // Stores the given string as is, with no trimming and no check for null or empty.
            set { password = value; }
        }

        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact
        {
            get { return contact; }
            set { contact = value; }
        }

        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone
        {
            get { return telephone; }
            set { telephone = value; }
        }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// 最后登录
        /// </summary>
        public DateTime LastLogin
        {
            get { return lastLogin; }
            set { lastLogin = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime Createtime
        {
            get { return createtime; }
            set { createtime = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime Updatetime
        {
            get { return updatetime; }
            set { updatetime = value; }
        }

        /// <summary>
        /// 修改人
        /// </summary>
        public string Modifier
        {
            get { return modifier; }
            set { modifier = value; }
        }
    }
}
