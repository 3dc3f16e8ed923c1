using System;
using System.Collections.Generic;
using API;

namespace JALTEVIK.Controls.Utils
{
    /// <summary>
    /// Период записи на шкале времени
    /// </summary>
    public class TimePeriod
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public RecordEventType Type { get; set; }
    }

    /// <summary>
    /// Данные для шкалы записей ячейки: день и записанные периоды канала
    /// </summary>
    public class BuildingTimelineInformation
    {
        /// <summary>
        /// Номер ячейки, с 1
        /// </summary>
        public int CellNumber { get; set; }

        /// <summary>
        /// Канал, записи которого на шкале
        /// </summary>
        public int ChannelId { get; set; }
        public DateTime Date { get; set; }
        public List<TimePeriod> Periods { get; set; } = new List<TimePeriod>();
    }
}
