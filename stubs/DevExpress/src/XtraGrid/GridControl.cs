// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid.GridControl), built on the
// WinForms DataGridView in virtual mode and written from the program's callers only. The grid
// shows its MainView's columns and rows; values are read from the bound list when painted.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : List<BaseView>
    {
        public void AddRange(BaseView[] views) => base.AddRange(views);
    }

    /// <summary>
    /// This stub derives from DataGridView, so DataGridView members such as Rows, Columns and
    /// CurrentCell are also on it; the DevExpress GridControl does not derive from DataGridView and
    /// shows rows through its views.
    /// </summary>
    public class GridControl : DataGridView
    {
        private BaseView mainView;
        private object dataSource;
        private bool quiet, batching, closing;
        private int[] lastSelection;

        public GridControl()
        {
            VirtualMode = true;
            // Cells cannot be edited in this stub, whatever the view's or columns' edit options
            // say, while in DevExpress grid cells can be edited by default.
            ReadOnly = true;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = SystemColors.Window;
        }

        /// <summary>
        /// Nothing shown here reads LookAndFeel, so in this stub it does not change how the grid is
        /// painted, unlike in DevExpress, where it picks the skin.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        private GridView View => mainView as GridView;

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null && value.GridControl != this) value.GridControl = this;
                View?.SetList(dataSource);
                LayoutColumns();
            }
        }

        /// <summary>The bound list (List&lt;T&gt;, IList&lt;T&gt;, BindingList&lt;T&gt; ...); a BindingList's changes show at once.</summary>
        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource is IBindingList old) old.ListChanged -= BoundListChanged;
                dataSource = value;
                if (value is IBindingList now) now.ListChanged += BoundListChanged;
                RefreshDataSource();
            }
        }

        /// <summary>Reads the bound list again (after the program changed it).</summary>
        public void RefreshDataSource() => Reorder(() => View?.SetList(dataSource));

        public void ExportToXlsx(string filePath, XlsxExportOptions options) => View?.ExportToXlsx(filePath, options);

        private void BoundListChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired) BeginInvoke(new MethodInvoker(RefreshDataSource));
            else RefreshDataSource();
        }

        /// <summary>Shows the view's rows again, keeping the focused and selected row objects that are still there.
        /// When the selected rows are other objects than before (the list was rebound), the view reports the change.</summary>
        internal void Reorder(Action change)
        {
            var saved = SaveSelection();
            change();
            RefreshRows(saved);
            var view = View;
            if (view == null || closing || batching) return;
            object[] now = RowCount == 0 ? new object[0] : view.GetSelectedRows().Select(h => view.GetRow(h)).ToArray();
            if (now.Length != saved.Item2.Length || now.Except(saved.Item2).Any()) view.OnSelectionChanged();
        }

        private void RefreshRows(Tuple<object, object[]> saved)
        {
            quiet = true;
            try
            {
                RowCount = 0;
                if (View != null && ColumnCount > 0) RowCount = View.RowCount;
                foreach (DataGridViewColumn dc in Columns)
                {
                    ColumnSortOrder so = View.SortOrderOf((GridColumn)dc.Tag);
                    dc.HeaderCell.SortGlyphDirection = so == ColumnSortOrder.Ascending ? SortOrder.Ascending
                        : so == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                }
                RestoreSelection(saved);
            }
            finally { quiet = false; }
            Invalidate();
        }

        // The WinForms grid binds again and moves to its first row when its window is made or its
        // binding context changes; the rows in focus and selected stay as they were.
        protected override void OnHandleCreated(EventArgs e) => KeepSelection(() => base.OnHandleCreated(e));

        protected override void OnBindingContextChanged(EventArgs e) => KeepSelection(() => base.OnBindingContextChanged(e));

        private void KeepSelection(Action action)
        {
            var saved = SaveSelection();
            bool wasQuiet = quiet;
            quiet = true;
            try
            {
                action();
                RestoreSelection(saved);
            }
            finally { quiet = wasQuiet; }
        }

        private Tuple<object, object[]> SaveSelection()
        {
            var view = View;
            if (view == null || RowCount == 0) return Tuple.Create((object)null, new object[0]);
            return Tuple.Create(view.GetFocusedRow(), view.GetSelectedRows().Select(h => view.GetRow(h)).ToArray());
        }

        private void RestoreSelection(Tuple<object, object[]> saved)
        {
            var view = View;
            if (view == null || RowCount == 0 || ColumnCount == 0) return;
            var handles = new Dictionary<object, int>();
            for (int h = RowCount - 1; h >= 0; h--)
            {
                object row = view.GetRow(h);
                if (row != null) handles[row] = h;
            }
            int focused, h2;
            focused = saved.Item1 != null && handles.TryGetValue(saved.Item1, out h2) ? h2 : 0;
            CurrentCell = this[FirstDisplayedColumnIndex(), focused];
            var still = saved.Item2.Where(r => r != null && handles.ContainsKey(r)).Select(r => handles[r]).ToList();
            if (still.Count == 0) return;
            ClearSelection();
            foreach (int h in still) Rows[h].Selected = true;
        }

        private int FirstDisplayedColumnIndex() => Columns.GetFirstColumn(DataGridViewElementStates.Visible)?.Index ?? 0;

        /// <summary>Builds the shown columns from the view's visible GridColumns, in VisibleIndex order.</summary>
        internal void LayoutColumns()
        {
            var view = View;
            var saved = SaveSelection();
            quiet = true;
            try
            {
                RowCount = 0;
                Columns.Clear();
                if (view == null) return;
                MultiSelect = view.OptionsSelection.MultiSelect;
                RowHeadersVisible = view.OptionsView.ShowIndicator;
                if (view.ColumnPanelRowHeight > 0) ColumnHeadersHeight = view.ColumnPanelRowHeight;
                AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                if (view.Appearance.Row.Options.UseFont && view.Appearance.Row.Font != null) DefaultCellStyle.Font = view.Appearance.Row.Font;
                if (view.OptionsView.EnableAppearanceEvenRow && view.Appearance.EvenRow.Options.UseBackColor)
                    AlternatingRowsDefaultCellStyle.BackColor = view.Appearance.EvenRow.BackColor;
                foreach (GridColumn c in view.VisibleColumns)
                {
                    // In this stub, every ColumnEdit other than a hyperlink edit shows as plain
                    // text, while in DevExpress the column's editor also draws the cell, for
                    // example a box for a check edit or a bar for a progress bar.
                    DataGridViewColumn dc = c.ColumnEdit is RepositoryItemHyperLinkEdit
                        ? (DataGridViewColumn)new DataGridViewLinkColumn() : new DataGridViewTextBoxColumn();
                    dc.Tag = c;
                    dc.Name = c.Name;
                    dc.HeaderText = c.Caption;
                    dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    dc.Width = Math.Max(dc.MinimumWidth, c.Width);
                    dc.FillWeight = Math.Max(1, c.Width);
                    dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    if (c.AppearanceCell.Options.UseTextOptions) dc.DefaultCellStyle.Alignment = Align(c.AppearanceCell.TextOptions.HAlignment);
                    else if (view.Appearance.Row.Options.UseTextOptions) dc.DefaultCellStyle.Alignment = Align(view.Appearance.Row.TextOptions.HAlignment);
                    if (c.AppearanceCell.Options.UseForeColor) dc.DefaultCellStyle.ForeColor = c.AppearanceCell.ForeColor;
                    if (c.AppearanceHeader.Options.UseTextOptions) dc.HeaderCell.Style.Alignment = Align(c.AppearanceHeader.TextOptions.HAlignment);
                    Columns.Add(dc);
                }
            }
            finally { quiet = false; }
            RefreshRows(saved);
        }

        private static DataGridViewContentAlignment Align(HorzAlignment a) =>
            a == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
            : a == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight
            : DataGridViewContentAlignment.MiddleLeft;

        private GridColumn ColumnAt(int index) => index >= 0 && index < ColumnCount ? Columns[index].Tag as GridColumn : null;

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var column = ColumnAt(e.ColumnIndex);
            if (View != null && column != null && e.RowIndex < View.RowCount)
                e.Value = View.GetDisplayText(View.ListIndex(e.RowIndex), column);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            var view = View;
            var column = ColumnAt(e.ColumnIndex);
            if (view == null || column == null || e.RowIndex < 0 || e.RowIndex >= view.RowCount) return;
            int li = view.ListIndex(e.RowIndex);
            foreach (StyleFormatCondition f in view.FormatConditions)
            {
                if (f.Column != null && f.Column != column) continue;
                if (!f.IsMet(name => view.GetFieldValue(li, name))) continue;
                if (f.Appearance.Options.UseBackColor) e.CellStyle.BackColor = f.Appearance.BackColor;
                if (f.Appearance.Options.UseForeColor) e.CellStyle.ForeColor = f.Appearance.ForeColor;
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (View == null || closing) return;
            if (quiet) lastSelection = View.GetSelectedRows();
            else if (!batching) RaiseSelectionChanged();
        }

        // The WinForms grid clears its selection when disposed: the view reports no change then.
        protected override void Dispose(bool disposing)
        {
            closing = true;
            base.Dispose(disposing);
        }

        // The WinForms grid reports each row it selects or clears; the view reports a change once,
        // after a mouse or key action is done.
        private void RaiseSelectionChanged()
        {
            int[] now = View.GetSelectedRows();
            if (lastSelection != null && now.SequenceEqual(lastSelection)) return;
            lastSelection = now;
            View.OnSelectionChanged();
        }

        private void Batch(Action action)
        {
            bool was = batching;
            batching = true;
            try { action(); }
            finally { batching = was; }
            if (!was && !quiet && View != null) RaiseSelectionChanged();
        }

        protected override void OnKeyDown(KeyEventArgs e) => Batch(() => base.OnKeyDown(e));

        protected override void OnMouseUp(MouseEventArgs e) => Batch(() => base.OnMouseUp(e));

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // A right click on a row that is not selected selects it alone, as the menu acts on the selection.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0 && !Rows[e.RowIndex].Selected)
            {
                ClearSelection();
                CurrentCell = this[e.ColumnIndex, e.RowIndex];
                Rows[e.RowIndex].Selected = true;
            }
            base.OnCellMouseDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Batch(() => base.OnMouseDown(e));
            if (e.Button == MouseButtons.Right) View?.OnPopupMenuShowing(new PopupMenuShowingEventArgs());
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            var column = ColumnAt(e.ColumnIndex);
            if (e.RowIndex >= 0 && column != null)
                View?.OnRowCellClick(new RowCellClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta), column));
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            var column = ColumnAt(e.ColumnIndex);
            if (e.Button == MouseButtons.Left && column != null) View?.ToggleSort(column);
        }
    }
}
