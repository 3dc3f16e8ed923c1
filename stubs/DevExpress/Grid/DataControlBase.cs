// Stand-in for DevExpress.Xpf.Grid.DataControlBase (not served): the common part of GridControl and
// TreeListControl over a WPF DataGrid: columns, selection (SelectedItem, SelectedItems kept in step with a
// bound list), the filter (FilterCriteria/FilterString), visible rows, and the column header menu (sort,
// best fit, the column's filter list) that the view's ShowGridMenu/ShowFilterPopup handlers adjust.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// This stub has only None and Row, unlike DevExpress's MultiSelectMode, which also has Cell
    /// and MultipleRow.
    /// </summary>
    public enum MultiSelectMode
    {
        None,
        Row
    }

    public abstract class DataControlBase : SingleChildControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            "View", typeof(DataViewBase), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataControlBase)d).OnSelectedItemChanged(e.NewValue)));

        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
            "SelectedItems", typeof(IList), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnSelectedItemsChanged((IList)e.OldValue, (IList)e.NewValue)));

        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            "SelectionMode", typeof(MultiSelectMode), typeof(DataControlBase),
            new PropertyMetadata(MultiSelectMode.None, (d, e) => ((DataControlBase)d).Grid.SelectionMode =
                (MultiSelectMode)e.NewValue == MultiSelectMode.None ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended));

        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register(
            "FilterCriteria", typeof(CriteriaOperator), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataControlBase)d).ApplyFilter()));

        private readonly DockPanel _panel = new DockPanel();
        private bool _syncingSelection;
        private int _visibleRowCount;

        protected DataControlBase()
        {
            // The grid is always read-only in this stub, so cells are only shown and never edited
            // in place, unlike DevExpress grids, which allow in-place editing by default.
            Grid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                IsReadOnly = true,
                HeadersVisibility = DataGridHeadersVisibility.Column,
                SelectionMode = DataGridSelectionMode.Single,
                SelectionUnit = DataGridSelectionUnit.FullRow
            };
            Grid.SelectionChanged += Grid_SelectionChanged;
            Grid.PreviewMouseRightButtonUp += Grid_PreviewMouseRightButtonUp;
            Grid.PreviewMouseLeftButtonDown += Grid_PreviewMouseLeftButtonDown;
            // The DataGrid marks button releases handled; the grid's own MouseUp still reaches its users.
            Grid.AddHandler(MouseUpEvent, new MouseButtonEventHandler((s, e) => e.Handled = false), true);
            // Presses too: the MouseDown of the control and its parents sees clicks on rows.
            Grid.AddHandler(MouseDownEvent, new MouseButtonEventHandler((s, e) => e.Handled = false), true);
            ((INotifyCollectionChanged)Grid.Items).CollectionChanged += (s, e) => UpdateVisibleRowCount();
            _panel.Children.Add(Grid);
            Child = _panel;
            SelectedItems = new ObservableCollection<object>();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataViewBase View
        {
            get { return (DataViewBase)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <summary>The focused row's object.</summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>The selected rows' objects; a bound list is kept in step both ways.</summary>
        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public MultiSelectMode SelectionMode
        {
            get { return (MultiSelectMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public CriteriaOperator FilterCriteria
        {
            get { return (CriteriaOperator)GetValue(FilterCriteriaProperty); }
            set { SetValue(FilterCriteriaProperty, value); }
        }

        /// <summary>The filter as text; an empty string clears every column filter.</summary>
        public string FilterString
        {
            get { return FilterCriteria == null ? string.Empty : FilterCriteria.ToString(); }
            set { FilterCriteria = CriteriaOperator.Parse(value); }
        }

        public int VisibleRowCount
        {
            get { return Grid.Items.Count; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The grid that shows the rows.</summary>
        protected DataGrid Grid { get; private set; }

        protected abstract IEnumerable<ColumnBase> ColumnsCore { get; }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object> { _panel };
                if (View != null) children.Add(View);
                return children.GetEnumerator();
            }
        }

        /// <summary>Rows are numbered by their visible position.</summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            // In this stub a row handle is just the visible position, and GetRow reads the grid's
            // items at that position. In DevExpress grids a row handle is kept apart from the
            // visible index, and group rows get negative handles.
            return visibleIndex;
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < Grid.Items.Count ? RowContent(Grid.Items[rowHandle]) : null;
        }

        public void SelectAll()
        {
            if (Grid.SelectionMode == DataGridSelectionMode.Extended) Grid.SelectAll();
        }

        public void UnselectAll()
        {
            Grid.UnselectAll();
        }

        protected abstract DataViewBase CreateDefaultView();

        protected abstract void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue);

        /// <summary>Shows the rows anew after the filter changed.</summary>
        protected abstract void ApplyFilter();

        /// <summary>The data object behind a grid row.</summary>
        protected virtual object RowContent(object row)
        {
            return row;
        }

        /// <summary>The grid row showing a data object, or null.</summary>
        protected virtual object ContentRow(object content)
        {
            return Grid.Items.Contains(content) ? content : null;
        }

        /// <summary>Every data object, filtered or not (the column's filter list is made from them).</summary>
        protected abstract IEnumerable<object> AllContents();

        protected virtual void OnSelectionChanged()
        {
        }

        protected bool Fits(object content)
        {
            var criteria = FilterCriteria;
            return criteria == null || criteria.Fit(field => FieldPath.GetValue(content, field), false);
        }

        /// <summary>Puts an element above the rows (or removes it with null).</summary>
        protected void SetTopElement(UIElement element)
        {
            while (_panel.Children.Count > 1) _panel.Children.RemoveAt(0);
            if (element == null) return;
            DockPanel.SetDock(element, Dock.Top);
            _panel.Children.Insert(0, element);
        }

        /// <summary>Builds the grid columns again from the declared columns.</summary>
        protected void RebuildColumns()
        {
            Grid.Columns.Clear();
            foreach (var column in ColumnsCore) Grid.Columns.Add(new CellColumn(this, column));
        }

        /// <summary>The element of one cell: the template over an EditGridCellData, or the field's text.</summary>
        protected internal virtual FrameworkElement CreateCell(ColumnBase column, object row)
        {
            var content = RowContent(row);
            if (column.CellTemplate != null || column.CellTemplateSelector != null)
            {
                return new ContentPresenter
                {
                    Content = new EditGridCellData(column, content),
                    ContentTemplate = column.CellTemplate,
                    ContentTemplateSelector = column.CellTemplateSelector
                };
            }
            var text = new TextBlock { Margin = new Thickness(2, 0, 2, 0), VerticalAlignment = VerticalAlignment.Center };
            var binding = string.IsNullOrEmpty(column.FieldName) ? new Binding() : new Binding(column.FieldName);
            binding.Source = content;
            binding.Mode = BindingMode.OneWay;
            text.SetBinding(TextBlock.TextProperty, binding);
            return text;
        }

        protected void RestoreSelection(IEnumerable<object> contents)
        {
            _syncingSelection = true;
            try
            {
                Grid.UnselectAll();
                foreach (var row in contents.Select(ContentRow).Where(r => r != null))
                {
                    if (Grid.SelectionMode == DataGridSelectionMode.Single)
                    {
                        Grid.SelectedItem = row;
                        break;
                    }
                    Grid.SelectedItems.Add(row);
                }
            }
            finally
            {
                _syncingSelection = false;
            }
            PushSelection();
        }

        private void UpdateVisibleRowCount()
        {
            if (_visibleRowCount == Grid.Items.Count) return;
            _visibleRowCount = Grid.Items.Count;
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs("VisibleRowCount"));
        }

        private void OnViewChanged(DataViewBase oldView, DataViewBase newView)
        {
            if (oldView != null)
            {
                oldView.DataControl = null;
                RemoveLogicalChild(oldView);
            }
            if (newView != null)
            {
                newView.DataControl = this;
                AddLogicalChild(newView);
            }
            OnViewAttached();
        }

        /// <summary>Runs after View was set (its settings are complete by then).</summary>
        protected virtual void OnViewAttached()
        {
        }

        private DataViewBase EnsureView()
        {
            if (View == null) View = CreateDefaultView();
            return View;
        }

        #region Selection

        private void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes of combo boxes inside the cells bubble up here too.
            if (e.OriginalSource != Grid || _syncingSelection) return;
            PushSelection();
        }

        /// <summary>Copies the grid's selection into SelectedItem and SelectedItems.</summary>
        private void PushSelection()
        {
            _syncingSelection = true;
            try
            {
                SetCurrentValue(SelectedItemProperty, Grid.SelectedItem == null ? null : RowContent(Grid.SelectedItem));
                var list = SelectedItems;
                if (list != null)
                {
                    var contents = Grid.SelectedItems.Cast<object>().Select(RowContent).ToList();
                    if (!list.Cast<object>().SequenceEqual(contents))
                    {
                        list.Clear();
                        foreach (var content in contents) list.Add(content);
                    }
                }
            }
            finally
            {
                _syncingSelection = false;
            }
            OnSelectionChanged();
        }

        private void OnSelectedItemChanged(object content)
        {
            if (_syncingSelection) return;
            RestoreSelection(content == null ? new object[0] : new[] { content });
        }

        private void OnSelectedItemsChanged(IList oldList, IList newList)
        {
            var oldNotifier = oldList as INotifyCollectionChanged;
            if (oldNotifier != null) oldNotifier.CollectionChanged -= SelectedItems_CollectionChanged;
            var newNotifier = newList as INotifyCollectionChanged;
            if (newNotifier != null) newNotifier.CollectionChanged += SelectedItems_CollectionChanged;
            if (newList != null && !_syncingSelection) RestoreSelection(newList.Cast<object>().ToList());
        }

        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_syncingSelection) RestoreSelection(((IList)sender).Cast<object>().ToList());
        }

        #endregion

        #region Column menu

        /// <summary>
        /// A right click on a column header opens the column menu; on a row it selects the row first,
        /// then the grid's own ContextMenu opens.
        /// </summary>
        private void Grid_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            for (var element = e.OriginalSource as DependencyObject; element != null && element != Grid;
                 element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element))
            {
                var header = element as DataGridColumnHeader;
                if (header != null && header.Column is CellColumn)
                {
                    ShowColumnMenu(header, ((CellColumn)header.Column).Column);
                    e.Handled = true;
                    return;
                }
                var row = element as DataGridRow;
                if (row != null)
                {
                    if (!row.IsSelected) Grid.SelectedItem = row.Item;
                    return;
                }
            }
        }

        /// <summary>
        /// A plain press selects its row before the handlers in the row's cells run, so a drag they
        /// start on the press carries the pressed row.
        /// </summary>
        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is DataGridRow))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            var row = element as DataGridRow;
            if (row != null && !row.IsSelected && Keyboard.Modifiers == ModifierKeys.None)
                Grid.SelectedItem = row.Item;
        }

        private void ShowColumnMenu(DataGridColumnHeader header, ColumnBase column)
        {
            var view = EnsureView();
            var menu = new ContextMenu { PlacementTarget = header };
            if (header.Column.CanUserSort)
            {
                menu.Items.Add(CreateMenuItem("ItemSortAscending", "Сортировка по возрастанию", () => Sort(header.Column, ListSortDirection.Ascending)));
                menu.Items.Add(CreateMenuItem("ItemSortDescending", "Сортировка по убыванию", () => Sort(header.Column, ListSortDirection.Descending)));
                menu.Items.Add(CreateMenuItem("ItemClearSorting", "Сбросить сортировку", () => Sort(header.Column, null)));
            }
            menu.Items.Add(CreateMenuItem("BestFit", "Подобрать ширину", () => header.Column.Width = DataGridLength.Auto));
            menu.Items.Add(CreateMenuItem("BestFitColumns", "Подобрать ширину всех столбцов", () =>
            {
                foreach (var gridColumn in Grid.Columns) gridColumn.Width = DataGridLength.Auto;
            }));
            if (!string.IsNullOrEmpty(column.FieldName)) menu.Items.Add(FilterMenuItem(view, column));

            var args = new GridMenuEventArgs(GridMenuType.Column, column);
            view.RaiseShowGridMenu(args);
            foreach (var action in args.Customizations) action.Execute(menu);
            if (menu.Items.Count > 0) menu.IsOpen = true;
        }

        private static MenuItem CreateMenuItem(string name, string header, Action click)
        {
            var item = new MenuItem { Header = header };
            if (name != null) item.Name = name;
            item.Click += (s, e) => click();
            return item;
        }

        private void Sort(DataGridColumn column, ListSortDirection? direction)
        {
            Grid.Items.SortDescriptions.Clear();
            foreach (var gridColumn in Grid.Columns) gridColumn.SortDirection = null;
            if (direction == null) return;
            Grid.Items.SortDescriptions.Add(new SortDescription(column.SortMemberPath, direction.Value));
            column.SortDirection = direction;
        }

        /// <summary>
        /// The column's filter list: "(Все)" and the values the ShowFilterPopup handler leaves in the
        /// list (by default every distinct value of the field). Choosing one filters the field by it.
        /// </summary>
        private MenuItem FilterMenuItem(DataViewBase view, ColumnBase column)
        {
            var values = new List<object>();
            foreach (var content in AllContents())
            {
                var value = FieldPath.GetValue(content, column.FieldName);
                if (!values.Contains(value)) values.Add(value);
            }
            var comboBoxEdit = new ComboBoxEdit
            {
                ItemsSource = values.Select(v => new CustomComboBoxItem { DisplayValue = v, EditValue = v }).ToList()
            };
            view.RaiseShowFilterPopup(new FilterPopupEventArgs(column, comboBoxEdit));

            var current = Operands().OfType<BinaryOperator>().FirstOrDefault(o => o.PropertyName == column.FieldName);
            // The column's filter values are offered here as a submenu of the header's right-click
            // menu, unlike DevExpress, which shows them in a drop-down opened from the filter
            // button in the column header.
            var filterItem = new MenuItem { Name = "ItemFilter", Header = "Фильтр" };
            filterItem.Items.Add(CreateMenuItem("ItemFilterAll", "(Все)", () => SetColumnFilter(column, null)));
            foreach (var item in comboBoxEdit.ItemsSource ?? new object[0])
            {
                var value = comboBoxEdit.ValueOf(item);
                var valueItem = CreateMenuItem(null, Convert.ToString(item), () => SetColumnFilter(column, new BinaryOperator(column.FieldName, value)));
                valueItem.IsChecked = current != null && current.Fit(f => value, true);
                filterItem.Items.Add(valueItem);
            }
            return filterItem;
        }

        private IEnumerable<CriteriaOperator> Operands()
        {
            var group = FilterCriteria as GroupOperator;
            return group != null ? group.Operands : FilterCriteria == null ? new CriteriaOperator[0] : new[] { FilterCriteria };
        }

        private void SetColumnFilter(ColumnBase column, CriteriaOperator filter)
        {
            var others = Operands().Where(o => !(o is BinaryOperator) || ((BinaryOperator)o).PropertyName != column.FieldName);
            SetCurrentValue(FilterCriteriaProperty, CriteriaOperator.And(others.Concat(new[] { filter })));
        }

        #endregion

        /// <summary>A grid column whose cells the owner builds.</summary>
        private class CellColumn : DataGridColumn
        {
            private readonly DataControlBase _owner;

            public CellColumn(DataControlBase owner, ColumnBase column)
            {
                _owner = owner;
                Column = column;
                Header = column.Header ?? column.FieldName;
                Width = double.IsNaN(column.Width) ? new DataGridLength(1, DataGridLengthUnitType.Star) : new DataGridLength(column.Width);
                SortMemberPath = column.FieldName;
                // In this stub sorting is offered only when the owner is a GridControl, so tree
                // list columns cannot be sorted here, unlike DevExpress, whose tree lists sort by
                // columns as well.
                CanUserSort = owner is GridControl && !string.IsNullOrEmpty(column.FieldName);
                IsReadOnly = true;
            }

            public ColumnBase Column { get; private set; }

            protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
            {
                return _owner.CreateCell(Column, dataItem);
            }

            protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            {
                return GenerateElement(cell, dataItem);
            }
        }
    }
}
