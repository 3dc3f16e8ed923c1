// Stand-in for DevExpress.Xpf.Charts ChartControl and XYDiagram2D (not served): a plain panel that draws
// the series as lines over a date-time X axis, the constant lines and the custom labels; the wheel zooms the
// axis (EnableAxisXNavigation, Zoom), ScrollAxisXTo moves it, PointToDiagram gives the time at a point.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Charts
{
    using Grid = System.Windows.Controls.Grid;

    public class Legend : ItemsControl
    {
        public Legend()
        {
            DisplayMemberPath = "DisplayName";
            HorizontalAlignment = HorizontalAlignment.Right;
            VerticalAlignment = VerticalAlignment.Top;
            IsHitTestVisible = false;
        }
    }

    public class ChartControl : SingleChildControl
    {
        public static readonly DependencyProperty DiagramProperty = DependencyProperty.Register(
            "Diagram", typeof(Diagram), typeof(ChartControl),
            new PropertyMetadata(null, (d, e) => ((ChartControl)d).Replace((UIElement)e.OldValue, (UIElement)e.NewValue)));

        public static readonly DependencyProperty LegendProperty = DependencyProperty.Register(
            "Legend", typeof(Legend), typeof(ChartControl),
            new PropertyMetadata(null, (d, e) => ((ChartControl)d).Replace((UIElement)e.OldValue, (UIElement)e.NewValue)));

        private readonly Grid _grid = new Grid();

        public ChartControl()
        {
            Child = _grid;
        }

        public Diagram Diagram
        {
            get { return (Diagram)GetValue(DiagramProperty); }
            set { SetValue(DiagramProperty, value); }
        }

        public Legend Legend
        {
            get { return (Legend)GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == PaddingProperty) _grid.Margin = Padding;
        }

        private void Replace(UIElement oldElement, UIElement newElement)
        {
            if (oldElement != null) _grid.Children.Remove(oldElement);
            if (newElement != null) _grid.Children.Add(newElement);
            if (Legend != null) Legend.ItemsSource = Diagram == null ? null : Diagram.Series;
        }
    }

    public abstract class Diagram : FrameworkElement
    {
        private readonly SeriesCollection _series;

        protected Diagram()
        {
            _series = new SeriesCollection();
            _series.CollectionChanged += Series_CollectionChanged;
        }

        public SeriesCollection Series
        {
            get { return _series; }
        }

        private void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Series series in e.OldItems ?? new Series[0]) series.Points.CollectionChanged -= Points_CollectionChanged;
            foreach (Series series in e.NewItems ?? new Series[0]) series.Points.CollectionChanged += Points_CollectionChanged;
            InvalidateVisual();
        }

        private void Points_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidateVisual();
        }
    }

    public class DiagramCoordinates
    {
        public DiagramCoordinates(AxisX2D axisX, DateTime dateTimeArgument)
        {
            AxisX = axisX;
            DateTimeArgument = dateTimeArgument;
        }

        /// <summary>The axis at the point; null outside the plot area.</summary>
        public AxisX2D AxisX { get; private set; }

        public DateTime DateTimeArgument { get; private set; }
    }

    public delegate void XYDiagram2DZoomEventHandler(object sender, XYDiagram2DZoomEventArgs e);

    public class XYDiagram2DZoomEventArgs : EventArgs
    {
        public XYDiagram2DZoomEventArgs(AxisX2D axisX)
        {
            AxisX = axisX;
        }

        public AxisX2D AxisX { get; private set; }

        /// <summary>The visible part of the axis after the zoom (MinValue and MaxValue are DateTime).</summary>
        public AxisRange NewXRange { get; set; }
    }

    public class XYDiagram2D : Diagram
    {
        public static readonly DependencyProperty AxisXProperty = DependencyProperty.Register(
            "AxisX", typeof(AxisX2D), typeof(XYDiagram2D),
            new PropertyMetadata(null, (d, e) => ((XYDiagram2D)d).OnAxisXChanged((AxisX2D)e.OldValue, (AxisX2D)e.NewValue)));

        private static readonly Brush[] Palette = { Brushes.SteelBlue, Brushes.ForestGreen, Brushes.DarkOrange, Brushes.Firebrick, Brushes.MediumPurple };

        // The visible part of the axis: 1/_zoom of the whole, starting at _scroll of the rest.
        private double _zoom = 1;
        private double _scroll;

        public XYDiagram2D()
        {
            AxisX = new AxisX2D();
        }

        public AxisX2D AxisX
        {
            get { return (AxisX2D)GetValue(AxisXProperty); }
            set { SetValue(AxisXProperty, value); }
        }

        public bool EnableAxisXNavigation { get; set; }

        public event XYDiagram2DZoomEventHandler Zoom;

        /// <summary>Takes the given room; with unlimited height (a chart in a stack) a 40 point strip.</summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            return new Size(0, double.IsInfinity(availableSize.Height) ? 40 : 0);
        }

        /// <summary>The argument under a point given relative to the chart control.</summary>
        public DiagramCoordinates PointToDiagram(Point point)
        {
            DependencyObject chart = this;
            while (chart != null && !(chart is ChartControl)) chart = VisualTreeHelper.GetParent(chart);
            if (chart != null) point = ((UIElement)chart).TranslatePoint(point, this);
            long min, max;
            if (!VisibleRange(out min, out max) || point.X < 0 || point.Y < 0 || point.X > ActualWidth || point.Y > ActualHeight)
                return new DiagramCoordinates(null, default(DateTime));
            return new DiagramCoordinates(AxisX, new DateTime(min + (long)(point.X / ActualWidth * (max - min))));
        }

        /// <summary>Moves the visible part of a zoomed axis: 0 shows the start, 1 the end.</summary>
        public void ScrollAxisXTo(double position)
        {
            _scroll = Math.Max(0, Math.Min(1, position));
            InvalidateVisual();
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            long min, max;
            if (!EnableAxisXNavigation || ActualWidth <= 0 || !VisibleRange(out min, out max)) return;

            var at = e.GetPosition(this).X / ActualWidth;
            var argument = min + at * (max - min);
            long wholeMin, wholeMax;
            WholeRange(out wholeMin, out wholeMax);
            _zoom = Math.Max(1, Math.Min(1000, e.Delta > 0 ? _zoom * 2 : _zoom / 2));
            var whole = (double)(wholeMax - wholeMin);
            var width = whole / _zoom;
            // The argument under the mouse stays where it is.
            _scroll = whole - width <= 0 ? 0 : Math.Max(0, Math.Min(1, (argument - at * width - wholeMin) / (whole - width)));
            InvalidateVisual();
            e.Handled = true;

            var handler = Zoom;
            VisibleRange(out min, out max);
            if (handler != null) handler(this, new XYDiagram2DZoomEventArgs(AxisX) { NewXRange = new AxisRange { MinValue = new DateTime(min), MaxValue = new DateTime(max) } });
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Filled, so the whole panel takes the mouse.
            dc.DrawRectangle(Brushes.Transparent, new Pen(Brushes.Gray, 0.5), new Rect(RenderSize));
            long min, max;
            if (!VisibleRange(out min, out max) || ActualWidth <= 0) return;
            Func<DateTime, double> x = t => (t.Ticks - min) / (double)(max - min) * ActualWidth;
            dc.PushClip(new RectangleGeometry(new Rect(RenderSize)));

            var values = Series.SelectMany(s => s.Points).Select(p => p.Value).ToList();
            double low = values.Count == 0 ? 0 : values.Min(), high = values.Count == 0 ? 0 : values.Max();
            Func<double, double> y = v => high == low ? ActualHeight / 2 : ActualHeight - 2 - (v - low) / (high - low) * (ActualHeight - 4);
            for (var i = 0; i < Series.Count; i++)
            {
                var pen = new Pen(Palette[i % Palette.Length], 3);
                var points = Series[i].Points.OrderBy(p => p.DateTimeArgument).ToList();
                for (var j = 1; j < points.Count; j++)
                    dc.DrawLine(pen, new Point(x(points[j - 1].DateTimeArgument), y(points[j - 1].Value)), new Point(x(points[j].DateTimeArgument), y(points[j].Value)));
            }

            var linePen = new Pen(Brushes.Red, 1);
            foreach (var line in AxisX.ConstantLinesInFront)
            {
                DateTime time;
                if (TryTime(line.Value, out time)) dc.DrawLine(linePen, new Point(x(time), 0), new Point(x(time), ActualHeight));
            }

            var dpi = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            foreach (var label in AxisX.CustomLabels)
            {
                DateTime time;
                if (!TryTime(label.Value, out time)) continue;
                var text = new FormattedText(Convert.ToString(label.Content, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, new Typeface("Segoe UI"), 10, Brushes.Black, dpi);
                dc.DrawText(text, new Point(x(time) - text.Width / 2, ActualHeight - text.Height));
            }
            dc.Pop();
        }

        private void OnAxisXChanged(AxisX2D oldAxis, AxisX2D newAxis)
        {
            if (oldAxis != null) oldAxis.Changed -= Axis_Changed;
            if (newAxis != null) newAxis.Changed += Axis_Changed;
            InvalidateVisual();
        }

        private void Axis_Changed(object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        private static bool TryTime(object value, out DateTime time)
        {
            time = default(DateTime);
            if (value == null) return false;
            if (value is DateTime)
            {
                time = (DateTime)value;
                return true;
            }
            return DateTime.TryParse(value.ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None, out time);
        }

        /// <summary>The axis range (ticks): the set Range, else the span of points, constant lines and labels.</summary>
        private bool WholeRange(out long min, out long max)
        {
            var times = new List<DateTime>(Series.SelectMany(s => s.Points).Select(p => p.DateTimeArgument));
            DateTime time;
            foreach (var line in AxisX.ConstantLinesInFront) if (TryTime(line.Value, out time)) times.Add(time);
            foreach (var label in AxisX.CustomLabels) if (TryTime(label.Value, out time)) times.Add(time);
            var range = AxisX.Range;
            min = range != null && TryTime(range.MinValue, out time) ? time.Ticks : times.Count == 0 ? 0 : times.Min().Ticks;
            max = range != null && TryTime(range.MaxValue, out time) ? time.Ticks : times.Count == 0 ? 0 : times.Max().Ticks;
            return max > min;
        }

        private bool VisibleRange(out long min, out long max)
        {
            if (!WholeRange(out min, out max)) return false;
            var width = (max - min) / _zoom;
            min += (long)(_scroll * (max - min - width));
            max = min + (long)width;
            return max > min;
        }
    }
}
