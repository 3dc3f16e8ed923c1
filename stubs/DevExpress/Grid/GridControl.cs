// Stand-in for DevExpress.Xpf.Grid.GridControl (not served): a table of the ItemsSource rows in the
// declared columns, sorted and filtered in its own view of the source (FilterCriteria filters the rows).
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    public class GridControl : DataControlBase
    {
        private readonly GridColumnCollection _columns;

        public GridControl()
        {
            _columns = new GridColumnCollection();
            _columns.CollectionChanged += (s, e) => RebuildColumns();
        }

        public GridColumnCollection Columns
        {
            get { return _columns; }
        }

        protected override IEnumerable<ColumnBase> ColumnsCore
        {
            get { return Columns; }
        }

        protected override DataViewBase CreateDefaultView()
        {
            return new TableView();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // A view of its own, so sorting and filtering here leave other users of the source alone.
            Grid.ItemsSource = newValue == null ? null : new CollectionViewSource { Source = newValue }.View;
            ApplyFilter();
        }

        protected override void ApplyFilter()
        {
            var view = Grid.ItemsSource as ICollectionView;
            if (view == null || !view.CanFilter) return;
            if (FilterCriteria == null) view.Filter = null;
            else view.Filter = Fits;
        }

        protected override IEnumerable<object> AllContents()
        {
            return ItemsSource == null ? Enumerable.Empty<object>() : ItemsSource.Cast<object>();
        }
    }
}
