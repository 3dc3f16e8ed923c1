using System;
using System.ComponentModel;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Интервал записи в течение суток
    /// </summary>
    public class ScheduleInterval : IScheduleInterval
    {
        /// <param name="start">Начало интервала</param>
        /// <param name="end">Конец интервала</param>
        /// <param name="id">Номер записи в базе данных; null для нового интервала</param>
        public ScheduleInterval(TimeSpan start, TimeSpan end, long? id)
        {
            Start = start;
            End = end;
            Id = id;
        }

        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }

        [Browsable(false)]
        public long? Id { get; private set; }
    }
}
