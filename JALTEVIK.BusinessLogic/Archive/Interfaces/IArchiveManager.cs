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
    }
}
