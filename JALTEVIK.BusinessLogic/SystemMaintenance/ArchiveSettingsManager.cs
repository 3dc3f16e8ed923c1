/*
 * Tracks whether record folders can be written to and reports unwritable ones to the system log.
 * UpdateRecordFoldersAvailability reloads the folders, tests each one and replaces the cached
 * list. AreAllRecordFoldersAvailable and ProcessRecordFoldersAvailabilityErrors read that list.
 * Until the first update the list is empty, so every folder counts as available and nothing is
 * logged. Once AddManagerHandlers starts the timer, each check compares against the previous
 * result and logs only folders that have newly become unwritable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;
using JALTEVIK.Utils.Logger;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    /// <summary>
    /// Доступность папок записи: папка доступна, если в неё можно писать. Недоступные папки
    /// пишутся в системный журнал (RecordFolderUnavailable, параметр — путь).
    /// </summary>
    public class ArchiveSettingsManager : IArchiveSettingsManager
    {
        public const int CheckPeriodSeconds = 60;

        private static readonly Logger Logger = new Logger();

        private readonly IRepositoryManager _repositoryManager;
        private readonly IArchiveSettings _archiveSettings;
        private readonly ISystemLog _systemLog;
        private readonly TimerAction _timer;
        /// <summary>
        /// The list is replaced whole rather than modified, so readers see either the old list or
        /// the new one.
        /// </summary>
        private List<IRecordFolder> _recordFolders = new List<IRecordFolder>();

        public ArchiveSettingsManager(IRepositoryManager repositoryManager, IArchiveSettings archiveSettings, ISystemLog systemLog)
        {
            _repositoryManager = repositoryManager;
            _archiveSettings = archiveSettings;
            _systemLog = systemLog;
            _timer = new TimerAction(CheckPeriodSeconds, CheckAvailability, true);
        }

        /// <summary>
        /// Перечитывает папки записи и отмечает доступность каждой, в том числе папки по умолчанию из настроек архива
        /// </summary>
        public void UpdateRecordFoldersAvailability()
        {
            // ToList keeps the flags set below on these objects; they would be lost if the query
            // ran again.
            var folders = _repositoryManager.RecordFolderRepository.GetAll().ToList();
            foreach (var folder in folders)
                folder.IsAccessible = DriveHelper.IsDirectoryWritable(folder.Path);
            var defaultFolder = _archiveSettings.DefaultRecordFolder;
            // The default folder from archive settings is a separate object. If the repository
            // holds a folder with its Id, that result is copied instead of testing the path again.
            var stored = folders.FirstOrDefault(folder => folder.Id == defaultFolder.Id);
            defaultFolder.IsAccessible = stored != null ? stored.IsAccessible : DriveHelper.IsDirectoryWritable(defaultFolder.Path);
            _recordFolders = folders;
        }

        public bool AreAllRecordFoldersAvailable()
        {
            // All on an empty list returns true.
            return _recordFolders.All(folder => folder.IsAccessible);
        }

        public void ProcessRecordFoldersAvailabilityErrors()
        {
            // Logs every folder that is currently unwritable, including ones already logged
            // earlier.
            foreach (var folder in _recordFolders.Where(folder => !folder.IsAccessible))
                LogUnavailable(folder);
        }

        /// <summary>
        /// Раз в CheckPeriodSeconds проверяет папки снова; в журнал пишутся только папки, ставшие недоступными
        /// </summary>
        public void AddManagerHandlers()
        {
            _timer.Start();
        }

        private void CheckAvailability()
        {
            try
            {
                // Collects the Ids that were unwritable before this check. If folder 3 was already
                // down and folder 5 drops now, only folder 5 is logged.
                var unavailable = new HashSet<int>(_recordFolders.Where(folder => !folder.IsAccessible).Select(folder => folder.Id));
                UpdateRecordFoldersAvailability();
                foreach (var folder in _recordFolders.Where(folder => !folder.IsAccessible && !unavailable.Contains(folder.Id)))
                    LogUnavailable(folder);
            }
            catch (Exception e)
            {
                // Failures only reach the program log. If the update throws before replacing the
                // list, the previous results stay in place.
                Logger.WriteLog("Проверка папок записи: {0}", e.Message);
            }
        }

        private void LogUnavailable(IRecordFolder folder)
        {
            // The user name falls back to "Система" when no current identity name is available.
            _systemLog.AddLogRecord(DateTime.Now, SystemLogEventTypes.RecordFolderUnavailable,
                AccountHelper.CurrentUserIdentityName ?? "Система", new[] { folder.Path });
        }
    }
}
