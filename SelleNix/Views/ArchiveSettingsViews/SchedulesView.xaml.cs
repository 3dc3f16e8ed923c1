/*
 * Code-behind for the schedule editor. It points the view model's SelectedDailySchedule at the
 * per-day schedule that matches the selected day tab. It edits holiday dates through a modal
 * dialog and deletes the selected schedules after confirming each one. It also opens one shared
 * copy window. That window is created with the view, and every DataContext change gives it a new
 * SchedulesCopyViewModel built from the current view model. The copy model's OnApply event closes
 * the window. Schedule name edits are checked against the view model's IsScheduleNameUsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.ViewModels.Archive;
using JALTEVIK.ViewModels.Archive.Interface;
using SelleNix.Views.Dialogs;

namespace SelleNix.Views.ArchiveSettingsViews
{
    public partial class SchedulesView
    {
        public SchedulesView()
        {
            InitializeComponent();
            // The copy window's model wraps the view model taken from DataContext, so it has to be
            // rebuilt whenever DataContext changes.
            DataContextChanged += SchedulesView_DataContextChanged;
        }

        private void SchedulesView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // ViewModel is read at event time; if the new DataContext is not an
            // ISchedulesViewModel, the cast result passed here is null.
            var model = new SchedulesCopyViewModel(ViewModel);
            // Applying a copy closes the window, which ends the modal ShowDialog call in
            // CopyButton_OnClick.
            model.OnApply += model_OnApply;
            _windowCopy.DataContext = model;
        }

        /// <summary>
        /// A single instance is reused for every copy request. Field initializers run before the
        /// constructor body, so the window exists before DataContextChanged can fire.
        /// </summary>
        private readonly SchedulesCopyWindow _windowCopy = new SchedulesCopyWindow();

        #region Accessors

        public ISchedulesViewModel ViewModel
        {
            // This is null when DataContext is not an ISchedulesViewModel, and the handlers below
            // dereference it without a check.
            get { return DataContext as ISchedulesViewModel; }
        }

        #endregion

        private void SchedulesListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes that leave no schedule selected do not re-read the day schedule.
            if (SchedulesListBox.SelectedItem != null)
            {
                SwitchSelectedDailySchedule();
            }
        }

        private void DaysTabControl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both tab changes and schedule changes come here, so SelectedDailySchedule is re-read
            // from the view model using the current tab index.
            SwitchSelectedDailySchedule();
        }

        private void SwitchSelectedDailySchedule()
        {
            // With no tab selected, the previous SelectedDailySchedule is kept.
            if (DaysTabControl.SelectedItem == null) return;
            // Tab order must match this mapping: indexes 0–6 are Monday to Sunday and 7 is the
            // holiday schedule. For example, index 5 selects SaturdaySchedule. Any other index
            // leaves the value unchanged.
            switch (DaysTabControl.SelectedIndex)
            {
                case 0: ViewModel.SelectedDailySchedule = ViewModel.MondaySchedule;
                    break;
                case 1: ViewModel.SelectedDailySchedule = ViewModel.TuesdaySchedule;
                    break;
                case 2: ViewModel.SelectedDailySchedule = ViewModel.WednesdaySchedule;
                    break;
                case 3: ViewModel.SelectedDailySchedule = ViewModel.ThursdaySchedule;
                    break;
                case 4: ViewModel.SelectedDailySchedule = ViewModel.FridaySchedule;
                    break;
                case 5: ViewModel.SelectedDailySchedule = ViewModel.SaturdaySchedule;
                    break;
                case 6: ViewModel.SelectedDailySchedule = ViewModel.SundaySchedule;
                    break;
                case 7: ViewModel.SelectedDailySchedule = ViewModel.HolidaySchedule;
                    break;
            }
        }

        private void CalendarDialogButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog works on its own copy of the dates, so cancelling leaves the schedule's
            // collection untouched.
            var dlgWindow = new HolidaysDialogView(ViewModel.SelectedSchedule.HolidayDateCollection);
            dlgWindow.ShowDialog();
            var dialogResult = dlgWindow.DialogResult;
            // DialogResult is a nullable bool, and only an explicit true (Continue) is accepted.
            if (dialogResult != null && dialogResult.Value)
            {
                // The whole collection is replaced with the dialog's collection rather than edited
                // in place.
                ViewModel.SelectedSchedule.HolidayDateCollection = dlgWindow.Dates;
            }
        }


        private void TabItem_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tabItem = sender as TabItem;
            // Right-clicking a tab selects it, which also raises
            // DaysTabControl_OnSelectionChanged.
            if (tabItem != null) tabItem.IsSelected = true;
        }

        private void DeleteScheduleButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Deletion happens in two passes. Confirmed schedules are collected first and removed
            // afterwards, so SelectedItems is not changed while it is being enumerated.
            var anyScheduleInUse = false;
            List<ISchedule> schedulesToDelete = new List<ISchedule>();
            foreach (var item in SchedulesListBox.SelectedItems)
            {
                var schedule = item as ISchedule;
                // Permanent schedules and items that are not ISchedule are skipped without any
                // message.
                if (schedule != null && schedule.IsPermanent == false)
                {
                    // The user is not asked about schedules that are in use; they only set the
                    // flag for one combined warning.
                    if (ViewModel.IsScheduleUsedInSystem(schedule.Id))
                    {
                        anyScheduleInUse = true;
                    }
                    else
                    {
                        var dlgWindow = new QuestionDialogView(string.Format(StringsResources.DeleteScheduleQuestionDialogText, schedule.Name),
                            StringsResources.DeleteScheduleQuestionDialogTitle, StringsResources.DeleteButtonText,
                            StringsResources.CancelButtonText)
                        {
                            Owner = Application.Current.MainWindow,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner
                        };
                        dlgWindow.ShowDialog();
                        var result = dlgWindow.DialogResult;
                        if (result != null && result.Value)
                            schedulesToDelete.Add(schedule);
                    }
                }
            }
            // Deletion by Id starts only after every confirmation dialog has been answered.
            foreach (ISchedule schedule in schedulesToDelete)
            {
                ViewModel.DeleteScheduleById(schedule.Id);
            }
            // Only one warning is shown, however many selected schedules were in use, and it
            // appears after the deletions.
            if (anyScheduleInUse)
            {
                var dlgWindow = new QuestionDialogView(StringsResources.ScheduleNotDeletedText,
                          StringsResources.WarningTitleText, StringsResources.ContinueButtonText, string.Empty, string.Empty)
                {
                    Owner = Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                dlgWindow.ShowDialog();
            }
        }

        private void CopyButton_OnClick(object sender, RoutedEventArgs e)
        {
            ((ISchedulesCopyViewModel) _windowCopy.DataContext).Initialization();
            _windowCopy.Owner = System.Windows.Application.Current.MainWindow;
            _windowCopy.ShowDialog();
        }

        /// <summary>
        /// Кнопка копирования в расписании дня открывает то же окно копирования (обработчик висит на
        /// панели шаблона: событие своего класса в шаблоне разметка не подключает)
        /// </summary>
        private void ScheduleDeyViews_OnLoaded(object sender, RoutedEventArgs e)
        {
            // This relies on the template's Grid having the ScheduleDeyViews as its first child;
            // any other layout makes the cast throw.
            var dayView = (ScheduleDeyViews)((Grid)sender).Children[0];
            // Removing the handler before adding it keeps one subscription when Loaded fires more
            // than once, so a single click opens only one window.
            dayView.OnCopyButtonClick -= CopyButton_OnClick;
            dayView.OnCopyButtonClick += CopyButton_OnClick;
        }

        void model_OnApply(object sender, EventArgs e)
        {
            _windowCopy.Close();
        }

        private void TextEdit_OnValidate(object sender, ValidationEventArgs e)
        {
            var textEdit = sender as TextEdit;
            if (textEdit == null) return;

            // CurrentItem is used here, and only the concrete Schedule type is checked; any other
            // item skips the duplicate test.
            var selectedItem = SchedulesListBox.CurrentItem as Schedule;

            // The schedule's Id is passed together with the typed value. A Critical error marks
            // the entered name as invalid.
            if (selectedItem != null && VerifyScheduleName(selectedItem.Id, (string)e.Value))
            {
                e.SetError("Расписание с таким названием уже существует", DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                return;
            }
        }

        private bool VerifyScheduleName(long id, string name)
        {
            return ViewModel.IsScheduleNameUsed(id, name);
        }
    }
}
