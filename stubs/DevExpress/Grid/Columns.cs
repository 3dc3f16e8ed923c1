// Stand-in for the DevExpress.Xpf.Grid columns (not served): a column shows the row's FieldName (a dotted
// path) as text, or through CellTemplate/CellTemplateSelector with an EditGridCellData as DataContext.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public abstract class ColumnBase
    {
        protected ColumnBase()
        {
            Width = double.NaN;
        }

        public string FieldName { get; set; }

        /// <summary>Заголовок; без него показывается FieldName.</summary>
        public object Header { get; set; }

        /// <summary>Ширина в точках; NaN делит свободное место поровну.</summary>
        public double Width { get; set; }

        public DataTemplate CellTemplate { get; set; }

        public DataTemplateSelector CellTemplateSelector { get; set; }
    }

    public class GridColumn : ColumnBase
    {
    }

    public class TreeListColumn : ColumnBase
    {
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
    }

    public class TreeListColumnCollection : ObservableCollection<TreeListColumn>
    {
    }
}
