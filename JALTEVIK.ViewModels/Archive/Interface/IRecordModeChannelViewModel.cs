using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Режим записи канала (строка таблицы режимов)
    /// </summary>
    public interface IRecordModeChannelViewModel
    {
        string Name { get; }
        string DeviceName { get; }
        IChannel ChannelModel { get; }
        RecordMode RecordMode { get; }
        ScheduleType SelectedScheduleType { get; set; }
        ISchedule SelectedSchedule { get; set; }
        IEnumerable<IStream> Streams { get; }
        IStream RecordableStream { get; set; }

        /// <summary>
        /// Принимает режим, расписание и поток другого канала и сохраняет их
        /// </summary>
        void CopyModeFrom(RecordMode source);
    }
}
