// Stand-in for the tree list of the DevExpress WinForms suite (DevExpress.XtraTreeList and its
// Columns, Nodes and Nodes.Operations namespaces), built on System.Windows.Forms: a TreeList keeps
// its nodes (values per column, image index, children) and the focused node, and shows them in a
// TreeView whose node text is the first shown text column, passed through CustomDrawNodeCell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Only None and Cell exist here, while DevExpress's HitInfoType has many more kinds, such as
    /// Column, Button and RowIndicator; CalcHitInfo here reports every point outside a node's
    /// label, image or state image as None.
    /// </summary>
    public enum HitInfoType
    {
        None,
        Cell
    }

    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private TreeListNode focusedNode;
        private int updateLock;
        private bool syncing;

        public TreeList()
        {
            tree.AfterSelect += (s, e) =>
            {
                if (!syncing)
                {
                    FocusedNode = e.Node?.Tag as TreeListNode;
                }
            };
            tree.AfterExpand += (s, e) => ((TreeListNode)e.Node.Tag).Expanded = true;
            tree.AfterCollapse += (s, e) => ((TreeListNode)e.Node.Tag).Expanded = false;
            tree.MouseClick += (s, e) => OnMouseClick(e);
            Controls.Add(tree);
        }

        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public TreeListNodes Nodes { get; } = new TreeListNodes();

        public BorderStyles BorderStyle { get; set; }

        /// <summary>The ImageList of the nodes' ImageIndex.</summary>
        public object SelectImageList
        {
            get { return tree.ImageList; }
            // A value that is not a WinForms ImageList is stored as null here, whereas DevExpress
            // also accepts its own image collections.
            set { tree.ImageList = value as ImageList; }
        }

        /// <summary>
        /// These options are kept but never read by the stub, so editing, focus appearance, column
        /// headers, grid lines and the indicator do not change what the TreeView shows, unlike in
        /// DevExpress.
        /// </summary>
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();

        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();

        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        /// <summary>Setting it (as a click on the node does) raises FocusedNodeChanged.</summary>
        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set { SetFocusedNode(value); }
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            // nodeData is ignored in this stub, so a new node has no cell values until SetValue is
            // called; DevExpress fills the cells from it, for example from an object array in
            // column order.
            var node = new TreeListNode(this, parentNode);
            (parentNode?.Nodes ?? Nodes).Add(node);
            RefreshTree();
            return node;
        }

        public void ClearNodes()
        {
            Nodes.Clear();
            RefreshTree();
            SetFocusedNode(null);
        }

        public void BeginUpdate()
        {
            updateLock++;
        }

        public void EndUpdate()
        {
            if (updateLock > 0 && --updateLock == 0)
            {
                RefreshTree();
            }
        }

        public void ExpandAll()
        {
            ExpandAll(Nodes);
            RefreshTree();
        }

        public void SetFocusedNode(TreeListNode node)
        {
            if (node == focusedNode)
            {
                return;
            }
            var oldNode = focusedNode;
            focusedNode = node;
            SyncSelection();
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oldNode, node));
        }

        /// <summary>
        /// Clicks the node's cell as the user would: a left click focuses the node; then MouseClick
        /// is raised at the middle of the cell.
        /// </summary>
        public void PerformNodeClick(TreeListNode node, MouseButtons button)
        {
            if (button == MouseButtons.Left)
            {
                FocusedNode = node;
            }
            var bounds = node.View?.Bounds ?? Rectangle.Empty;
            OnMouseClick(new MouseEventArgs(button, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0));
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hit = tree.HitTest(point);
            var node = hit.Node?.Tag as TreeListNode;
            var inCell = node != null && (hit.Location == TreeViewHitTestLocations.Label || hit.Location == TreeViewHitTestLocations.Image
                                          || hit.Location == TreeViewHitTestLocations.RightOfLabel || hit.Location == TreeViewHitTestLocations.StateImage);
            return new TreeListHitInfo(inCell ? HitInfoType.Cell : HitInfoType.None, node);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Shows the node's text (through CustomDrawNodeCell), colour and image.</summary>
        internal void UpdateView(TreeListNode node)
        {
            if (node.View == null || updateLock > 0)
            {
                return;
            }
            // Only one column reaches the screen here: the visible non-picture column with the
            // lowest VisibleIndex becomes the node text. DevExpress instead draws a cell for every
            // visible column and raises CustomDrawNodeCell once per cell.
            var column = Columns.Items.Where(c => c.VisibleIndex >= 0 && !(c.ColumnEdit is RepositoryItemPictureEdit))
                                      .OrderBy(c => c.VisibleIndex).FirstOrDefault();
            var text = column == null ? string.Empty : Convert.ToString(node.GetValue(column));
            var appearance = new AppearanceObject { ForeColor = tree.ForeColor };
            if (column != null && CustomDrawNodeCell != null)
            {
                var args = new CustomDrawNodeCellEventArgs(node, column, text, appearance);
                CustomDrawNodeCell(this, args);
                text = args.CellText;
            }
            node.View.Text = text;
            node.View.ForeColor = appearance.ForeColor;
            var imageCount = tree.ImageList?.Images.Count ?? 0;
            node.View.ImageIndex = node.View.SelectedImageIndex = node.ImageIndex < imageCount ? node.ImageIndex : -1;
        }

        private static void ExpandAll(TreeListNodes nodes)
        {
            foreach (var node in nodes)
            {
                node.Expanded = true;
                ExpandAll(node.Nodes);
            }
        }

        private void RefreshTree()
        {
            if (updateLock > 0)
            {
                return;
            }
            syncing = true;
            try
            {
                tree.BeginUpdate();
                tree.Nodes.Clear();
                AddViews(tree.Nodes, Nodes);
                tree.EndUpdate();
            }
            finally
            {
                syncing = false;
            }
            SyncSelection();
        }

        private void AddViews(TreeNodeCollection views, TreeListNodes nodes)
        {
            foreach (var node in nodes)
            {
                node.View = new TreeNode { Tag = node };
                views.Add(node.View);
                UpdateView(node);
                AddViews(node.View.Nodes, node.Nodes);
                if (node.Expanded)
                {
                    node.View.Expand();
                }
            }
        }

        private void SyncSelection()
        {
            if (updateLock > 0)
            {
                return;
            }
            syncing = true;
            try
            {
                tree.SelectedNode = focusedNode?.View;
            }
            finally
            {
                syncing = false;
            }
        }
    }

    public class TreeListHitInfo
    {
        public TreeListHitInfo(HitInfoType hitInfoType, TreeListNode node)
        {
            HitInfoType = hitInfoType;
            Node = node;
        }

        public HitInfoType HitInfoType { get; }

        public TreeListNode Node { get; }
    }

    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, string cellText, AppearanceObject appearance)
        {
            Node = node;
            Column = column;
            CellText = cellText;
            Appearance = appearance;
        }

        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public string CellText { get; set; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        private readonly TreeListColumnCollection owner;
        private int visibleIndex = -1;

        internal TreeListColumn(TreeListColumnCollection owner)
        {
            this.owner = owner;
        }

        /// <summary>The position among the shown columns; -1 hides the column.</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value < 0 ? -1 : value; }
        }

        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value != Visible)
                {
                    VisibleIndex = value ? owner.Items.Count(c => c.Visible) : -1;
                }
            }
        }

        public int Width { get; set; } = 75;

        public RepositoryItem ColumnEdit { get; set; }

        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
    }

    public class TreeListColumnCollection
    {
        internal List<TreeListColumn> Items { get; } = new List<TreeListColumn>();

        public TreeListColumn Add()
        {
            var column = new TreeListColumn(this);
            Items.Add(column);
            return column;
        }
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool FixedWidth { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<object, object> values = new Dictionary<object, object>();
        private int imageIndex = -1;

        internal TreeListNode(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
        }

        internal TreeList TreeList { get; }

        internal TreeNode View { get; set; }

        internal bool Expanded { get; set; }

        public TreeListNodes Nodes { get; } = new TreeListNodes();

        public TreeListNode ParentNode { get; }

        public int ImageIndex
        {
            get { return imageIndex; }
            set
            {
                imageIndex = value;
                TreeList.UpdateView(this);
            }
        }

        /// <summary>The value kept for a column (any object may serve as the key); null if none.</summary>
        public object GetValue(object columnID)
        {
            object value;
            // Keys are matched as given, so a column object, its index and its field name are
            // three separate keys here, whereas DevExpress resolves each of them to the same
            // column.
            return columnID != null && values.TryGetValue(columnID, out value) ? value : null;
        }

        public void SetValue(object columnID, object value)
        {
            values[columnID] = value;
            TreeList.UpdateView(this);
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> items = new List<TreeListNode>();

        public int Count
        {
            get { return items.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(TreeListNode node)
        {
            items.Add(node);
        }

        internal void Clear()
        {
            items.Clear();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    // Only imported by the views; the stand-in has no node operations.
    public class TreeListOperation
    {
    }
}
