/*
 * Declares what the schedule settings view exposes: the schedule list and its selection, the daily
 * schedule open on a tab, and one daily schedule for each weekday and for holidays. It also
 * provides commands to add and save, and id-based queries for use, deletion and name checks.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Расписания записи
    /// </summary>
    public interface ISchedulesViewModel
    {
        ObservableCollection<Schedule> Schedules { get; }
        ISchedule SelectedSchedule { get; set; }

        /// <summary>
        /// Расписание дня, открытое на вкладке
        /// </summary>
        IDailySchedule SelectedDailySchedule { get; set; }

        /// <summary>
        /// The eight daily schedules are read-only here, and SelectedDailySchedule is the only
        /// settable daily schedule.
        /// </summary>
        IDailySchedule MondaySchedule { get; }
        IDailySchedule TuesdaySchedule { get; }
        IDailySchedule WednesdaySchedule { get; }
        IDailySchedule ThursdaySchedule { get; }
        IDailySchedule FridaySchedule { get; }
        IDailySchedule SaturdaySchedule { get; }
        IDailySchedule SundaySchedule { get; }
        IDailySchedule HolidaySchedule { get; }

        ICommand AddScheduleCommand { get; }
        ICommand SaveCommand { get; }

        bool IsScheduleUsedInSystem(long id);
        void DeleteScheduleById(long id);

        /// <summary>
        /// Есть ли другое расписание с таким названием
        /// </summary>
        bool IsScheduleNameUsed(long id, string name);
    }
}
