// Stand-in for DevExpress.Xpf.Grid.TreeListControl (not served): a tree of the ItemsSource objects (the
// children come from the TreeListView's ChildNodesSelector) shown as indented rows with expand buttons;
// FilterCriteria and the view's SearchString hide nodes, the view's CustomNodeFilter may overrule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Xpf.Grid
{
    public class TreeListControl : DataControlBase
    {
        private readonly TreeListColumnCollection _columns;
        private readonly List<TreeListNode> _roots = new List<TreeListNode>();
        private readonly List<INotifyCollectionChanged> _watched = new List<INotifyCollectionChanged>();
        private bool _filtering;

        public TreeListControl()
        {
            _columns = new TreeListColumnCollection();
            _columns.CollectionChanged += (s, e) => RebuildColumns();
        }

        public TreeListColumnCollection Columns
        {
            get { return _columns; }
        }

        public event TreeListSelectionChangedEventHandler SelectionChanged;

        /// <summary>Root nodes.</summary>
        public IList<TreeListNode> Nodes
        {
            get { return _roots; }
        }

        protected override IEnumerable<ColumnBase> ColumnsCore
        {
            get { return Columns; }
        }

        private TreeListView TreeView
        {
            get { return View as TreeListView; }
        }

        protected override DataViewBase CreateDefaultView()
        {
            return new TreeListView();
        }

        protected override void OnViewAttached()
        {
            UpdateSearchPanel();
            RefreshNodes();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            RefreshNodes();
        }

        protected override void ApplyFilter()
        {
            RefreshNodes();
        }

        protected override object RowContent(object row)
        {
            var node = row as TreeListNode;
            return node == null ? row : node.Content;
        }

        protected override object ContentRow(object content)
        {
            return Grid.Items.Cast<TreeListNode>().FirstOrDefault(n => Equals(n.Content, content));
        }

        protected override IEnumerable<object> AllContents()
        {
            return AllNodes(_roots).Select(n => n.Content);
        }

        protected override void OnSelectionChanged()
        {
            var handler = SelectionChanged;
            if (handler != null) handler(this, new TreeListSelectionChangedEventArgs());
        }

        /// <summary>The first column's cells get the indent and the expand button of their node.</summary>
        protected internal override FrameworkElement CreateCell(ColumnBase column, object row)
        {
            var cell = base.CreateCell(column, row);
            var node = row as TreeListNode;
            if (node == null || column != Columns.FirstOrDefault()) return cell;

            var expander = new ToggleButton
            {
                Content = node.IsExpanded ? "−" : "+",
                IsChecked = node.IsExpanded,
                Width = 16,
                Margin = new Thickness(node.Level * 16, 0, 2, 0),
                Focusable = false,
                Visibility = node.HasChildren ? Visibility.Visible : Visibility.Hidden
            };
            // The rows are rebuilt after the click, not while the clicked row handles it.
            expander.Click += (s, e) => Dispatcher.BeginInvoke(new Action(() => node.IsExpanded = !node.IsExpanded));
            var panel = new DockPanel();
            panel.Children.Add(expander);
            panel.Children.Add(cell);
            return panel;
        }

        internal void ExpandAll()
        {
            foreach (var node in AllNodes(_roots)) node.SetExpanded(true);
            RefreshRows();
        }

        /// <summary>Shows or removes the search box above the rows.</summary>
        internal void UpdateSearchPanel()
        {
            var view = TreeView;
            if (view == null) return;
            if (view.ShowSearchPanelMode != ShowSearchPanelMode.Always)
            {
                view.SearchControl = null;
                SetTopElement(null);
                return;
            }
            var searchBox = new TextBox();
            searchBox.SetBinding(TextBox.TextProperty, new Binding("SearchString")
            {
                Source = view,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
            view.SearchControl = searchBox;
            SetTopElement(searchBox);
        }

        /// <summary>Builds the nodes again from the items (expanded states kept), filters and shows them.</summary>
        internal void RefreshNodes()
        {
            var expanded = new HashSet<object>(AllNodes(_roots).Where(n => n.IsExpanded).Select(n => n.Content));
            foreach (var collection in _watched) collection.CollectionChanged -= Items_CollectionChanged;
            _watched.Clear();
            _roots.Clear();

            var view = TreeView;
            var autoExpand = view != null && view.AutoExpandAllNodes;
            Watch(ItemsSource);
            foreach (var item in ItemsSource ?? new object[0])
                _roots.Add(CreateNode(item, null, expanded, autoExpand));

            Filter();
            RefreshRows();
        }

        /// <summary>Shows the nodes that are not filtered out and whose parents are expanded and shown.</summary>
        internal void RefreshRows()
        {
            if (_filtering) return;
            var selected = SelectedItems == null ? new List<object>() : SelectedItems.Cast<object>().ToList();
            var rows = new List<TreeListNode>();
            AddRows(_roots, rows);
            Grid.ItemsSource = rows;
            RestoreSelection(selected);
        }

        private static void AddRows(IEnumerable<TreeListNode> nodes, List<TreeListNode> rows)
        {
            foreach (var node in nodes.Where(n => !n.IsFiltered))
            {
                rows.Add(node);
                if (node.IsExpanded) AddRows(node.Nodes, rows);
            }
        }

        /// <summary>
        /// The children of each item come only from the view's ChildNodesSelector, and
        /// TreeDerivationMode is never read. DevExpress can also build the tree from key and parent
        /// fields (Selfreference mode), but a view set up that way gets only flat root nodes in
        /// this stub.
        /// </summary>
        private TreeListNode CreateNode(object item, TreeListNode parent, HashSet<object> expanded, bool autoExpand)
        {
            var node = new TreeListNode(this, item, parent, autoExpand || expanded.Contains(item));
            var view = TreeView;
            var children = view == null || view.ChildNodesSelector == null ? null : view.ChildNodesSelector.SelectChildren(item);
            if (children == null) return node;
            Watch(children);
            foreach (var child in children) node.Nodes.Add(CreateNode(child, node, expanded, autoExpand));
            return node;
        }

        private void Watch(IEnumerable items)
        {
            var notifier = items as INotifyCollectionChanged;
            if (notifier == null) return;
            notifier.CollectionChanged += Items_CollectionChanged;
            _watched.Add(notifier);
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Dispatcher.CheckAccess()) RefreshNodes();
            else Dispatcher.BeginInvoke(new Action(RefreshNodes));
        }

        /// <summary>
        /// Parents are decided before their children. A node passes when it fits FilterCriteria and it or
        /// a descendant contains the search text; the view's CustomNodeFilter may overrule (Handled).
        /// </summary>
        private void Filter()
        {
            var view = TreeView;
            var search = view == null ? null : view.SearchString;
            var active = FilterCriteria != null || !string.IsNullOrEmpty(search);
            _filtering = true;
            try
            {
                foreach (var node in AllNodes(_roots))
                {
                    node.IsFiltered = false;
                    if (!active) continue;
                    var args = new TreeListNodeFilterEventArgs(node, Fits(node.Content) && MatchesSearch(node, search));
                    if (view != null) view.RaiseCustomNodeFilter(args);
                    node.IsFiltered = !args.Visible;
                }
            }
            finally
            {
                _filtering = false;
            }
        }

        private bool MatchesSearch(TreeListNode node, string search)
        {
            if (string.IsNullOrEmpty(search)) return true;
            var matches = Columns.Any(column =>
            {
                var value = string.IsNullOrEmpty(column.FieldName) ? node.Content : FieldPath.GetValue(node.Content, column.FieldName);
                return value != null && value.ToString().IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0;
            });
            return matches || node.Nodes.Any(child => MatchesSearch(child, search));
        }

        private static IEnumerable<TreeListNode> AllNodes(IEnumerable<TreeListNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.Nodes)) yield return child;
            }
        }
    }
}
