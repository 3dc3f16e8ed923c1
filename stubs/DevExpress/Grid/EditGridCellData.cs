// Stand-in for DevExpress.Xpf.Grid.EditGridCellData (not served): the DataContext of a cell template:
// the cell's Value (bound to the row's field, two-way when the field can be written), the row and column.
using System.Windows;
using System.Windows.Data;
using DevExpress.Data;

namespace DevExpress.Xpf.Grid
{
    public class EditGridCellData : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(EditGridCellData), new PropertyMetadata(null));

        public EditGridCellData(ColumnBase column, object row)
        {
            Column = column;
            RowData = new RowData(row);
            if (string.IsNullOrEmpty(column.FieldName))
            {
                Value = row;
                return;
            }
            BindingOperations.SetBinding(this, ValueProperty, new Binding(column.FieldName)
            {
                Source = row,
                Mode = FieldPath.IsWritable(row, column.FieldName) ? BindingMode.TwoWay : BindingMode.OneWay
            });
        }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public ColumnBase Column { get; private set; }

        public RowData RowData { get; private set; }

        /// <summary>Строка (объект данных) ячейки.</summary>
        public object Data { get { return RowData.Row; } }
    }

    public class RowData
    {
        public RowData(object row)
        {
            Row = row;
        }

        public object Row { get; private set; }
    }
}
