/*
 * Chooses which connection string ConnectionFactory tries first; the upper-case names are aliases.
 */
namespace MySQLPackage
{
    /// <summary>
    /// 读写标识：选择主库、备库优先或触发缓存库
    /// </summary>
    public enum ReadFlag
    {
        Write,
        WRITE = Write,
        Master,
        MASTER = Master,
        BACKUPFIRST,
        TRIGGER_CACHE
    }
}
