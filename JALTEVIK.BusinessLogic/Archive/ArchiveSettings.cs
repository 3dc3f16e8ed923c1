using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Настройки архива: папка записи по умолчанию (таблица record_folder) и папка снимков (settings, ключ SnapShotFolder)
    /// </summary>
    public class ArchiveSettings : IArchiveSettings
    {
        public const string DefaultPath = "default";
        private const string SnapShotFolderKey = "SnapShotFolder";

        private readonly IRepositoryManager _repositoryManager;
        private IRecordFolder _defaultRecordFolder = new RecordFolder { Path = DefaultPath };

        public ArchiveSettings(IRepositoryManager repositoryManager)
        {
            _repositoryManager = repositoryManager;
            SnapShotFolder = string.Empty;
        }

        public IRecordFolder DefaultRecordFolder
        {
            get { return _defaultRecordFolder; }
        }

        public string SnapShotFolder { get; set; }

        public void Load()
        {
            _defaultRecordFolder = _repositoryManager.RecordFolderRepository.GetDefault() ?? new RecordFolder { Path = DefaultPath };
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select value from settings where name = @p0", SnapShotFolderKey))
                SnapShotFolder = command.ExecuteScalar() as string ?? string.Empty;
        }

        public void Save()
        {
            if (_defaultRecordFolder.Id != 0)
                _repositoryManager.RecordFolderRepository.Update(_defaultRecordFolder);
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "insert or replace into settings (name, value) values (@p0, @p1)", SnapShotFolderKey, SnapShotFolder))
                command.ExecuteNonQuery();
        }
    }
}
