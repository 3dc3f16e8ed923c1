// Stand-in for DevExpress.Xpf.Editors.SpinEdit (not served): a number editor with up and down buttons,
// arrow keys and the mouse wheel; Value is kept within MinValue..MaxValue and whole unless IsFloatValue.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DevExpress.Xpf.Editors
{
    public class SpinEdit : TextEdit
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal), typeof(SpinEdit),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((SpinEdit)d).OnValueChanged((decimal)e.NewValue),
                (d, v) => ((SpinEdit)d).CoerceNumber((decimal)v)));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(decimal?), typeof(SpinEdit),
            new PropertyMetadata(null, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue", typeof(decimal?), typeof(SpinEdit),
            new PropertyMetadata(null, (d, e) => d.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty IsFloatValueProperty = DependencyProperty.Register(
            "IsFloatValue", typeof(bool), typeof(SpinEdit),
            new PropertyMetadata(true, (d, e) => d.CoerceValue(ValueProperty)));

        private bool _syncing;
        // The type of an edit value given from outside (a bound int stays an int); decimal otherwise.
        private Type _editValueType;

        public SpinEdit()
        {
            Child = null;
            var up = new RepeatButton { Content = "▲", FontSize = 7, Padding = new Thickness(2, 0, 2, 0), Focusable = false };
            var down = new RepeatButton { Content = "▼", FontSize = 7, Padding = new Thickness(2, 0, 2, 0), Focusable = false };
            up.Click += (s, e) => Spin(1);
            down.Click += (s, e) => Spin(-1);
            var buttons = new UniformGrid { Rows = 2, Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(EditBox);
            Child = panel;

            EditBox.PreviewKeyDown += EditBox_PreviewKeyDown;
            EditBox.PreviewMouseWheel += (s, e) =>
            {
                if (!EditBox.IsKeyboardFocusWithin) return;
                Spin(e.Delta > 0 ? 1 : -1);
                e.Handled = true;
            };
            EditValue = Value;
        }

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal? MinValue
        {
            get { return (decimal?)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public decimal? MaxValue
        {
            get { return (decimal?)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public bool IsFloatValue
        {
            get { return (bool)GetValue(IsFloatValueProperty); }
            set { SetValue(IsFloatValueProperty, value); }
        }

        private decimal CoerceNumber(decimal value)
        {
            if (!IsFloatValue) value = Math.Round(value);
            if (MinValue.HasValue && value < MinValue.Value) value = MinValue.Value;
            if (MaxValue.HasValue && value > MaxValue.Value) value = MaxValue.Value;
            return value;
        }

        private void Spin(int step)
        {
            if (IsReadOnly || !IsEnabled) return;
            // The step is always 1 in this stub, unlike DevExpress's SpinEdit, which steps by its
            // Increment property (1 by default).
            SetCurrentValue(ValueProperty, Value + step);
        }

        private void EditBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up) Spin(1);
            else if (e.Key == Key.Down) Spin(-1);
            else return;
            e.Handled = true;
        }

        private void OnValueChanged(decimal value)
        {
            if (_syncing) return;
            _syncing = true;
            try
            {
                SetCurrentValue(EditValueProperty, _editValueType == null ? (object)value : Convert.ChangeType(value, _editValueType, CultureInfo.InvariantCulture));
            }
            finally
            {
                _syncing = false;
            }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!_syncing)
            {
                if (!IsSettingFromText && newValue != null) _editValueType = newValue.GetType();
                _syncing = true;
                try
                {
                    SetCurrentValue(ValueProperty, newValue == null ? 0m : Convert.ToDecimal(newValue, CultureInfo.CurrentCulture));
                }
                finally
                {
                    _syncing = false;
                }
            }
            base.OnEditValueChanged(oldValue, newValue);
        }

        protected override bool TryParseText(string text, out object value)
        {
            decimal number;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
            {
                value = null;
                return false;
            }
            number = CoerceNumber(number);
            value = _editValueType == null ? (object)number : Convert.ChangeType(number, _editValueType, CultureInfo.InvariantCulture);
            return true;
        }
    }
}
