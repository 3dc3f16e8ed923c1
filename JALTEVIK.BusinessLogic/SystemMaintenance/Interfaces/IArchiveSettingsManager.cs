namespace JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces
{
    /// <summary>
    /// Доступность папок записи архива
    /// </summary>
    public interface IArchiveSettingsManager
    {
        /// <summary>
        /// Проверить каждую папку записи и отметить её доступность (IRecordFolder.IsAccessible)
        /// </summary>
        void UpdateRecordFoldersAvailability();

        bool AreAllRecordFoldersAvailable();

        /// <summary>
        /// Записать в системный журнал недоступные папки записи
        /// </summary>
        void ProcessRecordFoldersAvailabilityErrors();

        /// <summary>
        /// Подписаться на изменения папок записи
        /// </summary>
        void AddManagerHandlers();
    }
}
