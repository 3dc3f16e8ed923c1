using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Data;
using JALTEVIK.Utils.Logger;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Кольцо архива: папка записи держится в пределах своей квоты (MaxSize) удалением самых старых
    /// завершённых записей; события архива, чьи файлы удалены, убираются из базы данных
    /// </summary>
    public class ArchiveCleaner : IArchiveCleaner, IArchiveReserver
    {
        public const int CleanPeriodSeconds = 60;

        private static readonly Logger Logger = new Logger();
        private static readonly object Sync = new object();
        private static Timer _cleanTimer;

        /// <summary>
        /// Резервирует квоту папки под архив: создаёт папку и, пока папка больше квоты, удаляет файлы
        /// самых старых завершённых записей архива в ней (другие файлы не трогаются). Квота 0 — без ограничения.
        /// </summary>
        public void Reserve(IRecordFolder folder)
        {
            Directory.CreateDirectory(folder.Path);
            if (folder.MaxSize <= 0)
                return;

            var size = DriveHelper.FolderSize(folder.Path);
            foreach (var file in FinishedRecordFiles())
            {
                if (size <= folder.MaxSize)
                    break;
                if (!DriveHelper.IsInFolder(file, folder.Path) || !File.Exists(file))
                    continue;
                var length = new FileInfo(file).Length;
                File.Delete(file);
                size -= length;
            }
        }

        /// <summary>
        /// Запускает очистку (сразу и затем раз в CleanPeriodSeconds): кольцо по каждой доступной папке
        /// записи, затем удаление событий архива, файлы которых удалены. Повторный вызов ничего не делает.
        /// </summary>
        public static void StartCleanEventRemovedByRing()
        {
            lock (Sync)
            {
                if (_cleanTimer == null)
                    _cleanTimer = new Timer(state => Clean(), null, TimeSpan.Zero, TimeSpan.FromSeconds(CleanPeriodSeconds));
            }
        }

        private static void Clean()
        {
            try
            {
                var cleaner = new ArchiveCleaner();
                foreach (var folder in new RecordFolderRepository().GetAll().Where(folder => folder.IsAccessible))
                    cleaner.Reserve(folder);
                CleanEventRemovedByRing();
            }
            catch (Exception e)
            {
                Logger.WriteLog("Очистка архива: {0}", e.Message);
            }
        }

        /// <summary>
        /// Файлы завершённых записей, от самой старой
        /// </summary>
        private static List<string> FinishedRecordFiles()
        {
            var files = new List<string>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select file_path from archive_event where end_time is not null order by start_time, id"))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    files.Add(reader.GetString(0));
            }
            return files;
        }

        private static void CleanEventRemovedByRing()
        {
            var removed = new List<long>();
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection, "select id, file_path from archive_event where end_time is not null"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        if (!File.Exists(reader.GetString(1)))
                            removed.Add(reader.GetInt64(0));
                }
                foreach (var id in removed)
                    using (var command = Database.CreateCommand(connection, "delete from archive_event where id = @p0", id))
                        command.ExecuteNonQuery();
            }
        }
    }
}
