using System.Collections.Generic;
using System.Data;

namespace NorraTor.Common.DbReltOprt
{
    public class AGSqliteProps
    {
        /// <summary>
        /// 删除表上由这些列组成的索引（批量插入之前）
        /// </summary>
        public static void DropIndex(SQLite.SQLite sqlite, string tableName, List<string> columns)
        {
            // A missing table is left alone, and its name is matched case-sensitively.
            if (!sqlite.IsTableExisted(tableName)) return;
            // Inner quotes are doubled so a name holding a quote stays one identifier.
            DataTable indexes = sqlite.GetDataTable("PRAGMA index_list(\"" + tableName.Replace("\"", "\"\"") + "\")");
            foreach (DataRow index in indexes.Rows)
            {
                string indexName = index["name"].ToString();
                DataTable indexColumns = sqlite.GetDataTable("PRAGMA index_info(\"" + indexName.Replace("\"", "\"\"") + "\")");
                List<string> names = new List<string>();
                foreach (DataRow col in indexColumns.Rows)
                {
                    names.Add(col["name"].ToString().ToLower());
                }
                // Equal counts plus containment make the match: an index on (a,b) matches [b,a]
                // but not [a] or [a,b,c].
                if (names.Count != columns.Count) continue;
                bool same = true;
                foreach (string column in columns)
                {
                    if (!names.Contains(column.ToLower())) same = false;
                }
                if (same)
                {
                    // Every matching index is dropped, not only the first.
                    sqlite.ExecuteNonQuery("DROP INDEX \"" + indexName.Replace("\"", "\"\"") + "\"");
                }
            }
        }
    }
}
