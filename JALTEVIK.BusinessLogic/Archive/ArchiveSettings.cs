/*
 * Holds the archive's default record folder, read from the record-folder repository, and the
 * snapshot folder, read from the settings table under one key. Load replaces both from storage,
 * falling back to a folder whose Path is DefaultPath and to an empty string; Save writes both
 * back.
 */
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.SystemMaintenance;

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
        /// <summary>
        /// Stays a placeholder with Path DefaultPath and Id 0 until Load finds a stored default.
        /// </summary>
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
            SnapShotFolder = SettingsTable.Get(SnapShotFolderKey) ?? string.Empty;
        }

        public void Save()
        {
            // A folder with Id 0, such as the placeholder, is not written to the repository; only
            // the snapshot folder is saved then.
            if (_defaultRecordFolder.Id != 0)
                _repositoryManager.RecordFolderRepository.Update(_defaultRecordFolder);
            SettingsTable.Set(SnapShotFolderKey, SnapShotFolder);
        }
    }
}
