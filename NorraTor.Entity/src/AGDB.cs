namespace NorraTor.Entity
{
    /// <summary>
    /// A named SQL statement of the local database layout (a table or an index).
    /// </summary>
    public class AGDB
    {
        private string name;
        private string sqlText;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 建表/建索引SQL
        /// </summary>
        public string SQLText
        {
            get { return sqlText; }
            set { sqlText = value; }
        }
    }
}
