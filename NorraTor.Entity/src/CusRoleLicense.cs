namespace NorraTor.Entity
{
    /// <summary>
    /// A customer's role and its licence for the product.
    /// </summary>
    public class CusRoleLicense
    {
        private int cid;
        private string cname;
        private int roleId;
        private LicenseInfo licenseInfo;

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
        /// 角色ID
        /// </summary>
        public int RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }

        /// <summary>
        /// 授权信息
        /// </summary>
        public LicenseInfo LicenseInfo
        {
            get { return licenseInfo; }
            set { licenseInfo = value; }
        }
    }
}
