using System;
using System.Collections.Generic;

namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Доступ к записанному архиву
    /// </summary>
    public interface IArchiveController
    {
        /// <summary>
        /// Последнее событие архива канала по Guid события внешнего клиента, null если его нет
        /// </summary>
        IArchiveEvent FindEvent(int channelId, Guid externalEvent);

        /// <summary>
        /// События архива канала, записи которых пересекают интервал [start, end], по времени начала
        /// </summary>
        List<IArchiveEvent> GetEvents(int channelId, DateTime start, DateTime end);
    }
}
