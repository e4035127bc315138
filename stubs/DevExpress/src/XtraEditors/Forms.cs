// Stand-in for the DevExpress WinForms controls (DevExpress.XtraEditors forms, panels, labels and
// buttons), each built on its WinForms counterpart and written from the program's callers only.
// Appearance and LookAndFeel are plain holders the Designers set.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() { Appearance = new AppearanceObject(() => this); }

        public AppearanceObject Appearance { get; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance = new AppearanceObject(() => this); }

        public AppearanceObject Appearance { get; }
    }

    public class LabelControl : Label
    {
        public LabelControl() { Appearance = new AppearanceObject(() => this); }

        public AppearanceObject Appearance { get; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { Appearance = new AppearanceObject(() => this); }

        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        private BorderStyles borderStyle;

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button
    {
        private ImageCollection imageList;

        public SimpleButton() { Appearance = new AppearanceObject(() => this); }

        // An image stands on the left and the text beside it, not over it; a button without one keeps its text centred.
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Image == null && (ImageList == null || ImageIndex < 0)) return;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>When false, a click does not move the focus to the button.</summary>
        public bool AllowFocus
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); }
        }

        /// <summary>The images ImageIndex picks from.</summary>
        public new ImageCollection ImageList
        {
            get { return imageList; }
            set
            {
                int index = ImageIndex;
                imageList = value;
                base.ImageList = value?.ToImageList();
                if (index >= 0) ImageIndex = index;
            }
        }
    }

    /// <summary>A button that shows DropDownControl under itself when clicked and hides it on the next click.
    /// The popup shows over the button's window, wherever the Designer placed it, kept inside the window.</summary>
    public class DropDownButton : SimpleButton
    {
        public PopupControlContainer DropDownControl { get; set; }
        public BarManager MenuManager { get; set; }
        public bool ShowArrowButton { get; set; } = true;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            var popup = DropDownControl;
            Form form = FindForm();
            if (popup == null || form == null) return;
            if (popup.Visible) { popup.Visible = false; return; }
            popup.Parent = form;
            Point below = form.PointToClient(PointToScreen(new Point(0, Height)));
            popup.Location = new Point(Math.Max(0, Math.Min(below.X, form.ClientSize.Width - popup.Width)), below.Y);
            popup.BringToFront();
            popup.Visible = true;
        }
    }
}
