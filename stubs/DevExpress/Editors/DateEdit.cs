// Stand-in for DevExpress.Xpf.Editors.DateEdit (not served): a date editor; the text is written and read
// in the Mask format (a .NET date format), the button beside it opens a calendar that sets the date and
// keeps the time of day. The edit value is a DateTime.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Editors
{
    public class DateEdit : TextEdit
    {
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(
            "Mask", typeof(string), typeof(DateEdit),
            new PropertyMetadata("g", (d, e) => ((DateEdit)d).ShowText(((DateEdit)d).EditValue)));

        public DateEdit()
        {
            var calendar = new System.Windows.Controls.Calendar();
            var popup = new Popup { Child = calendar, StaysOpen = false, Placement = PlacementMode.Bottom };
            var button = new ToggleButton { Content = "…", Padding = new Thickness(3, 0, 3, 0), Focusable = false };
            button.Checked += (s, e) =>
            {
                calendar.SelectedDate = EditValue is DateTime ? ((DateTime)EditValue).Date : (DateTime?)null;
                calendar.DisplayDate = calendar.SelectedDate ?? DateTime.Today;
                popup.IsOpen = true;
            };
            popup.Closed += (s, e) => button.IsChecked = false;
            calendar.SelectedDatesChanged += (s, e) =>
            {
                if (!popup.IsOpen || calendar.SelectedDate == null) return;
                var time = EditValue is DateTime ? ((DateTime)EditValue).TimeOfDay : TimeSpan.Zero;
                var date = calendar.SelectedDate.Value.Date + time;
                if (ValidateValue(date)) SetCurrentValue(EditValueProperty, date);
                popup.IsOpen = false;
            };
            popup.PlacementTarget = this;

            Child = null;
            DockPanel.SetDock(button, Dock.Right);
            var panel = new DockPanel();
            panel.Children.Add(button);
            panel.Children.Add(popup);
            panel.Children.Add(EditBox);
            Child = panel;
        }

        /// <summary>The date format of the text, e.g. "dd.MM.yyyy HH:mm:ss".</summary>
        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>Kept for the markup; the text always uses Mask.</summary>
        public bool MaskUseAsDisplayFormat { get; set; }

        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : default(DateTime); }
            set { EditValue = value; }
        }

        protected override string FormatText(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString(Mask, CultureInfo.CurrentCulture) : base.FormatText(value);
        }

        protected override bool TryParseText(string text, out object value)
        {
            DateTime date;
            var parsed = DateTime.TryParseExact(text, Mask, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
            value = parsed ? (object)date : null;
            return parsed;
        }
    }
}
