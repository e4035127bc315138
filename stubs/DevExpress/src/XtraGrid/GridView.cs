// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid.Views: the grid view that
// holds a GridControl's columns, rows, sorting, selection and events), written from the program's
// callers only. Rows are the items of the bound list; a row handle is the row's place in the
// shown (sorted) order, ListSourceRowIndex its place in the list.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always }

    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;

        public string Name { get; set; }
        public object Tag { get; set; }

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                gridControl = value;
                if (value != null && value.MainView == null) value.MainView = this;
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, unlike DevExpress, where they hold back
        /// the view's updates until initialization ends.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
        }

        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }

        /// <summary>Always true: the grid here only asks for values, it does not edit them.</summary>
        public bool IsGetData => true;
        public object Value { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DetailExpandButtonMode { Default, AlwaysEnabled }

    public class GridViewAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }

    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
    }

    public class GridOptionsPrint
    {
        public bool AllowCancelPrintExport { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool ShowPrintExportProgress { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    /// <summary>
    /// These arguments carry only the mouse data and the clicked column in this stub, unlike
    /// DevExpress, whose arguments also give the row handle and the cell value.
    /// </summary>
    public class RowCellClickEventArgs : MouseEventArgs
    {
        internal RowCellClickEventArgs(MouseEventArgs e, GridColumn column)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            Column = column;
        }

        public GridColumn Column { get; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    /// <summary>
    /// These arguments are empty in this stub, unlike DevExpress, whose arguments give the menu,
    /// its type, the hit information and whether the menu may be shown.
    /// </summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>The rows and columns of a GridControl; see the file header.</summary>
    public class GridView : BaseView
    {
        private IList list = new object[0];
        private int[] order;
        private readonly ConcurrentDictionary<Tuple<Type, string>, PropertyInfo> properties = new ConcurrentDictionary<Tuple<Type, string>, PropertyInfo>();

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo.Changed += (s, e) =>
            {
                if (GridControl != null) GridControl.Reorder(ApplySort);
                else ApplySort();
            };
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public int ColumnPanelRowHeight { get; set; } = -1;
        public Rectangle CustomizationFormBounds { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public string PaintStyleName { get; set; }

        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event ProgressChangedEventHandler PrintExportProgress;
        public event RowCellClickEventHandler RowCellClick;
        public event SelectionChangedEventHandler SelectionChanged;

        // ---- rows ----

        internal int RowCount => list.Count;

        internal int ListIndex(int rowHandle) => order == null ? rowHandle : order[rowHandle];

        public object GetRow(int rowHandle) =>
            rowHandle >= 0 && rowHandle < list.Count ? list[ListIndex(rowHandle)] : null;

        public object GetFocusedRow() => GridControl == null ? null : GetRow(GridControl.CurrentCellAddress.Y);

        internal void SetList(object dataSource)
        {
            if (dataSource is IList l) list = l;
            else if (dataSource is IEnumerable e) list = e.Cast<object>().ToList();
            else list = new object[0];
            ApplySort();
        }

        /// <summary>The value of <paramref name="column"/> in the list's row <paramref name="listIndex"/>.</summary>
        internal object GetValue(int listIndex, GridColumn column)
        {
            object row = list[listIndex];
            PropertyInfo p = row == null ? null : Property(row.GetType(), column.FieldName);
            if (p != null) return p.GetValue(row, null);
            var e = new CustomColumnDataEventArgs(column, listIndex);
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        internal string GetDisplayText(int listIndex, GridColumn column) => column.DisplayFormat.Format(GetValue(listIndex, column));

        /// <summary>A field of a row by name, for format conditions: a property or a column's value.</summary>
        internal object GetFieldValue(int listIndex, string fieldName)
        {
            var column = Columns.FirstOrDefault(c => c.FieldName == fieldName);
            if (column != null) return GetValue(listIndex, column);
            object row = list[listIndex];
            PropertyInfo p = row == null ? null : Property(row.GetType(), fieldName);
            return p?.GetValue(row, null);
        }

        private PropertyInfo Property(Type type, string name)
        {
            // The export reads values on the program's export thread while the grid paints.
            return properties.GetOrAdd(Tuple.Create(type, name), key =>
            {
                PropertyInfo p = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                return p != null && p.CanRead && p.GetIndexParameters().Length == 0 ? p : null;
            });
        }

        private void ApplySort()
        {
            var sorts = SortInfo.Where(s => s.Column != null && s.SortOrder != ColumnSortOrder.None).ToList();
            if (sorts.Count == 0 || list.Count == 0) { order = null; return; }
            var keys = sorts.Select(s => Enumerable.Range(0, list.Count).Select(i => GetValue(i, s.Column)).ToArray()).ToList();
            var idx = Enumerable.Range(0, list.Count).ToArray();
            Comparison<int> cmp = (a, b) =>
            {
                for (int k = 0; k < sorts.Count; k++)
                {
                    int c = CompareValues(keys[k][a], keys[k][b]);
                    if (c != 0) return sorts[k].SortOrder == ColumnSortOrder.Descending ? -c : c;
                }
                return a.CompareTo(b);
            };
            Array.Sort(idx, cmp);
            order = idx;
        }

        private static int CompareValues(object x, object y)
        {
            if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
            if (x.GetType() == y.GetType() && x is IComparable c) return c.CompareTo(y);
            return string.CompareOrdinal(x.ToString(), y.ToString());
        }

        /// <summary>Sorts by <paramref name="column"/> alone, the other way round if it was already sorted by it.</summary>
        internal void ToggleSort(GridColumn column)
        {
            if (column.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            var current = SortInfo.Count == 1 && SortInfo[0].Column == column ? SortInfo[0].SortOrder : ColumnSortOrder.None;
            SortInfo.Clear();
            SortInfo.AddRange(new[] { new GridColumnSortInfo(column, current == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending) });
        }

        internal ColumnSortOrder SortOrderOf(GridColumn column) =>
            SortInfo.Where(s => s.Column == column).Select(s => s.SortOrder).FirstOrDefault();

        // ---- columns ----

        internal List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();

        internal void OnColumnsAdded()
        {
            var shown = Columns.Select((c, i) => new { c, i }).Where(x => x.c.VisibleIndex >= 0)
                .OrderBy(x => x.c.VisibleIndex).ThenBy(x => x.i).Select(x => x.c).ToList();
            for (int i = 0; i < shown.Count; i++) shown[i].SetVisibleIndex(i);
            OnColumnsChanged();
        }

        internal void MoveColumn(GridColumn column, int index)
        {
            var shown = VisibleColumns;
            shown.Remove(column);
            column.SetVisibleIndex(-1);
            if (index >= 0) shown.Insert(Math.Min(index, shown.Count), column);
            for (int i = 0; i < shown.Count; i++) shown[i].SetVisibleIndex(i);
            OnColumnsChanged();
        }

        internal void OnColumnsChanged() => GridControl?.LayoutColumns();

        // ---- selection ----

        public int[] GetSelectedRows()
        {
            if (GridControl == null) return new int[0];
            return GridControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        public int SelectedRowsCount => GridControl == null ? 0 : GridControl.SelectedRows.Count;

        public void SelectRow(int rowHandle)
        {
            if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count)
                GridControl.Rows[rowHandle].Selected = true;
        }

        public void SelectAll() => GridControl?.SelectAll();

        public void ClearSelection() => GridControl?.ClearSelection();

        /// <summary>Puts the shown text of the selected rows on the clipboard, a row a line, cells split by tabs.</summary>
        public void CopyToClipboard()
        {
            var columns = VisibleColumns;
            var text = new StringBuilder();
            foreach (int h in GetSelectedRows())
                text.AppendLine(string.Join("\t", columns.Select(c => GetDisplayText(ListIndex(h), c))));
            if (text.Length > 0) Clipboard.SetText(text.ToString());
        }

        internal void OnSelectionChanged() =>
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());

        internal void OnRowCellClick(RowCellClickEventArgs e) => RowCellClick?.Invoke(this, e);

        internal void OnPopupMenuShowing(PopupMenuShowingEventArgs e) => PopupMenuShowing?.Invoke(this, e);

        // ---- export ----

        /// <summary>Writes the shown columns and rows (in shown order) to an xlsx file.</summary>
        internal void ExportToXlsx(string path, XlsxExportOptions options)
        {
            var columns = VisibleColumns;
            int rows = list.Count;
            XlsxWriter.Write(path, columns.Select(c => c.Caption).ToArray(), rows, (r, c) =>
            {
                int li = ListIndex(r);
                if (options.TextExportMode == TextExportMode.Text) return GetDisplayText(li, columns[c]);
                return GetValue(li, columns[c]);
            }, percent => PrintExportProgress?.Invoke(this, new ProgressChangedEventArgs(percent, null)));
        }
    }
}
