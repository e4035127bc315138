// Stand-in for the DevExpress WinForms controls (DevExpress.XtraBars: the bar manager and its bottom
// status bar, the popup container of the column chooser), built on WinForms (StatusStrip, Panel)
// and written from the program's callers only.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { Top, Bottom }

    public enum BarCanDockStyle { All, Bottom }

    public enum BarItemLinkAlignment { Default, Right }

    public class BarItem : Component
    {
        private string caption;

        public int Id { get; set; }
        public string Name { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value; if (Item != null) Item.Text = value; }
        }

        /// <summary>The WinForms item that shows this bar item once its bar is docked.</summary>
        internal ToolStripItem Item { get; set; }

        internal virtual ToolStripItem CreateItem() => new ToolStripStatusLabel(caption);
    }

    public class BarButtonItem : BarItem
    {
        internal override ToolStripItem CreateItem() => new ToolStripButton(Caption);
    }

    public class BarStaticItem : BarItem
    {
        public BarItemLinkAlignment Alignment { get; set; }
        public StringAlignment TextAlignment { get; set; }

        internal override ToolStripItem CreateItem()
        {
            var label = new ToolStripStatusLabel(Caption);
            if (TextAlignment == StringAlignment.Far) label.TextAlign = ContentAlignment.MiddleRight;
            return label;
        }
    }

    /// <summary>The menu of bars; the status bar has no such menu here.</summary>
    public class BarToolbarsListItem : BarItem
    {
        internal override ToolStripItem CreateItem() => null;
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public class LinksInfo : List<LinkPersistInfo> { }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class Bars : List<Bar> { }

    public class BarItems : List<BarItem> { }

    /// <summary>The strip at one edge of the form that the bars of that edge are shown in.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        public BarDockControl() { Height = 0; }
    }

    public class BarDockControls : List<BarDockControl> { }

    /// <summary>
    /// Holds the bars of a form. The status bar (the only bar the program has) is shown as a
    /// StatusStrip made from the bar's item links on EndInit, inside the bottom dock control
    /// (or at the bottom of Form when there is none).
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private StatusStrip strip;

        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }

        public Bars Bars { get; } = new Bars();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public BarItems Items { get; } = new BarItems();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        public void BeginInit() { }

        public void EndInit()
        {
            if (StatusBar == null || Form == null || strip != null) return;
            Control host = DockControls.FirstOrDefault(d => d.Dock == DockStyle.Bottom);
            strip = new StatusStrip { Dock = host == null ? DockStyle.Bottom : DockStyle.Fill, SizingGrip = false };
            bool right = false;
            foreach (var link in StatusBar.LinksPersistInfo)
            {
                var item = link.Item.CreateItem();
                if (item == null) continue;
                // Items aligned right follow a label that takes up the free width.
                if (!right && (link.Item as BarStaticItem)?.Alignment == BarItemLinkAlignment.Right)
                {
                    right = true;
                    strip.Items.Add(new ToolStripStatusLabel { Spring = true });
                }
                link.Item.Item = item;
                strip.Items.Add(item);
            }
            (host ?? Form).Controls.Add(strip);
        }
    }

    /// <summary>A panel that drops down under a DropDownButton.</summary>
    public class PopupControlContainer : Panel, ISupportInitialize
    {
        public PopupControlContainer() { Visible = false; }
        public PopupControlContainer(IContainer container) : this() { container?.Add(this); }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get; set; }
        public BarManager Manager { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
