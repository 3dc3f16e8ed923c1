using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Расписание записи
    /// </summary>
    public class Schedule : ISchedule, INotifyPropertyChanged
    {
        /// <summary>
        /// Число расписаний дней: семь дней недели и праздничные дни
        /// </summary>
        public const int DaysCount = 8;

        /// <summary>
        /// Номер расписания праздничных дней
        /// </summary>
        public const int HolidayIndex = 7;

        private string _name;

        public Schedule()
        {
            HolidayDateCollection = new ObservableCollection<DateTime>();
            DailySchedules = Enumerable.Range(0, DaysCount).Select(i => (IDailySchedule)new DailySchedule()).ToList();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public long Id { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                var handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs("Name"));
            }
        }

        public bool IsPermanent { get; set; }

        public ObservableCollection<DateTime> HolidayDateCollection { get; set; }

        public IList<IDailySchedule> DailySchedules { get; private set; }

        /// <summary>
        /// Номер расписания дня недели: 0 — понедельник, 6 — воскресенье
        /// </summary>
        public static int DayIndex(DateTime date)
        {
            return ((int)date.DayOfWeek + 6) % 7;
        }

        /// <summary>
        /// Праздничный день берёт праздничное расписание, иной — расписание своего дня недели.
        /// Время сравнивается с точностью до секунды, так что интервал до 23:59:59 покрывает
        /// конец суток.
        /// </summary>
        public bool IsActive(DateTime time)
        {
            var day = HolidayDateCollection.Contains(time.Date) ? HolidayIndex : DayIndex(time);
            var timeOfDay = TimeSpan.FromSeconds(Math.Floor(time.TimeOfDay.TotalSeconds));
            return DailySchedules[day].ScheduleIntervals.Any(i => i.Start <= timeOfDay && timeOfDay <= i.End);
        }
    }
}
