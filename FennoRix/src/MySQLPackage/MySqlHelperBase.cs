/*
 * Static helpers that build a MySqlCommand on a connection supplied by the caller, opening the
 * connection if needed. They run the command as a reader, as a non-query, or by filling a
 * DataTable.
 */
using System.Data;
using MySql.Data.MySqlClient;

namespace MySQLPackage
{
    /// <summary>
    /// 执行SQL的帮助类。连接未打开时先打开；连接由调用方关闭。
    /// </summary>
    public class MySqlHelperBase
    {
        public static MySqlDataReader ExcuteReader(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            // The caller disposes the returned reader and then the connection. While the reader is
            // open, the connection cannot run another command.
            return PrepareCommand(conn, cmdType, cmdText, cmdParms).ExecuteReader();
        }

        public static int ExecuteNonQuery(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            return PrepareCommand(conn, cmdType, cmdText, cmdParms).ExecuteNonQuery();
        }

        /// <summary>
        /// Results are buffered into a new DataTable, so the returned view no longer depends on the
        /// connection once this returns.
        /// </summary>
        public static DataView QueryDataView(MySqlConnection conn, CommandType cmdType, string cmdText, params MySqlParameter[] cmdParms)
        {
            DataTable table = new DataTable();
            new MySqlDataAdapter(PrepareCommand(conn, cmdType, cmdText, cmdParms)).Fill(table);
            return table.DefaultView;
        }

        private static MySqlCommand PrepareCommand(MySqlConnection conn, CommandType cmdType, string cmdText, MySqlParameter[] cmdParms)
        {
            // Only a connection that is not yet open gets opened. One open connection can
            // therefore serve several calls, and it stays open afterwards.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            MySqlCommand cmd = new MySqlCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            if (cmdParms != null)
                cmd.Parameters.AddRange(cmdParms);
            return cmd;
        }
    }
}
