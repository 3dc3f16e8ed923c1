/*
 * Holds one day's schedule as a collection of time intervals in ScheduleIntervals. The add and
 * delete buttons change that collection directly, so anything bound to it sees each change. The
 * copy button does nothing to the data here: its click is passed on to subscribers of
 * OnCopyButtonClick, with this control as sender.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using System.Collections.ObjectModel;

namespace SelleNix.Views.ArchiveSettingsViews
{
    /// <summary>
    /// Interaction logic for ScheduleDayViews.xaml
    /// </summary>
    public partial class ScheduleDeyViews : UserControl
    {
        // ScheduleIntervals
        public static readonly DependencyProperty ScheduleIntervalsProperty
            = DependencyProperty.Register("ScheduleIntervals",
                typeof(ObservableCollection<IScheduleInterval>), typeof(ScheduleDeyViews),
                new PropertyMetadata(new ObservableCollection<IScheduleInterval>()));

        public ObservableCollection<IScheduleInterval> ScheduleIntervals
        {
            get { return (ObservableCollection<IScheduleInterval>)GetValue(ScheduleIntervalsProperty); }
            set { SetValue(ScheduleIntervalsProperty, value); }
        }

        /// <summary>
        /// Triggers when copy button pressed.
        /// </summary>
        public event EventHandler<RoutedEventArgs> OnCopyButtonClick;

        public ScheduleDeyViews()
        {
            InitializeComponent();
        }

        private void CopyButton_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseOnCopyButtonClick(e);
        }

        protected virtual void RaiseOnCopyButtonClick(RoutedEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber that unsubscribes between
            // the null check and the call cannot cause a call through null.
            var handler = OnCopyButtonClick;
            if (handler != null) handler(this, e);
        }

        private void AddPeriodButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Each new interval covers the whole day, from 00:00:00 to 23:59:59, and gets null as
            // its third argument.
            ScheduleIntervals.Add(new ScheduleInterval(new TimeSpan(0, 0, 0), new TimeSpan(23, 59, 59), null));
        }

        private void DeletePeriodButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The selection is copied to a list before removing, because removing items from
            // ScheduleIntervals may change SelectedItems while it is being looped over.
            var selectedItemList = SchedulesDataGrid.SelectedItems.Cast<IScheduleInterval>().ToList();

            foreach (var item in selectedItemList)
            {
                ScheduleIntervals.Remove(item);
            }

        }
    }

}
