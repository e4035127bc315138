namespace NorraTor.Entity
{
    /// <summary>
    /// A domain of the customer.
    /// </summary>
    public class AGDomainInfo
    {
        private int id;
        private string url;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 域名
        /// </summary>
        public string URL
        {
            get { return url; }
            set { url = value; }
        }
    }
}
