/*
 * Shows the path from the root of a tree down to a given node as a row of links separated by ">".
 * Every draw clears the row and rebuilds it. Each ancestor becomes a `LinkLabel` holding its node
 * in `Tag`, and clicking one raises `LinkClickedEvent` with that node. The last entry, the node
 * itself, is a plain label and cannot be clicked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

namespace CymeLix.Controls
{
    /// <summary>
    /// 面包屑导航：从根节点到当前节点的每一级显示为一个链接，点击链接回到该节点
    /// </summary>
    public class BreadCrumbNavigationControl : XtraUserControl
    {
        public event LinkClickedEventHandler LinkClickedEvent;

        private FlowLayoutPanel pnlLinks;

        public BreadCrumbNavigationControl()
        {
            pnlLinks = new FlowLayoutPanel();
            pnlLinks.Dock = DockStyle.Fill;
            // No wrapping keeps the whole path on one line.
            pnlLinks.WrapContents = false;
            pnlLinks.Padding = new Padding(5, 4, 0, 0);
            this.Controls.Add(pnlLinks);
        }

        /// <summary>
        /// 绘制到指定节点的导航
        /// </summary>
        public void DrawBreadCrumbNavigationControl(TreeListNode node)
        {
            pnlLinks.Controls.Clear();
            List<TreeListNode> path = new List<TreeListNode>();
            // Inserting at the front builds a root-first list: for node C under B under root A the
            // list is [A, B, C], shown as "A > B > C" with A and B clickable. A null node leaves
            // the row empty.
            for (TreeListNode n = node; n != null; n = n.ParentNode)
            {
                path.Insert(0, n);
            }
            for (int i = 0; i < path.Count; i++)
            {
                TreeListNode cur = path[i];
                if (i > 0)
                {
                    pnlLinks.Controls.Add(new Label() { Text = ">", AutoSize = true, Margin = new Padding(0) });
                }
                if (i == path.Count - 1)
                {
                    // The text comes from the node's first column.
                    pnlLinks.Controls.Add(new Label() { Text = cur.GetDisplayText(0), AutoSize = true, Margin = new Padding(0) });
                }
                else
                {
                    LinkLabel link = new LinkLabel() { Text = cur.GetDisplayText(0), AutoSize = true, Margin = new Padding(0), Tag = cur };
                    link.LinkClicked += (s, e) =>
                    {
                        // The handler receives the node stored in the clicked link's `Tag`.
                        if (LinkClickedEvent != null)
                            LinkClickedEvent(((LinkLabel)s).Tag);
                    };
                    pnlLinks.Controls.Add(link);
                }
            }
        }
    }
}
