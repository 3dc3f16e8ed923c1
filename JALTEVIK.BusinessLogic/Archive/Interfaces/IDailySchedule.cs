using System.Collections.ObjectModel;

namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Расписание одного дня: интервалы записи
    /// </summary>
    public interface IDailySchedule
    {
        ObservableCollection<IScheduleInterval> ScheduleIntervals { get; }
    }
}
