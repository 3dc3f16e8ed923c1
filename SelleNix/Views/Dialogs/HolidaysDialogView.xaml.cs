/*
 * Modal dialog that edits a list of holiday dates. Dates picked in the calendar are added without
 * duplicates, and selected list entries can be removed. The result is exposed through Dates.
 * Continue sets DialogResult to true. Cancel sets it to false and sets the collection to null, so
 * callers read Dates only after a true result. The custom title area drags the window, and a
 * double-click toggles maximize and restore.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SelleNix.Views.Dialogs
{
    public partial class HolidaysDialogView : Window
    {
        /// <summary>
        /// This is the collection datesListBox is bound to. Assigning through the Dates setter does
        /// not rebind the list box.
        /// </summary>
        private ObservableCollection<DateTime> _dates = new ObservableCollection<DateTime>();

        public ObservableCollection<DateTime> Dates
        {
            get { return _dates; }
            set { _dates = value; }
        }

        public HolidaysDialogView()
        {
            Owner = Application.Current.MainWindow;
            InitializeComponent();
            datesListBox.ItemsSource = _dates;
        }

        /// <summary>
        /// Works on a copy of the given dates, so the caller's collection is untouched until it
        /// reads Dates after Continue.
        /// </summary>
        public HolidaysDialogView(IEnumerable<DateTime> dates) : this()
        {
            // The list box was bound to the empty default collection by this(), so the copy has to
            // be bound again.
            _dates = new ObservableCollection<DateTime>(dates);
            datesListBox.ItemsSource = _dates;
        }


        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            // After Cancel, Dates returns null.
            _dates = null;
            DialogResult = false;
            Close();
        }

        private void ContinueButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void AddButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (HolidaysCalendar.SelectedDates.Count <= 0) return;
            foreach (var d in HolidaysCalendar.SelectedDates)
            {
                // Contains keeps the list free of duplicates. For example, a selected range that
                // overlaps existing dates adds only the new days.
                if (!_dates.Contains(d)) _dates.Add(d);
            }
        }

        private void DeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (datesListBox.SelectedItems.Count <= 0) return;
            // The selection is copied first, because removing items from _dates changes
            // SelectedItems while it is being enumerated.
            List<DateTime> dateTimes = datesListBox.SelectedItems.Cast<DateTime>().ToList();
            foreach (DateTime d in dateTimes)
            {
                _dates.Remove(d);
            }
        }

        private void Calendar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // After a date is clicked, the calendar keeps mouse capture. Releasing it lets the
            // next click reach other controls, such as the Add button, directly.
            if (Mouse.Captured is System.Windows.Controls.Primitives.CalendarItem)
            {
                Mouse.Capture(null);
            }
        }

        private void PartDragWidget_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click toggles between Normal and Maximized; a minimized window is left as
            // it is.
            if (e.ClickCount == 2)
            {
                if (WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
                else if (WindowState == WindowState.Maximized)
                {
                    WindowState = WindowState.Normal;
                }
            }
            else
            {
                try
                {
                    // DragMove throws when the left button is not pressed, for example on a
                    // right-click, and that exception is swallowed here.
                    this.DragMove();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
