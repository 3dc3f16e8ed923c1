/*
 * Collects startup error messages by testing whether each stored record folder, and the snapshot
 * folder, can be written to. Paths are checked on every call, so the result reflects the current
 * disk state, and an empty list means no problems were found.
 */
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    /// <summary>
    /// Ошибки запуска: папки записи и папка снимков, в которые нельзя писать
    /// </summary>
    public class StartupManager : IStartupManager
    {
        private readonly IRepositoryManager _repositoryManager;
        private readonly IArchiveSettings _archiveSettings;

        public StartupManager(IRepositoryManager repositoryManager, IArchiveSettings archiveSettings)
        {
            _repositoryManager = repositoryManager;
            _archiveSettings = archiveSettings;
        }

        public IEnumerable<string> CheckAppForErrors()
        {
            // ToList makes a list, so the snapshot message can be appended after the folder
            // messages.
            var errors = _repositoryManager.RecordFolderRepository.GetAll()
                .Where(folder => !DriveHelper.IsDirectoryWritable(folder.Path))
                .Select(folder => string.Format("Папка записи {0} недоступна: запись в неё невозможна", folder.Path))
                .ToList();
            var snapshotFolder = _archiveSettings.SnapShotFolder;
            // An empty or unset snapshot folder is not checked, so it never produces an error.
            if (!string.IsNullOrEmpty(snapshotFolder) && !DriveHelper.IsDirectoryWritable(snapshotFolder))
                errors.Add(string.Format("Папка снимков {0} недоступна", snapshotFolder));
            return errors;
        }
    }
}
