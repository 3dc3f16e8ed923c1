/*
 * Lists the actions offered by the schedule copy window; SchedulesCopyViewModel shows them in
 * declaration order and computes day indexes from that order.
 */
namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Действие окна копирования над расписанием дня, открытым на вкладке
    /// </summary>
    public enum ScheduleCopyMode
    {
        AddFullIntervalToSelectedSchedule,
        /// <summary>
        /// The Monday to Sunday members and FromHoliday must stay consecutive in day order, because
        /// Apply uses a member's offset from FromMonday as the day schedule index.
        /// </summary>
        CopySelectedDailyScheduleFromMonday,
        CopySelectedDailyScheduleFromTuesday,
        CopySelectedDailyScheduleFromWednesday,
        CopySelectedDailyScheduleFromThursday,
        CopySelectedDailyScheduleFromFriday,
        CopySelectedDailyScheduleFromSaturday,
        CopySelectedDailyScheduleFromSunday,
        CopySelectedDailyScheduleFromHoliday,
        CopySelectedDailyScheduleToAllDays,
        CopySelectedDailyScheduleToAllDaysAndHolidays,
        ResetSelectedDailySchedule
    }
}
