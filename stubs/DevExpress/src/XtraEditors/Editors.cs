// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors editors: TextEdit, MemoEdit,
// SpinEdit, ComboBoxEdit, ImageComboBoxEdit, CheckEdit, HyperLinkEdit, ProgressBarControl,
// PictureEdit), each built on its WinForms counterpart and written from the program's callers only.
// EditValue is the value the editor holds; EditValueChanged is raised whenever it changes.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A text box whose EditValue is any object; shows Properties.NullText while it is null.</summary>
    public class TextEdit : TextBox, INullTextEditor
    {
        private object editValue;
        private bool setting, showingNull;
        private Color normalForeColor;

        public TextEdit() : this(new RepositoryItemTextEdit()) { }

        protected TextEdit(RepositoryItemTextEdit properties)
        {
            Properties = properties;
            properties.Owner = this;
        }

        public RepositoryItemTextEdit Properties { get; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Simple || value == BorderStyles.Flat ? System.Windows.Forms.BorderStyle.FixedSingle
                    : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }
        private BorderStyles borderStyle;

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return editValue; }
            set
            {
                object old = editValue;
                editValue = value;
                LeaveNullText();
                SetTextQuietly(value == null ? string.Empty : value.ToString());
                ((INullTextEditor)this).ShowNullText();
                if (!Equals(old, value)) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string Text
        {
            get { return showingNull ? string.Empty : base.Text; }
            set { LeaveNullText(); base.Text = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!setting)
            {
                object old = editValue;
                editValue = ParseText(base.Text);
                if (!Equals(old, editValue)) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
            base.OnTextChanged(e);
        }

        /// <summary>The EditValue for the text the user typed.</summary>
        protected virtual object ParseText(string text) => text;

        protected override void OnEnter(EventArgs e)
        {
            if (showingNull) { LeaveNullText(); SetTextQuietly(string.Empty); }
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (editValue == null) ((INullTextEditor)this).ShowNullText();
        }

        void INullTextEditor.ShowNullText()
        {
            if (editValue != null || Focused || Properties.NullText.Length == 0) return;
            if (!showingNull)
            {
                normalForeColor = ForeColor;
                showingNull = true;
                ForeColor = SystemColors.GrayText;
            }
            SetTextQuietly(Properties.NullText);
        }

        private void LeaveNullText()
        {
            if (!showingNull) return;
            showingNull = false;
            ForeColor = normalForeColor;
        }

        private void SetTextQuietly(string text)
        {
            setting = true;
            try { base.Text = text; }
            finally { setting = false; }
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit())
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    /// <summary>A combo box whose item list is Properties.Items; EditValue is the text or picked item.</summary>
    public class ComboBoxEdit : ComboBox
    {
        private object editValue;
        private bool setting;

        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox { Owner = this };
            Properties.Items.ListChanged += (s, e) =>
            {
                setting = true;
                try
                {
                    Items.Clear();
                    foreach (var i in Properties.Items) Items.Add(i);
                }
                finally { setting = false; }
            };
        }

        public RepositoryItemComboBox Properties { get; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return editValue; }
            set
            {
                object old = editValue;
                editValue = value;
                setting = true;
                try { Text = value == null ? string.Empty : value.ToString(); }
                finally { setting = false; }
                if (!Equals(old, value)) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!setting)
            {
                object old = editValue;
                editValue = SelectedIndex >= 0 ? SelectedItem : Text;
                if (!Equals(old, editValue)) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
            base.OnTextChanged(e);
        }
    }

    /// <summary>
    /// A drop-down list of ImageComboBoxItems. EditValue is the picked item's Value; setting it picks
    /// the item with that value (none if no item has it) and raises the selection events.
    /// </summary>
    public class ImageComboBoxEdit : ComboBox
    {
        private object editValue;
        private bool syncing, refilling;

        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            Properties = new RepositoryItemImageComboBox { Owner = this };
            Properties.Items.ListChanged += (s, e) => SyncItems();
        }

        public RepositoryItemImageComboBox Properties { get; }

        public bool ShowToolTips { get; set; } = true;

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return editValue; }
            set
            {
                object old = editValue;
                editValue = value;
                int index = IndexOfValue(value);
                syncing = true;
                try { base.SelectedIndex = index; }
                finally { syncing = false; }
                if (index != lastIndex) { lastIndex = index; base.OnSelectedIndexChanged(EventArgs.Empty); }
                if (!Equals(old, value)) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        private int lastIndex = -1;

        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (syncing) return;
            TakePickedItem();
            base.OnSelectedIndexChanged(e);
        }

        // Mono's combo box raises SelectedValueChanged before OnSelectedIndexChanged when an item is
        // picked from its list: EditValue takes the picked item's value first, so handlers read it.
        // Refilling the list leaves EditValue as it is and raises nothing.
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (refilling) return;
            if (!syncing) TakePickedItem();
            base.OnSelectedValueChanged(e);
        }

        private void TakePickedItem()
        {
            int index = base.SelectedIndex;
            object old = editValue;
            editValue = index >= 0 ? Properties.Items[index].Value : null;
            lastIndex = index;
            if (!Equals(old, editValue)) EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Draws the items' descriptions, and Properties.NullText while no item is picked.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            bool none = e.Index < 0 || e.Index >= Items.Count;
            string text = none ? Properties.NullText : GetItemText(Items[e.Index]);
            Color color = none ? SystemColors.GrayText
                : (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
            TextRenderer.DrawText(e.Graphics, text, Font, e.Bounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (Properties.AllowMouseWheel) base.OnMouseWheel(e);
            else if (e is HandledMouseEventArgs h) h.Handled = true;
        }

        private int IndexOfValue(object value)
        {
            for (int i = 0; i < Properties.Items.Count; i++)
                if (Equals(Properties.Items[i].Value, value)) return i;
            return -1;
        }

        private void SyncItems()
        {
            syncing = refilling = true;
            try
            {
                foreach (ImageComboBoxItem i in Items) i.Changed -= ItemChanged;
                Items.Clear();
                foreach (var i in Properties.Items) { Items.Add(i); i.Changed += ItemChanged; }
                int index = IndexOfValue(editValue);
                base.SelectedIndex = index;
                lastIndex = index;
            }
            finally { syncing = refilling = false; }
        }

        private void ItemChanged(object sender, EventArgs e)
        {
            int index = Items.IndexOf(sender);
            if (index >= 0) RefreshItem(index);
            Invalidate();
        }
    }

    /// <summary>A number box; EditValue is a decimal, or null while Properties.NullText is shown.
    /// The Up and Down keys step it by Properties.Increment.</summary>
    public class SpinEdit : TextEdit
    {
        /// <summary>
        /// This stub draws no spin buttons, and the mouse wheel does not step the value. Only the
        /// Up and Down keys step it. The DevExpress SpinEdit shows spin buttons beside its text.
        /// </summary>
        public SpinEdit() : base(new RepositoryItemSpinEdit()) { }

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        /// <summary>The number held (0 while null); kept within MinValue..MaxValue while MinValue is below MaxValue.</summary>
        public decimal Value
        {
            get { return EditValue == null ? 0 : Convert.ToDecimal(EditValue); }
            set
            {
                if (Properties.MinValue < Properties.MaxValue)
                    value = Math.Min(Properties.MaxValue, Math.Max(Properties.MinValue, value));
                EditValue = value;
            }
        }

        protected override object ParseText(string text)
        {
            decimal d;
            return decimal.TryParse(text, out d) ? (object)d : null;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Value += e.KeyCode == Keys.Up ? Properties.Increment : -Properties.Increment;
                SelectionStart = Text.Length;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (EditValue != null) Value = Value;
            base.OnLeave(e);
        }
    }

    /// <summary>A check box; EditValue is its Checked state and Properties.Caption its text.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit { Owner = this };
        }

        public RepositoryItemCheckEdit Properties { get; }

        public BarManager MenuManager { get; set; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return Checked; }
            set { Checked = value is bool b && b; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A link; EditValue is the text shown, and a click raises OpenLink.</summary>
    public class HyperLinkEdit : LinkLabel
    {
        public HyperLinkEdit()
        {
            Properties = new RepositoryItemHyperLinkEdit { Owner = this };
        }

        public RepositoryItemHyperLinkEdit Properties { get; }

        public event OpenLinkEventHandler OpenLink;

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        /// <summary>
        /// Clicking only raises OpenLink, and the link itself is never opened. In DevExpress, the
        /// HyperLinkEdit starts the link on its own unless the OpenLink handler sets Handled, and
        /// this stub's event arguments have no Handled.
        /// </summary>
        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            OpenLink?.Invoke(this, new OpenLinkEventArgs(EditValue));
        }
    }

    /// <summary>A progress bar; EditValue is the number set, the bar shows it within Minimum..Maximum.</summary>
    public class ProgressBarControl : ProgressBar
    {
        private object editValue = 0;

        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar { Owner = this };
        }

        public RepositoryItemProgressBar Properties { get; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                Value = Math.Min(Maximum, Math.Max(Minimum, value == null ? 0 : Convert.ToInt32(value)));
            }
        }

        public new void Increment(int value) => EditValue = Convert.ToInt32(editValue ?? 0) + value;

        public new void PerformStep() => Increment(Step);
    }

    /// <summary>
    /// This is only a plain PictureBox, with no EditValue and no Properties. The DevExpress
    /// PictureEdit has both.
    /// </summary>
    public class PictureEdit : PictureBox
    {
    }
}
