using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Расписание записи: интервалы по дням недели и для праздничных дней
    /// </summary>
    public interface ISchedule
    {
        long Id { get; }
        string Name { get; set; }

        /// <summary>
        /// Встроенное расписание: не переименовывается и не удаляется
        /// </summary>
        bool IsPermanent { get; }

        ObservableCollection<DateTime> HolidayDateCollection { get; set; }

        /// <summary>
        /// Расписания дней: 0..6 — понедельник..воскресенье, 7 — праздничные дни
        /// </summary>
        IList<IDailySchedule> DailySchedules { get; }

        /// <summary>
        /// Попадает ли момент времени в интервал записи своего дня
        /// </summary>
        bool IsActive(DateTime time);
    }
}
