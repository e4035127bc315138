/*
 * Adds lookup by column name to a list of columns.
 */
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// Columns in order, also found by column name.
    /// </summary>
    public class ColumnCollection : List<Column>
    {
        /// <summary>
        /// Linear, case-sensitive scan that returns the first match or null. With duplicate names,
        /// the later columns are never found.
        /// </summary>
        public Column this[string columnName]
        {
            get
            {
                foreach (Column col in this)
                {
                    if (col.ColumnName == columnName) return col;
                }
                return null;
            }
        }

        public bool Contains(string columnName)
        {
            return this[columnName] != null;
        }
    }
}
