// Stand-in for the DevExpress.Xpf.Charts series and labels (not served): line series of points over a
// date-time argument and the custom axis labels. Plain classes (no WPF types), so view models build them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Charts
{
    public enum ScaleType
    {
        Auto,
        Qualitative,
        Numerical,
        DateTime
    }

    public class SeriesPoint
    {
        public SeriesPoint()
        {
        }

        public SeriesPoint(DateTime argument, double value)
        {
            DateTimeArgument = argument;
            Value = value;
        }

        public DateTime DateTimeArgument { get; set; }

        public double Value { get; set; }
    }

    public class SeriesPointCollection : ObservableCollection<SeriesPoint>
    {
    }

    public abstract class Series
    {
        private readonly SeriesPointCollection _points;

        protected Series()
        {
            _points = new SeriesPointCollection();
        }

        public SeriesPointCollection Points
        {
            get { return _points; }
        }

        public ScaleType ArgumentScaleType { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>Drawn as straight segments between its points in argument order.</summary>
    public class LineSeries2D : Series
    {
    }

    public class SeriesCollection : ObservableCollection<Series>
    {
    }

    public class CustomAxisLabel
    {
        public CustomAxisLabel()
        {
        }

        public CustomAxisLabel(object value, object content)
        {
            Value = value;
            Content = content;
        }

        /// <summary>The argument the label stands at (a DateTime on a date-time axis).</summary>
        public object Value { get; set; }

        public object Content { get; set; }
    }

    public class CustomAxisLabelCollection : ObservableCollection<CustomAxisLabel>
    {
        public void AddRange(IEnumerable<CustomAxisLabel> labels)
        {
            foreach (var label in labels) Add(label);
        }
    }
}
