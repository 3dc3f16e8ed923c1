using System;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Режим записи канала: когда писать, какой поток и в какую папку
    /// </summary>
    public class RecordMode
    {
        public int ChannelId { get; set; }
        public ScheduleType ScheduleType { get; set; }

        /// <summary>
        /// Расписание для режима ScheduleMode; null — встроенное расписание
        /// </summary>
        public long? ScheduleId { get; set; }

        public StreamTypes StreamType { get; set; }

        /// <summary>
        /// Папка записи канала; null — папка записи по умолчанию
        /// </summary>
        public int? RecordFolderId { get; set; }

        /// <summary>
        /// Режим канала из прочитанных режимов; канал без своей строки не записывается (новый режим, Off)
        /// </summary>
        public static RecordMode ForChannel(IDictionary<int, RecordMode> modes, int channelId)
        {
            RecordMode mode;
            return modes.TryGetValue(channelId, out mode) ? mode : new RecordMode { ChannelId = channelId };
        }

        /// <summary>
        /// Записываемый поток канала: поток выбранного типа, а если у канала его нет — первый
        /// </summary>
        public IStream GetRecordableStream(IChannel channel)
        {
            var streams = channel.Streams ?? Enumerable.Empty<IStream>();
            return streams.FirstOrDefault(s => s.StreamType == StreamType) ?? streams.FirstOrDefault();
        }

        /// <summary>
        /// Расписание режима: выбранное, а если оно не задано или удалено — встроенное
        /// </summary>
        public ISchedule GetSchedule(IEnumerable<ISchedule> schedules)
        {
            var list = schedules.ToList();
            return list.FirstOrDefault(s => s.Id == ScheduleId) ?? list.FirstOrDefault(s => s.IsPermanent);
        }

        /// <summary>
        /// Должен ли канал записываться в момент времени: 24/7 — всегда, по расписанию — в его
        /// интервалы, выключенный — никогда
        /// </summary>
        public bool IsRecordingTime(IEnumerable<ISchedule> schedules, DateTime time)
        {
            switch (ScheduleType)
            {
                case ScheduleType.OnAlways:
                    return true;
                case ScheduleType.ScheduleMode:
                    var schedule = GetSchedule(schedules);
                    return schedule != null && schedule.IsActive(time);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Переносит режим, расписание и поток другого канала; папка записи остаётся своей
        /// </summary>
        public void CopyFrom(RecordMode source)
        {
            ScheduleType = source.ScheduleType;
            ScheduleId = source.ScheduleId;
            StreamType = source.StreamType;
        }
    }
}
