using System;
using API;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Менеджер архива: запуск и остановка записи
    /// </summary>
    public interface IArchiveManager
    {
        /// <summary>
        /// Восстановить архив после запуска (незавершённые события записи)
        /// </summary>
        void Restore();

        /// <summary>
        /// Остановить все записи
        /// </summary>
        void StopAllRec();

        /// <summary>
        /// Начать запись канала в файл в папке записи по умолчанию
        /// </summary>
        /// <param name="externalEvent">Guid события внешнего клиента (Guid.Empty, если его нет)</param>
        IArchiveEvent StartRec(IChannel channel, RecordEventType recordType, Guid externalEvent);

        /// <summary>
        /// Остановить запись события; событие, которое не записывается, пропускается
        /// </summary>
        void StopRec(IArchiveEvent archiveEvent);

        /// <summary>
        /// Начать запись потока канала в файл в заданной папке записи (null — папка по умолчанию)
        /// </summary>
        IArchiveEvent StartRec(IChannel channel, RecordEventType recordType, Guid externalEvent, IRecordFolder recordFolder,
            StreamTypes streamType = StreamTypes.FirstStream);

        /// <summary>
        /// Ведётся ли сейчас запись в файл внутри папки
        /// </summary>
        bool IsFolderRecording(string path);
    }
}
