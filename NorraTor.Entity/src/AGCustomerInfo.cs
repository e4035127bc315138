/*
 * Carries one customer's identity, contact details, status flags and audit fields as plain
 * properties. Each getter returns its field and each setter stores any value, with no validation
 * or change tracking.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// The customer (company) as the user centre shows and updates it.
    /// </summary>
    public class AGCustomerInfo
    {
        /// <summary>
        /// cid is 0 until set, so a fresh object cannot be told apart from a customer whose id is
        /// 0.
        /// </summary>
        private int cid;
        /// <summary>
        /// cname and company are held apart; nothing copies one into the other.
        /// </summary>
        private string cname;
        private string company;
        private string contact;
        /// <summary>
        /// Phone, email, address, domain and url are free strings: no format is checked, and each
        /// is null until set.
        /// </summary>
        private string phone;
        private string email;
        private string address;
        private string domain;
        private string url;
        /// <summary>
        /// status and delete are ints rather than bools, so values other than 0 and 1 pass through
        /// unchanged.
        /// </summary>
        private int status;
        private int delete;
        /// <summary>
        /// Neither time is stamped automatically: both stay DateTime.MinValue until set, and
        /// updatetime does not change when another property is written.
        /// </summary>
        private DateTime createtime;
        private DateTime updatetime;
        /// <summary>
        /// modifier is a plain string and is not filled in when a setter runs.
        /// </summary>
        private string modifier;

        /// <summary>
        /// 客户ID
        /// </summary>
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 客户名
        /// </summary>
        public string Cname
        {
            get { return cname; }
            set { cname = value; }
        }

        /// <summary>
        /// 公司
        /// </summary>
        public string Company
        {
            get { return company; }
            set { company = value; }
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
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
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
        /// 地址
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// 域名
        /// </summary>
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        /// <summary>
        /// 网址
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 删除标志
        /// </summary>
        public int Delete
        {
            get { return delete; }
            set { delete = value; }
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
