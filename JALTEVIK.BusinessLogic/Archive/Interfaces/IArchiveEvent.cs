using System;
using API;

namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Событие архива: запись канала за период
    /// </summary>
    public interface IArchiveEvent
    {
        long Id { get; }

        /// <summary>
        /// Guid события внешнего клиента, по которому начата запись
        /// </summary>
        Guid ExternalEvent { get; }

        int ChannelId { get; }
        DateTime StartTime { get; }

        /// <summary>
        /// null, пока запись идёт
        /// </summary>
        DateTime? EndTime { get; }

        /// <summary>
        /// Файл записи
        /// </summary>
        string FilePath { get; }

        /// <summary>
        /// Тип записи
        /// </summary>
        RecordEventType RecordType { get; }
    }
}
