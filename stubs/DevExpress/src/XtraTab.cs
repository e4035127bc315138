// Stand-in for the DevExpress WinForms controls (DevExpress.XtraTab), built on the WinForms
// TabControl and written from the program's callers only. ShowTabHeader = False hides the tab
// strip (pages switched by the program only); PageVisible = false takes a page out of the strip.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;
        private XtraTabControl hiddenFrom;

        public PageAppearance Appearance { get; } = new PageAppearance();
        public int TabPageWidth { get; set; }

        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                if (value == pageVisible) return;
                pageVisible = value;
                if (!value && Parent is XtraTabControl owner)
                {
                    hiddenFrom = owner;
                    owner.TabPages.Remove(this);
                }
                else if (value && hiddenFrom != null)
                {
                    hiddenFrom.TabPages.Add(this);
                    hiddenFrom = null;
                }
            }
        }
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage page) { Page = page; }

        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        private XtraTabPage selected, wanted;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        public DefaultBoolean HeaderAutoFill { get; set; }
        public DefaultBoolean ShowHeaderFocus { get; set; }
        public string PaintStyleName { get; set; }
        public int TabPageWidth { get; set; }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set
            {
                showTabHeader = value;
                if (value != DefaultBoolean.False) return;
                SizeMode = TabSizeMode.Fixed;
                ItemSize = new Size(0, 1);
                PerformLayout();
            }
        }

        /// <summary>The shown page; a page set before it is added is shown once it is added. A page set from
        /// another thread is shown on the control's own thread, as showing it first makes its windows, and Mono
        /// paints a window only on the thread that made it.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (InvokeRequired) { Invoke(new MethodInvoker(() => SelectedTabPage = value)); return; }
                wanted = value;
                if (value != null && TabPages.Contains(value)) SelectedTab = value;
            }
        }

        public override Rectangle DisplayRectangle =>
            showTabHeader == DefaultBoolean.False ? ClientRectangle : base.DisplayRectangle;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == wanted && SelectedTab != wanted) SelectedTab = wanted;
            else RaiseIfChanged();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            RaiseIfChanged();
        }

        private void RaiseIfChanged()
        {
            var now = SelectedTab as XtraTabPage;
            if (now == selected) return;
            selected = now;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(now));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
