// Stand-in for the DevExpress.Xpf.Docking layout (not served): DockLayoutManager shows its LayoutRoot
// group; a LayoutGroup lays its items side by side (Orientation), each ItemWidth/ItemHeight wide (a star
// share by default, nothing while collapsed); a DocumentGroup shows its selected document; the dock
// controller moves an item to a side of a group. Panels are not dragged, floated or closed here.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Layout.Core;

namespace DevExpress.Xpf.Docking
{
    using Grid = System.Windows.Controls.Grid;

    public abstract class BaseLayoutItem : ContentControl
    {
        private GridLength _itemWidth = new GridLength(1, GridUnitType.Star);
        private GridLength _itemHeight = new GridLength(1, GridUnitType.Star);

        protected BaseLayoutItem()
        {
            ShowCaption = true;
            AllowClose = true;
            AllowFloat = true;
        }

        public bool ShowCaption { get; set; }

        public bool AllowClose { get; set; }

        public bool AllowFloat { get; set; }

        public GridLength ItemWidth
        {
            get { return _itemWidth; }
            set
            {
                _itemWidth = value;
                if (ParentGroup != null) ParentGroup.Arrange();
            }
        }

        public GridLength ItemHeight
        {
            get { return _itemHeight; }
            set
            {
                _itemHeight = value;
                if (ParentGroup != null) ParentGroup.Arrange();
            }
        }

        internal LayoutGroup ParentGroup { get; set; }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty && ParentGroup != null) ParentGroup.Arrange();
        }
    }

    public class LayoutPanel : BaseLayoutItem
    {
    }

    public class DocumentPanel : LayoutPanel
    {
    }

    [ContentProperty("Items")]
    public class LayoutGroup : BaseLayoutItem
    {
        private readonly Grid _grid = new Grid();
        private readonly ObservableCollection<BaseLayoutItem> _items;
        private Orientation _orientation;

        public LayoutGroup()
        {
            _items = new ObservableCollection<BaseLayoutItem>();
            _items.CollectionChanged += (s, e) => Arrange();
            Content = _grid;
        }

        public Orientation Orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                Arrange();
            }
        }

        public ObservableCollection<BaseLayoutItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Places the items in their columns (rows); items stay in the visual tree while only their
        /// order, size or visibility changes.
        /// </summary>
        internal virtual void Arrange()
        {
            foreach (var child in _grid.Children.Cast<BaseLayoutItem>().Except(Items).ToList())
            {
                _grid.Children.Remove(child);
                if (child.ParentGroup == this) child.ParentGroup = null;
            }
            foreach (var item in Items.Where(i => !_grid.Children.Contains(i)))
            {
                if (item.ParentGroup != null && item.ParentGroup != this) item.ParentGroup.Items.Remove(item);
                item.ParentGroup = this;
                _grid.Children.Add(item);
            }
            _grid.ColumnDefinitions.Clear();
            _grid.RowDefinitions.Clear();
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                var collapsed = item.Visibility == Visibility.Collapsed;
                if (Orientation == Orientation.Horizontal)
                {
                    _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = collapsed ? new GridLength(0) : item.ItemWidth });
                    Grid.SetColumn(item, i);
                }
                else
                {
                    _grid.RowDefinitions.Add(new RowDefinition { Height = collapsed ? new GridLength(0) : item.ItemHeight });
                    Grid.SetRow(item, i);
                }
            }
        }
    }

    /// <summary>Documents share one place; the one at SelectedTabIndex is shown.</summary>
    public class DocumentGroup : LayoutGroup
    {
        private int _selectedTabIndex;

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                Arrange();
            }
        }

        /// <summary>
        /// Every document sits in the same cell, and those not selected are only made transparent
        /// and not hit-testable, so all stay in the visual tree. Unlike DevExpress, no tab headers
        /// are drawn, so the selection changes only through SelectedTabIndex, and an index outside
        /// the items shows none.
        /// </summary>
        internal override void Arrange()
        {
            base.Arrange();
            for (var i = 0; i < Items.Count; i++)
            {
                Grid.SetColumn(Items[i], 0);
                Grid.SetRow(Items[i], 0);
                Items[i].Opacity = i == SelectedTabIndex ? 1 : 0;
                Items[i].IsHitTestVisible = i == SelectedTabIndex;
            }
        }
    }

    public interface IDockController
    {
        /// <summary>Moves item into the target group, first for Left/Top, last for Right/Bottom.</summary>
        bool Dock(BaseLayoutItem item, BaseLayoutItem target, DockType type);
    }

    [ContentProperty("LayoutRoot")]
    public class DockLayoutManager : Decorator
    {
        public DockLayoutManager()
        {
            DockController = new LayoutDockController();
        }

        public LayoutGroup LayoutRoot
        {
            get { return Child as LayoutGroup; }
            set { Child = value; }
        }

        public IDockController DockController { get; private set; }

        public event ShowingDockHintsEventHandler ShowingDockHints;

        /// <summary>Asks the handlers which dock guides to hide; returns their answer.</summary>
        public ShowingDockHintsEventArgs RaiseShowingDockHints()
        {
            var args = new ShowingDockHintsEventArgs();
            var handler = ShowingDockHints;
            if (handler != null) handler(this, args);
            return args;
        }

        private class LayoutDockController : IDockController
        {
            public bool Dock(BaseLayoutItem item, BaseLayoutItem target, DockType type)
            {
                var group = target as LayoutGroup;
                if (item == null || group == null || item == group) return false;
                // Only a LayoutGroup target and the four side types are docked here, and any other
                // target or Fill gives false. In DevExpress, docking beside a panel builds a new
                // group and Fill docks the item as a tab.
                if (type != DockType.Left && type != DockType.Top && type != DockType.Right && type != DockType.Bottom) return false;
                var first = type == DockType.Left || type == DockType.Top;
                if (item.ParentGroup == group)
                {
                    group.Items.Move(group.Items.IndexOf(item), first ? 0 : group.Items.Count - 1);
                    return true;
                }
                if (item.ParentGroup != null) item.ParentGroup.Items.Remove(item);
                if (first) group.Items.Insert(0, item);
                else group.Items.Add(item);
                return true;
            }
        }
    }
}
