namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Настройки архива: папки записи и папка снимков
    /// </summary>
    public interface IArchiveSettings
    {
        /// <summary>
        /// Папка записи по умолчанию; Path = "default", пока пользователь её не выбрал
        /// </summary>
        IRecordFolder DefaultRecordFolder { get; }

        string SnapShotFolder { get; set; }

        void Load();
        void Save();
    }
}
