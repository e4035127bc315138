// Stand-in for the DevExpress WinForms controls (DevExpress.XtraTreeList), built on the WinForms
// TreeView and written from the program's callers only. The nodes are built from the bound list:
// each record is a node under the record whose KeyFieldName value equals its ParentFieldName value
// (a record with no such parent is a root). The node text is display column 0: the first public
// property that is not the key, parent or ImageIndex field; ImageIndex picks the node's image.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListAppearances
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class TreeListOptionsBehavior
    {
        /// <summary>
        /// Stored but never read in this stub, whose nodes cannot be edited at all; in the
        /// DevExpress TreeList, true lets users edit cells in place.
        /// </summary>
        public bool Editable { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        /// <summary>
        /// None of these view options are read in this stub, so it draws no column headers, grid
        /// lines or row indicator whatever they hold; the DevExpress TreeList shows or hides each
        /// of them by its flag.
        /// </summary>
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries only the newly focused node in this stub; the DevExpress event arguments also
        /// give the previously focused node as OldNode.
        /// </summary>
        public FocusedNodeChangedEventArgs(TreeListNode node) { Node = node; }

        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>A tree of the records of DataSource; see the file header.</summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        /// <summary>
        /// Fixed in this stub; the DevExpress TreeList reads image indexes from the field named by
        /// its settable ImageIndexFieldName property, which defaults to this same name.
        /// </summary>
        private const string ImageIndexFieldName = "ImageIndex";
        private object dataSource;
        private ImageCollection selectImageList;
        private TreeListNode focused;

        public TreeList()
        {
            HideSelection = false;
            Nodes = new TreeListNodes(base.Nodes);
        }

        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public TreeListAppearances Appearance { get; } = new TreeListAppearances();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        public new TreeListNodes Nodes { get; }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public ImageCollection SelectImageList
        {
            get { return selectImageList; }
            set { selectImageList = value; ImageList = value?.ToImageList(); }
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; BuildNodes(); }
        }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set { SelectedNode = value; }
        }

        public object GetDataRecordByNode(TreeListNode node) => node?.Record;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            var old = focused;
            focused = e.Node as TreeListNode;
            if (old != focused) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(focused));
        }

        private void BuildNodes()
        {
            BeginUpdate();
            try
            {
                base.Nodes.Clear();
                focused = null;
                var records = (dataSource as IEnumerable)?.Cast<object>().Where(r => r != null).ToList() ?? new List<object>();
                if (records.Count == 0) { SelectedNode = null; return; }
                Type type = records[0].GetType();
                PropertyInfo key = type.GetProperty(KeyFieldName), parent = type.GetProperty(ParentFieldName), image = type.GetProperty(ImageIndexFieldName);
                PropertyInfo[] columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p != key && p != parent && p != image).ToArray();

                var byKey = new Dictionary<object, TreeListNode>();
                var nodes = new List<TreeListNode>();
                foreach (var r in records)
                {
                    var node = new TreeListNode(r, columns);
                    if (image != null) node.ImageIndex = node.SelectedImageIndex = Convert.ToInt32(image.GetValue(r, null));
                    object k = key?.GetValue(r, null);
                    if (k != null && !byKey.ContainsKey(k)) byKey[k] = node;
                    nodes.Add(node);
                }
                for (int i = 0; i < records.Count; i++)
                {
                    object p = parent?.GetValue(records[i], null);
                    TreeListNode owner;
                    if (p != null && byKey.TryGetValue(p, out owner) && owner != nodes[i]) owner.Nodes.Add(nodes[i]);
                    else base.Nodes.Add(nodes[i]);
                }
                SelectedNode = base.Nodes[0];
            }
            finally { EndUpdate(); }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a TreeList, standing for one record of its DataSource.</summary>
    public class TreeListNode : TreeNode
    {
        private readonly PropertyInfo[] columns;

        internal TreeListNode(object record, PropertyInfo[] columns)
        {
            Record = record;
            this.columns = columns;
            Text = GetDisplayText(0);
        }

        internal object Record { get; }

        public TreeListNode ParentNode => Parent as TreeListNode;

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        /// <summary>The text of the record's display column <paramref name="columnIndex"/>.</summary>
        public string GetDisplayText(int columnIndex)
        {
            if (columnIndex < 0 || columnIndex >= columns.Length) return string.Empty;
            return columns[columnIndex].GetValue(Record, null)?.ToString() ?? string.Empty;
        }
    }

    /// <summary>The root nodes of a TreeList.</summary>
    public class TreeListNodes : IEnumerable
    {
        private readonly TreeNodeCollection nodes;

        internal TreeListNodes(TreeNodeCollection nodes) { this.nodes = nodes; }

        public TreeListNode FirstNode => nodes.Count > 0 ? (TreeListNode)nodes[0] : null;

        public IEnumerator GetEnumerator() => nodes.GetEnumerator();
    }
}
