/*
 * Applies the chosen copy action to the day schedule that is open in the shared schedules view
 * model, then raises OnApply. CopyModes lists every enum value for the window, and Initialization
 * resets the choice to adding a full-day interval. Apply only changes DailySchedule objects in
 * memory and writes nothing to the database itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Копирование интервалов между днями выбранного расписания
    /// </summary>
    public class SchedulesCopyViewModel : ViewModelBase, ISchedulesCopyViewModel
    {
        private readonly ISchedulesViewModel _schedulesViewModel;
        private ScheduleCopyMode _selectedCopyMode;

        /// <param name="schedulesViewModel">Может быть null: тогда действие ничего не меняет</param>
        public SchedulesCopyViewModel(ISchedulesViewModel schedulesViewModel)
        {
            _schedulesViewModel = schedulesViewModel;
            CopyModes = Enum.GetValues(typeof(ScheduleCopyMode)).Cast<ScheduleCopyMode>().ToList();
            ApplyCommand = new RelayCommand(Apply);
        }

        public event EventHandler OnApply;

        public IEnumerable<ScheduleCopyMode> CopyModes { get; private set; }

        public ScheduleCopyMode SelectedCopyMode
        {
            get { return _selectedCopyMode; }
            set { Set(ref _selectedCopyMode, value); }
        }

        public ICommand ApplyCommand { get; private set; }

        public void Initialization()
        {
            SelectedCopyMode = ScheduleCopyMode.AddFullIntervalToSelectedSchedule;
        }

        private void Apply()
        {
            // Without a schedules view model, a selected schedule, or a selected day that is a
            // DailySchedule, the switch is skipped entirely.
            var schedule = _schedulesViewModel == null ? null : _schedulesViewModel.SelectedSchedule;
            var selected = _schedulesViewModel == null ? null : _schedulesViewModel.SelectedDailySchedule as DailySchedule;
            if (schedule != null && selected != null)
            {
                switch (SelectedCopyMode)
                {
                    case ScheduleCopyMode.AddFullIntervalToSelectedSchedule:
                        // The interval spans 00:00:00 to 23:59:59 and is added alongside any
                        // intervals the day already has.
                        selected.ScheduleIntervals.Add(new ScheduleInterval(TimeSpan.Zero, new TimeSpan(23, 59, 59), null));
                        break;
                    case ScheduleCopyMode.CopySelectedDailyScheduleToAllDays:
                    case ScheduleCopyMode.CopySelectedDailyScheduleToAllDaysAndHolidays:
                        // ToAllDays covers the first seven day schedules, Monday to Sunday; the
                        // other mode covers Schedule.DaysCount of them, holidays included. The
                        // selected day is among the targets and copies onto itself.
                        var count = SelectedCopyMode == ScheduleCopyMode.CopySelectedDailyScheduleToAllDays ? 7 : Schedule.DaysCount;
                        foreach (var day in schedule.DailySchedules.Take(count).OfType<DailySchedule>())
                            day.CopyFrom(selected);
                        break;
                    case ScheduleCopyMode.ResetSelectedDailySchedule:
                        selected.ScheduleIntervals.Clear();
                        break;
                    default:
                        // Режимы «из понедельника» .. «из праздничных» идут по порядку дней
                        selected.CopyFrom(schedule.DailySchedules[SelectedCopyMode - ScheduleCopyMode.CopySelectedDailyScheduleFromMonday]);
                        break;
                }
            }
            // OnApply is raised even when nothing was changed. Copying the field first keeps the
            // null check and the call on the same delegate.
            var handler = OnApply;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
