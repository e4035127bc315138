namespace MySQLPackage
{
    /// <summary>
    /// 客户表名配置
    /// </summary>
    public class CidConfigHelper
    {
        /// <summary>
        /// 返回客户 cid 的表名。所有客户共用一张表，行按 cid 列区分（SQL 均带 cid 条件），
        /// 所以表名即逻辑名，如 "AD_BASE.AD3"。
        /// </summary>
        public static string GetTableName(string tableName, int cid)
        {
            return tableName;
        }
    }
}
