/*
 * Holds one day's recording intervals in an observable collection that callers edit in place;
 * CopyFrom replaces them with new intervals holding the same bounds and a null database id.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Расписание одного дня
    /// </summary>
    public class DailySchedule : IDailySchedule
    {
        private readonly ObservableCollection<IScheduleInterval> _scheduleIntervals = new ObservableCollection<IScheduleInterval>();

        public ObservableCollection<IScheduleInterval> ScheduleIntervals
        {
            get { return _scheduleIntervals; }
        }

        /// <summary>
        /// Заменяет интервалы копиями интервалов другого дня
        /// </summary>
        public void CopyFrom(IDailySchedule source)
        {
            // Copying onto itself would swap each interval for an id-less copy, losing its
            // database id.
            if (ReferenceEquals(source, this)) return;
            // Snapshot the source before Clear, so the loop never enumerates a collection that is
            // being changed.
            var intervals = source.ScheduleIntervals.ToList();
            _scheduleIntervals.Clear();
            foreach (var interval in intervals)
                _scheduleIntervals.Add(new ScheduleInterval(interval.Start, interval.End, null));
        }
    }
}
