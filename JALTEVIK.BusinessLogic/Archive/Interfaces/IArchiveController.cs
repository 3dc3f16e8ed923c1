using System;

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
    }
}
