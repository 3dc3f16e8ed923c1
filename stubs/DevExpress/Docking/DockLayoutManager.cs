// Stand-in for the DevExpress.Xpf.Docking layout (not served): DockLayoutManager shows its LayoutRoot
// group; a LayoutGroup lays its items side by side (Orientation), each ItemWidth/ItemHeight wide (a star
// share by default, nothing while collapsed); a DocumentGroup shows its selected document; the dock
// controller moves an item to a side of a group. Panels are not dragged, floated or closed here.
using System;
using System.Collections.ObjectModel;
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
        protected BaseLayoutItem()
        {
            ShowCaption = true;
            AllowClose = true;
            AllowFloat = true;
            ItemWidth = new GridLength(1, GridUnitType.Star);
            ItemHeight = new GridLength(1, GridUnitType.Star);
        }

        public bool ShowCaption { get; set; }

        public bool AllowClose { get; set; }

        public bool AllowFloat { get; set; }

        public GridLength ItemWidth { get; set; }

        public GridLength ItemHeight { get; set; }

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

        public LayoutGroup()
        {
            Items = new ObservableCollection<BaseLayoutItem>();
            Items.CollectionChanged += (s, e) => Arrange();
            Content = _grid;
        }

        public Orientation Orientation { get; set; }

        public ObservableCollection<BaseLayoutItem> Items { get; private set; }

        internal virtual void Arrange()
        {
            _grid.Children.Clear();
            _grid.ColumnDefinitions.Clear();
            _grid.RowDefinitions.Clear();
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                if (item.ParentGroup != null && item.ParentGroup != this) item.ParentGroup.Items.Remove(item);
                item.ParentGroup = this;
                var size = item.Visibility == Visibility.Collapsed ? new GridLength(0) : (GridLength?)null;
                if (Orientation == Orientation.Horizontal)
                {
                    _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size ?? item.ItemWidth });
                    Grid.SetColumn(item, i);
                }
                else
                {
                    _grid.RowDefinitions.Add(new RowDefinition { Height = size ?? item.ItemHeight });
                    Grid.SetRow(item, i);
                }
                _grid.Children.Add(item);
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
                if (type != DockType.Left && type != DockType.Top && type != DockType.Right && type != DockType.Bottom) return false;
                if (item.ParentGroup != null) item.ParentGroup.Items.Remove(item);
                item.ParentGroup = null;
                if (type == DockType.Left || type == DockType.Top) group.Items.Insert(0, item);
                else group.Items.Add(item);
                return true;
            }
        }
    }
}
