// Stand-in for the DevExpress.Xpf.Grid views (not served): the view of a grid or tree carries the menu and
// filter events; the tree view also its hierarchy (ChildNodesSelector), search and node filter.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataViewBase : FrameworkContentElement
    {
        /// <summary>The grid or tree this view belongs to.</summary>
        public DataControlBase DataControl { get; internal set; }

        public event GridMenuEventHandler ShowGridMenu;

        public event FilterPopupEventHandler ShowFilterPopup;

        internal void RaiseShowGridMenu(GridMenuEventArgs e)
        {
            var handler = ShowGridMenu;
            if (handler != null) handler(this, e);
        }

        internal void RaiseShowFilterPopup(FilterPopupEventArgs e)
        {
            var handler = ShowFilterPopup;
            if (handler != null) handler(this, e);
        }
    }

    public class TableView : DataViewBase
    {
    }

    public interface IChildNodesSelector
    {
        /// <summary>The child items of an item, or null when it has none.</summary>
        IEnumerable SelectChildren(object item);
    }

    public enum TreeDerivationMode
    {
        Selfreference,
        ChildNodesSelector
    }

    public enum ShowSearchPanelMode
    {
        Default,
        Always,
        Never
    }

    public class TreeListView : DataViewBase
    {
        public static readonly DependencyProperty SearchStringProperty = DependencyProperty.Register(
            "SearchString", typeof(string), typeof(TreeListView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((TreeListView)d).Refresh()));

        private IChildNodesSelector _childNodesSelector;
        private ShowSearchPanelMode _showSearchPanelMode;

        /// <summary>Gives each item's children; without it the tree has only root nodes.</summary>
        public IChildNodesSelector ChildNodesSelector
        {
            get { return _childNodesSelector; }
            set
            {
                _childNodesSelector = value;
                Refresh();
            }
        }

        /// <summary>Kept for the markup; the hierarchy always comes from ChildNodesSelector.</summary>
        public TreeDerivationMode TreeDerivationMode { get; set; }

        /// <summary>New nodes are expanded.</summary>
        public bool AutoExpandAllNodes { get; set; }

        /// <summary>Always shows a search box above the tree.</summary>
        public ShowSearchPanelMode ShowSearchPanelMode
        {
            get { return _showSearchPanelMode; }
            set
            {
                _showSearchPanelMode = value;
                var tree = DataControl as TreeListControl;
                if (tree != null) tree.UpdateSearchPanel();
            }
        }

        /// <summary>Nodes whose column texts (or a descendant's) contain it are shown, case ignored.</summary>
        public string SearchString
        {
            get { return (string)GetValue(SearchStringProperty); }
            set { SetValue(SearchStringProperty, value); }
        }

        /// <summary>The search box, or null when none is shown.</summary>
        public Control SearchControl { get; internal set; }

        public event TreeListNodeFilterEventHandler CustomNodeFilter;

        public void ExpandAllNodes()
        {
            var tree = DataControl as TreeListControl;
            if (tree != null) tree.ExpandAll();
        }

        internal void RaiseCustomNodeFilter(TreeListNodeFilterEventArgs e)
        {
            var handler = CustomNodeFilter;
            if (handler != null) handler(this, e);
        }

        private void Refresh()
        {
            var tree = DataControl as TreeListControl;
            if (tree != null) tree.RefreshNodes();
        }
    }
}
