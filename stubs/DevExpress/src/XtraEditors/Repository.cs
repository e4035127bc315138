// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors.Repository: the settings
// object behind each editor's Properties), built on WinForms and written from the program's callers
// only. Settings that change what the WinForms control does are passed to its owner.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem() { Appearance = new AppearanceObject(() => Owner); }

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>The editor these settings belong to (null for a grid column's editor).</summary>
        internal Control Owner { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool readOnly;
        private string nullText = string.Empty;

        public MaskProperties Mask { get; } = new MaskProperties();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();

        /// <summary>Text shown while the editor's value is null.</summary>
        public string NullText
        {
            get { return nullText; }
            set { nullText = value ?? string.Empty; (Owner as INullTextEditor)?.ShowNullText(); }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; if (Owner is TextBoxBase tb) tb.ReadOnly = value; }
        }
    }

    /// <summary>An editor that shows NullText while its value is null.</summary>
    internal interface INullTextEditor
    {
        void ShowNullText();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        private int dropDownItemHeight;

        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public bool AllowFocused { get; set; } = true;
        public bool AllowMouseWheel { get; set; } = true;
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();

        public int DropDownItemHeight
        {
            get { return dropDownItemHeight; }
            set
            {
                dropDownItemHeight = value;
                if (Owner is ComboBox cb && value > 0) cb.ItemHeight = value;
            }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal Increment { get; set; } = 1;

        /// <summary>Lowest value; while MinValue is not below MaxValue the value is not limited.</summary>
        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars scrollBars = ScrollBars.Vertical;

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; if (Owner is TextBox tb) tb.ScrollBars = value; }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public string Caption { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;

        private bool autoWidth;

        /// <summary>When true the box is as wide as its caption.</summary>
        public bool AutoWidth
        {
            get { return autoWidth; }
            set { autoWidth = value; if (Owner != null) Owner.AutoSize = value; }
        }

        /// <summary>The text shown beside the box.</summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value; if (Owner != null) Owner.Text = value; }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private ProgressBar Bar => Owner as ProgressBar;

        public int Minimum { get { return Bar.Minimum; } set { Bar.Minimum = value; } }
        public int Maximum { get { return Bar.Maximum; } set { Bar.Maximum = value; } }
        public int Step { get { return Bar.Step; } set { Bar.Step = value; } }
        public bool ShowTitle { get; set; }
    }
}
