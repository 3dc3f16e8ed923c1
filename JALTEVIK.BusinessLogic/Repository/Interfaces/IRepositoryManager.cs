namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    /// <summary>
    /// Доступ к хранилищам (таблицам базы данных)
    /// </summary>
    public interface IRepositoryManager
    {
        IChannelRtspRepository ChannelRtspRepository { get; }
        IRecordFolderRepository RecordFolderRepository { get; }
    }
}
