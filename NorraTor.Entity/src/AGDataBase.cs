using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// A local database of the layout and its tables, keyed by lower-case table name.
    /// </summary>
    public class AGDataBase
    {
        private string dbName;
        private bool isBaseDB;
        private Dictionary<string, AGDataTable> tables = new Dictionary<string, AGDataTable>();

        /// <summary>
        /// 数据库名
        /// </summary>
        public string DBName
        {
            get { return dbName; }
            set { dbName = value; }
        }

        /// <summary>
        /// 是否基础库
        /// </summary>
        public bool IsBaseDB
        {
            get { return isBaseDB; }
            set { isBaseDB = value; }
        }

        /// <summary>
        /// 表
        /// </summary>
        public Dictionary<string, AGDataTable> Tables
        {
            get { return tables; }
            set { tables = value; }
        }
    }
}
