using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VideoCellLayoutControl
{
    /// <summary>
    /// Сетка ячеек наблюдения Rows x Columns. Дочерний элемент стоит в позиции GridPosition
    /// (слева направо, сверху вниз); развёрнутый элемент занимает всю панель, остальные скрыты.
    /// </summary>
    public class SurveillanceCellsPanel : Panel
    {
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows", typeof(int),
            typeof(SurveillanceCellsPanel), new FrameworkPropertyMetadata(2, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(int),
            typeof(SurveillanceCellsPanel), new FrameworkPropertyMetadata(2, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty GridPositionProperty = DependencyProperty.RegisterAttached("GridPosition",
            typeof(int), typeof(SurveillanceCellsPanel), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        private int _expandedPosition = -1;

        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public static int GetGridPosition(DependencyObject element)
        {
            return (int)element.GetValue(GridPositionProperty);
        }

        public static void SetGridPosition(DependencyObject element, int value)
        {
            element.SetValue(GridPositionProperty, value);
        }

        /// <summary>
        /// Позиция развёрнутого элемента; -1, если развёрнутого нет
        /// </summary>
        public int ExpandedPosition
        {
            get { return _expandedPosition; }
        }

        /// <summary>
        /// Развернуть на всю панель элемент в позиции position
        /// </summary>
        public void ExpandChild(int position)
        {
            _expandedPosition = position;
            InvalidateArrange();
        }

        /// <summary>
        /// Вернуть развёрнутый элемент в сетку
        /// </summary>
        public void CollapseChild()
        {
            _expandedPosition = -1;
            InvalidateArrange();
        }

        /// <summary>
        /// Позиция сетки под точкой (в координатах панели); при развёрнутом элементе - его позиция
        /// </summary>
        public int GetPosition(Point point)
        {
            if (_expandedPosition >= 0)
                return _expandedPosition;
            var column = Math.Min(Math.Max((int)(point.X / (ActualWidth / ColumnCount)), 0), ColumnCount - 1);
            var row = Math.Min(Math.Max((int)(point.Y / (ActualHeight / RowCount)), 0), RowCount - 1);
            return row * ColumnCount + column;
        }

        private int RowCount
        {
            get { return Math.Max(Rows, 1); }
        }

        private int ColumnCount
        {
            get { return Math.Max(Columns, 1); }
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            // Убранный развёрнутый элемент возвращает панель к сетке.
            if (visualRemoved != null && GetGridPosition(visualRemoved) == _expandedPosition)
                _expandedPosition = -1;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            var cell = new Size(availableSize.Width / ColumnCount, availableSize.Height / RowCount);
            foreach (UIElement child in InternalChildren)
                child.Measure(_expandedPosition >= 0 ? availableSize : cell);
            if (double.IsInfinity(availableSize.Width) || double.IsInfinity(availableSize.Height))
            {
                var widest = InternalChildren.Cast<UIElement>().Select(c => c.DesiredSize).DefaultIfEmpty(new Size()).ToList();
                return new Size(widest.Max(s => s.Width) * ColumnCount, widest.Max(s => s.Height) * RowCount);
            }
            return availableSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var width = finalSize.Width / ColumnCount;
            var height = finalSize.Height / RowCount;
            foreach (UIElement child in InternalChildren)
            {
                var position = GetGridPosition(child);
                if (_expandedPosition >= 0)
                    child.Arrange(position == _expandedPosition ? new Rect(finalSize) : new Rect());
                else if (position >= 0 && position < RowCount * ColumnCount)
                    child.Arrange(new Rect(position % ColumnCount * width, position / ColumnCount * height, width, height));
                else
                    child.Arrange(new Rect());
            }
            return finalSize;
        }
    }
}
