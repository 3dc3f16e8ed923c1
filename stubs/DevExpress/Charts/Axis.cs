// Stand-in for the DevExpress.Xpf.Charts X axis (not served): its custom labels, constant lines (Value is
// bindable: the axis sits in the diagram's inheritance context) and an optional fixed range.
using System.Windows;

namespace DevExpress.Xpf.Charts
{
    public class ConstantLine : Freezable
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(ConstantLine), new PropertyMetadata(null));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new ConstantLine();
        }
    }

    public class ConstantLineCollection : FreezableCollection<ConstantLine>
    {
        protected override Freezable CreateInstanceCore()
        {
            return new ConstantLineCollection();
        }
    }

    /// <summary>The axis range; unset ends are taken from the data.</summary>
    public class AxisRange : Freezable
    {
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(object), typeof(AxisRange), new PropertyMetadata(null));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue", typeof(object), typeof(AxisRange), new PropertyMetadata(null));

        public object MinValue
        {
            get { return GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public object MaxValue
        {
            get { return GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new AxisRange();
        }
    }

    public class AxisX2D : Freezable
    {
        private static readonly DependencyPropertyKey ConstantLinesInFrontPropertyKey = DependencyProperty.RegisterReadOnly(
            "ConstantLinesInFront", typeof(ConstantLineCollection), typeof(AxisX2D), new PropertyMetadata(null));

        public static readonly DependencyProperty ConstantLinesInFrontProperty = ConstantLinesInFrontPropertyKey.DependencyProperty;

        public static readonly DependencyProperty RangeProperty = DependencyProperty.Register(
            "Range", typeof(AxisRange), typeof(AxisX2D), new PropertyMetadata(null));

        private readonly CustomAxisLabelCollection _customLabels;

        public AxisX2D()
        {
            SetValue(ConstantLinesInFrontPropertyKey, new ConstantLineCollection());
            _customLabels = new CustomAxisLabelCollection();
            // The labels are no dependency property; their changes are reported as a change of the axis.
            _customLabels.CollectionChanged += (s, e) => WritePostscript();
        }

        public ConstantLineCollection ConstantLinesInFront
        {
            get { return (ConstantLineCollection)GetValue(ConstantLinesInFrontProperty); }
        }

        public AxisRange Range
        {
            get { return (AxisRange)GetValue(RangeProperty); }
            set { SetValue(RangeProperty, value); }
        }

        public CustomAxisLabelCollection CustomLabels
        {
            get { return _customLabels; }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new AxisX2D();
        }
    }
}
