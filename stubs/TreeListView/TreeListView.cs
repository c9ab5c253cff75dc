// Stand-in for the third-party TreeListView control that 006_DorneRa and 007_WeltaDor use (declared in
// System.Windows.Forms, as their designers name it): a ListView in Details view that shows its items as
// a tree. Only the members those callers use. Each visible item is a real row of the base ListView,
// indented by its level; the rows are rebuilt from the tree whenever it changes. A click on the first
// 16 px of a parent's indent, or a double-click on it (unless ExpandMethod is None), expands or
// collapses it. Items are never sorted: Comparer is kept but not applied.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public delegate void TreeListViewBeginDragEventHandler(object sender);

    public delegate void TreeListViewBeginScrollEventHandler(object sender);

    public delegate void TreeListViewCancelEventHandler(object sender, TreeListViewCancelEventArgs e);

    public class TreeListViewCancelEventArgs : CancelEventArgs
    {
    }

    public enum TreeListViewExpandMethod { None, DoubleClick }

    /// <summary>Recursive: ticking an item ticks or unticks its children with it.</summary>
    public enum CheckBoxesTypes { None, Simple, Recursive }

    public class TreeListView : ListView
    {
        private const int IndentWidth = 16;
        private readonly TreeListViewItemCollection m_Items;
        private CheckBoxesTypes m_CheckBoxes = CheckBoxesTypes.None;
        private int m_UpdateCount;
        private bool m_Dirty;
        private bool m_Rebuilding;
        private bool m_Checking;

        public TreeListView()
        {
            View = View.Details;
            m_Items = new TreeListViewItemCollection(this);
        }

        public event TreeListViewBeginDragEventHandler BeginDrag;
        public event TreeListViewBeginScrollEventHandler BeginScroll;
        public event TreeListViewCancelEventHandler BeforeExpand;
        public event TreeListViewCancelEventHandler BeforeCollapse;

        /// <summary>The top-level items of the tree.</summary>
        public new TreeListViewItemCollection Items { get { return m_Items; } }

        public new SelectedTreeListViewItemCollection SelectedItems { get { return new SelectedTreeListViewItemCollection(this); } }

        public new CheckBoxesTypes CheckBoxes
        {
            get { return m_CheckBoxes; }
            set
            {
                m_CheckBoxes = value;
                base.CheckBoxes = value != CheckBoxesTypes.None;
            }
        }

        public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer { get; set; }

        public TreeListViewExpandMethod ExpandMethod { get; set; } = TreeListViewExpandMethod.DoubleClick;

        /// <summary>
        /// This value is kept but nothing here draws plus-minus boxes or lines with it, unlike the
        /// control, which draws them in this color. Only the indent shows the levels.
        /// </summary>
        public Color PlusMinusLineColor { get; set; }

        internal ListView.SelectedListViewItemCollection BaseSelectedItems { get { return base.SelectedItems; } }

        public TreeListViewItem GetItemAt(Point pt)
        {
            return GetItemAt(pt.X, pt.Y) as TreeListViewItem;
        }

        public void ExpandAll()
        {
            foreach (TreeListViewItem item in m_Items)
                item.SetExpanded(true, true);
            RebuildRows();
        }

        public void CollapseAll()
        {
            foreach (TreeListViewItem item in m_Items)
                item.SetExpanded(false, true);
            RebuildRows();
        }

        /// <summary>Ticks or unticks every item of the tree.</summary>
        public void setCheckStatus(bool bChecked)
        {
            m_Checking = true;
            SetChecked(m_Items, bChecked);
            m_Checking = false;
        }

        public new void BeginUpdate()
        {
            m_UpdateCount++;
            base.BeginUpdate();
        }

        public new void EndUpdate()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0 && m_Dirty)
                RebuildRows();
            base.EndUpdate();
        }

        /// <summary>Puts the rows of the base list back in tree order: each item, then its children if it is expanded.</summary>
        internal void RebuildRows()
        {
            if (m_UpdateCount > 0)
            {
                m_Dirty = true;
                return;
            }
            m_Dirty = false;
            m_Rebuilding = true;
            List<ListViewItem> selected = new List<ListViewItem>();
            foreach (ListViewItem item in base.SelectedItems)
                selected.Add(item);
            base.BeginUpdate();
            base.Items.Clear();
            foreach (TreeListViewItem item in m_Items)
                AddRows(item);
            foreach (ListViewItem item in selected)
            {
                if (item.ListView == this)
                    item.Selected = true;
            }
            base.EndUpdate();
            m_Rebuilding = false;
        }

        private void AddRows(TreeListViewItem item)
        {
            item.IndentCount = item.Level;
            base.Items.Add(item);
            if (!item.IsExpanded)
                return;
            foreach (TreeListViewItem child in item.Items)
                AddRows(child);
        }

        private void SetChecked(TreeListViewItemCollection items, bool bChecked)
        {
            foreach (TreeListViewItem item in items)
            {
                item.Checked = bChecked;
                SetChecked(item.Items, bChecked);
            }
        }

        private void Toggle(TreeListViewItem item)
        {
            TreeListViewCancelEventArgs args = new TreeListViewCancelEventArgs();
            if (item.IsExpanded)
                BeforeCollapse?.Invoke(this, args);
            else
                BeforeExpand?.Invoke(this, args);
            if (args.Cancel)
                return;
            item.SetExpanded(!item.IsExpanded, false);
            RebuildRows();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeListViewItem item = GetItemAt(e.Location);
            if (item != null && item.ChildrenCount > 0)
            {
                int x = item.Bounds.X + item.Level * IndentWidth;
                if (e.X >= x && e.X < x + IndentWidth)
                    Toggle(item);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            TreeListViewItem item = GetItemAt(e.Location);
            if (ExpandMethod != TreeListViewExpandMethod.None && item != null && item.ChildrenCount > 0)
                Toggle(item);
            base.OnMouseDoubleClick(e);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            if (m_CheckBoxes != CheckBoxesTypes.Recursive || m_Checking || m_Rebuilding)
                return;
            TreeListViewItem item = e.Item as TreeListViewItem;
            if (item == null)
                return;
            m_Checking = true;
            SetChecked(item.Items, item.Checked);
            m_Checking = false;
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            BeginDrag?.Invoke(this);
            base.OnItemDrag(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            BeginScroll?.Invoke(this);
            base.OnMouseWheel(e);
        }

        protected override void WndProc(ref Message m)
        {
            // WM_HSCROLL, WM_VSCROLL
            if (m.Msg == 0x114 || m.Msg == 0x115)
                BeginScroll?.Invoke(this);
            base.WndProc(ref m);
        }
    }

    public class TreeListViewItem : ListViewItem
    {
        private TreeListViewItemCollection m_Items;
        internal TreeListViewItemCollection m_Collection;
        internal TreeListViewItem m_Parent;
        private bool m_Expanded;

        public TreeListViewItem(string text) : base(text)
        {
        }

        public TreeListViewItemCollection Items
        {
            get
            {
                if (m_Items == null)
                    m_Items = new TreeListViewItemCollection(this);
                return m_Items;
            }
        }

        /// <summary>The parent item; null for a top-level item.</summary>
        public TreeListViewItem Parent { get { return m_Parent; } }

        public int ChildrenCount { get { return m_Items == null ? 0 : m_Items.Count; } }

        /// <summary>0 for a top-level item.</summary>
        public int Level { get { return m_Parent == null ? 0 : m_Parent.Level + 1; } }

        /// <summary>The item's ancestors, the top-level one first.</summary>
        public TreeListViewItem[] ParentsInHierarch
        {
            get
            {
                List<TreeListViewItem> parents = new List<TreeListViewItem>();
                for (TreeListViewItem p = m_Parent; p != null; p = p.m_Parent)
                    parents.Insert(0, p);
                return parents.ToArray();
            }
        }

        internal bool IsExpanded { get { return m_Expanded; } }

        /// <summary>The tree the item is in, or null.</summary>
        internal TreeListView TreeListView
        {
            get
            {
                TreeListViewItem top = this;
                while (top.m_Parent != null)
                    top = top.m_Parent;
                return top.m_Collection == null ? null : top.m_Collection.m_Tree;
            }
        }

        /// <summary>Expands the item and all the items under it.</summary>
        public void ExpandAll()
        {
            SetExpanded(true, true);
            TreeListView tree = TreeListView;
            if (tree != null)
                tree.RebuildRows();
        }

        /// <summary>Takes the item out of its parent's collection, or out of the tree.</summary>
        public override void Remove()
        {
            if (m_Collection != null)
                m_Collection.Remove(this);
            else
                base.Remove();
        }

        internal void SetExpanded(bool bExpanded, bool bRecursive)
        {
            m_Expanded = bExpanded;
            if (!bRecursive || m_Items == null)
                return;
            foreach (TreeListViewItem item in m_Items)
                item.SetExpanded(bExpanded, true);
        }
    }

    /// <summary>The children of an item, or the top-level items of a tree.</summary>
    public class TreeListViewItemCollection : CollectionBase
    {
        internal readonly TreeListView m_Tree;
        private readonly TreeListViewItem m_Owner;

        internal TreeListViewItemCollection(TreeListView tree) { m_Tree = tree; }

        internal TreeListViewItemCollection(TreeListViewItem owner) { m_Owner = owner; }

        public class TreeListViewItemCollectionComparer
        {
            public int Column { get; set; }
            public SortOrder SortOrder { get; set; }
        }

        public int Add(TreeListViewItem item)
        {
            return List.Add(item);
        }

        internal void Remove(TreeListViewItem item)
        {
            List.Remove(item);
        }

        protected override void OnInsert(int index, object value)
        {
            TreeListViewItem item = (TreeListViewItem)value;
            if (item.m_Collection != null)
                item.m_Collection.Remove(item);
            item.m_Collection = this;
            item.m_Parent = m_Owner;
        }

        protected override void OnInsertComplete(int index, object value) { Changed(); }

        protected override void OnRemoveComplete(int index, object value)
        {
            TreeListViewItem item = (TreeListViewItem)value;
            item.m_Collection = null;
            item.m_Parent = null;
            Changed();
        }

        protected override void OnClear()
        {
            foreach (TreeListViewItem item in InnerList)
            {
                item.m_Collection = null;
                item.m_Parent = null;
            }
        }

        protected override void OnClearComplete() { Changed(); }

        private void Changed()
        {
            TreeListView tree = m_Tree != null ? m_Tree : m_Owner.TreeListView;
            if (tree != null)
                tree.RebuildRows();
        }
    }

    public class SelectedTreeListViewItemCollection
    {
        private readonly TreeListView m_Tree;

        internal SelectedTreeListViewItemCollection(TreeListView tree) { m_Tree = tree; }

        public int Count { get { return m_Tree.BaseSelectedItems.Count; } }

        public TreeListViewItem this[int index] { get { return (TreeListViewItem)m_Tree.BaseSelectedItems[index]; } }
    }
}
