namespace NorraTor.DataController.SQLite
{
    /// <summary>
    /// The SQLite wrapper under the name the account-tree store uses.
    /// </summary>
    public class SQLite : NorraTor.SQLite.SQLite
    {
    }
}
