// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid columns, sort and format
// settings, DevExpress.Data enums and selection events), written from the program's callers only.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, String, Object }

    public enum ColumnSortOrder { None, Ascending, Descending }

    /// <summary>
    /// This stub's event data is empty, while the DevExpress one carries the Action and
    /// ControllerRow of the selection change.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, DisplayText }

    public enum ColumnFilterMode { Value, DisplayText }

    public enum ColumnGroupInterval { Default, Value }

    /// <summary>
    /// This stub has only None and Expression, while the DevExpress enum also has comparison
    /// conditions such as Equal, Between and Greater.
    /// </summary>
    public enum FormatConditionEnum { None, Expression }

    /// <summary>
    /// Colours cells whose row meets Expression (criteria of the form <c>[Field] == 'text'</c>,
    /// also with <c>!=</c>): the cells of Column, or the whole row when Column is null.
    /// </summary>
    public class StyleFormatCondition
    {
        /// <summary>
        /// This stub understands only a single field compared with a quoted text through ==, =, !=
        /// or &lt;&gt;, while DevExpress parses its full criteria language; any other Expression
        /// fails this pattern, so IsMet returns false and the condition colours nothing.
        /// </summary>
        private static readonly Regex Criteria = new Regex(@"^\s*\[?(\w+)\]?\s*(==|=|!=|<>)\s*'((?:[^']|'')*)'\s*$");

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public GridColumn Column { get; set; }
        public FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; }

        /// <summary>True when the row whose field values <paramref name="field"/> gives meets the condition.</summary>
        internal bool IsMet(Func<string, object> field)
        {
            if (Condition != FormatConditionEnum.Expression || Expression == null) return false;
            Match m = Criteria.Match(Expression);
            if (!m.Success) return false;
            object value = field(m.Groups[1].Value);
            bool equal = string.Equals(value == null ? null : value.ToString(), m.Groups[3].Value.Replace("''", "'"));
            return m.Groups[2].Value.StartsWith("=") ? equal : !equal;
        }
    }

    public class StyleFormatConditionCollection : Collection<StyleFormatCondition>
    {
        public void AddRange(StyleFormatCondition[] conditions)
        {
            foreach (var c in conditions) Add(c);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool FixedWidth { get; set; }
    }

    /// <summary>
    /// A column of a GridView: shows the FieldName property of each row object (found by
    /// reflection), or the value the view's CustomUnboundColumnData gives when no such property is.
    /// Hidden while VisibleIndex is -1.
    /// </summary>
    public class GridColumn
    {
        private string fieldName = string.Empty, caption;
        private int visibleIndex = -1, width = 75;

        public string Name { get; set; }
        public int MinWidth { get; set; } = 20;
        public UnboundColumnType UnboundType { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public ColumnSortMode SortMode { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        internal GridView View { get; set; }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; View?.OnColumnsChanged(); }
        }

        public string Caption
        {
            get { return caption ?? fieldName; }
            set { caption = value; View?.OnColumnsChanged(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; View?.OnColumnsChanged(); }
        }

        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                VisibleIndex = value ? int.MaxValue : -1;
            }
        }

        /// <summary>Position among the shown columns; setting it moves the column there, -1 hides it.</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                if (View == null) { visibleIndex = value < 0 ? -1 : value; return; }
                View.MoveColumn(this, value);
            }
        }

        internal void SetVisibleIndex(int index) { visibleIndex = index; }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view) { this.view = view; }

        public void AddRange(GridColumn[] columns)
        {
            foreach (var c in columns) Items.Add(c);
            foreach (var c in columns) c.View = view;
            view.OnColumnsAdded();
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = view;
            view.OnColumnsAdded();
        }

        /// <summary>
        /// Only RemoveAt and Remove come through here, since ClearItems and SetItem are not
        /// overridden, so in this stub Clear and replacing by index leave View set and the grid is
        /// not re-laid out; in DevExpress, clearing the collection takes the columns out of the
        /// view.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            view.OnColumnsChanged();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        internal event EventHandler Changed;

        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (var s in sortInfos) Items.Add(s);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, GridColumnSortInfo item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }
}
