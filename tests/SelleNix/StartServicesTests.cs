/*
 * Runs the services used at start and exit against a fresh installer-made database; each fact
 * calls TestDatabase.Create first, so no state carries over. NewFolder makes folders beside the
 * database file, and results are read back with raw SQL through IntegrationDatabase. The tests
 * therefore check both what the services return and what they leave in the settings, system_log
 * and archive_event tables. They cover choosing and saving the default record folder, reporting
 * record or snapshot folders that are gone, turning a leftover alive mark into a logged stop, and
 * trimming a record folder to its size quota.
 */
using System;
using System.IO;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.BusinessLogic.SystemMaintenance;
using Tests.Installer;
using Tests.Integration;
using Xunit;

namespace Tests.SelleNix
{
    /// <summary>
    /// The services App calls at start and exit, on the database the installer makes.
    /// </summary>
    [Collection("Database")]
    public class StartServicesTests
    {
        /// <summary>
        /// Directory.CreateDirectory does nothing when the folder already exists, so calling this
        /// twice with one name is harmless.
        /// </summary>
        private static string NewFolder(string name)
        {
            var folder = Path.Combine(Path.GetDirectoryName(JALTEVIK.Data.Database.Path), name);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Scalar hands back an object, and converting it to long lets count queries be compared
        /// with plain integer literals.
        /// </summary>
        private static long Count(string sql, params object[] values)
        {
            return Convert.ToInt64(IntegrationDatabase.Scalar(sql, values));
        }

        [Fact]
        public void DefaultRecordFolderIsAskedForUntilChosenThenSavedAndReserved()
        {
            TestDatabase.Create();
            var settings = new ArchiveSettings(new RepositoryManager());
            settings.Load();
            // A newly installed database holds the path "default" until a folder is chosen.
            Assert.Equal("default", settings.DefaultRecordFolder.Path);

            // ShowDefaultFolderSelectionDialog after the dialog's Continue
            var chosen = Path.Combine(Path.GetDirectoryName(JALTEVIK.Data.Database.Path), "VideoFiles");
            settings.DefaultRecordFolder.Path = chosen;
            // 10 * 1024L * 1024 * 1024 is 10 737 418 240 bytes; the L makes the product long, so
            // it cannot overflow int.
            settings.DefaultRecordFolder.MaxSize = 10 * 1024L * 1024 * 1024;
            settings.SnapShotFolder = NewFolder("SnapshotFiles");
            settings.Save();
            var repositoryManager = new RepositoryManager();
            repositoryManager.RecordFolderRepository.Update(settings.DefaultRecordFolder);
            new ArchiveCleaner().Reserve(settings.DefaultRecordFolder);

            // The test never creates chosen, so the folder exists only because Save, Update or
            // Reserve made it.
            Assert.True(Directory.Exists(chosen));
            // A second instance loaded from the database shows that the path and snapshot folder
            // were stored, not just held in memory.
            var again = new ArchiveSettings(new RepositoryManager());
            again.Load();
            Assert.Equal(chosen, again.DefaultRecordFolder.Path);
            Assert.Equal(settings.SnapShotFolder, again.SnapShotFolder);
        }

        [Fact]
        public void UnavailableRecordFoldersAreLoggedAndShownAsStartupErrors()
        {
            TestDatabase.Create();
            var repositoryManager = new RepositoryManager();
            var settings = new ArchiveSettings(repositoryManager);
            settings.Load();
            settings.DefaultRecordFolder.Path = NewFolder("VideoFiles");
            settings.SnapShotFolder = NewFolder("SnapshotFiles");
            settings.Save();
            var manager = new ArchiveSettingsManager(repositoryManager, settings, new SystemLog());
            var startup = new StartupManager(repositoryManager, settings);

            manager.UpdateRecordFoldersAvailability();
            Assert.True(manager.AreAllRecordFoldersAvailable());
            Assert.True(settings.DefaultRecordFolder.IsAccessible);
            Assert.Empty(startup.CheckAppForErrors());

            // missing is never created on disk, so the added folder row points at nothing.
            var missing = Path.Combine(Path.GetDirectoryName(JALTEVIK.Data.Database.Path), "Unplugged");
            repositoryManager.RecordFolderRepository.Add(new RecordFolder { Path = missing, MaxSize = 1 });
            // The snapshot folder is removed as well, to check that it is reported at startup even
            // though it is not a record folder.
            Directory.Delete(settings.SnapShotFolder);
            manager.UpdateRecordFoldersAvailability();
            Assert.False(manager.AreAllRecordFoldersAvailable());
            manager.ProcessRecordFoldersAvailabilityErrors();

            // Only the missing record folder is logged, with its path as the parameters; the
            // deleted snapshot folder adds no log row, which keeps the count at 1.
            Assert.Equal(missing, IntegrationDatabase.Scalar("select parameters from system_log where event_type = @p0", (int)SystemLogEventTypes.RecordFolderUnavailable));
            Assert.Equal(1, Count("select count(*) from system_log"));
            var errors = startup.CheckAppForErrors().ToList();
            // Startup lists both problems, the record folder first and the snapshot folder second.
            Assert.Equal(2, errors.Count);
            Assert.Contains(missing, errors[0]);
            Assert.Contains(settings.SnapShotFolder, errors[1]);
        }

        [Fact]
        public void AliveMarkLeftByAnUnfinishedRunIsLoggedAsItsStop()
        {
            TestDatabase.Create();
            var log = new SystemLog();
            var alive = new AliveLoggingService(log);
            // Starting only writes the alive mark into settings; nothing goes to system_log.
            alive.ProcessAppStart();
            Assert.Equal(0, Count("select count(*) from system_log"));
            Assert.Equal(1, Count("select count(*) from settings where name = @p0", AliveLoggingService.AliveTimeKey));
            alive.ProcessAppStop();
            Assert.Equal(0, Count("select count(*) from settings where name = @p0", AliveLoggingService.AliveTimeKey));

            // a run that ended without ProcessAppStop
            IntegrationDatabase.Execute("insert into settings (name, value) values ('AliveTime', '2020-01-02 03:04:05.000')");
            // The literal 'AliveTime' in the insert must equal AliveLoggingService.AliveTimeKey
            // for the service to find this stale mark.
            alive.ProcessAppStart();
            alive.ProcessAppStop();
            // After the next start and stop, the only log row is a Stop stamped with the stale
            // mark's time.
            Assert.Equal("2020-01-02 03:04:05.000", IntegrationDatabase.Scalar("select time from system_log where event_type = @p0", (int)SystemLogEventTypes.Stop));
            Assert.Equal(1, Count("select count(*) from system_log"));
        }

        [Fact]
        public void ReserveDeletesOnlyTheOldestFinishedRecordingsOverTheQuota()
        {
            TestDatabase.Create();
            var folder = NewFolder("VideoFiles");
            // Writes a zero-filled file of the given byte size into the record folder and returns
            // its path.
            Func<string, int, string> file = (name, size) =>
            {
                var path = Path.Combine(folder, name);
                File.WriteAllBytes(path, new byte[size]);
                return path;
            };
            var older = file("older.dat", 600);
            var old = file("old.dat", 600);
            var running = file("running.dat", 600);
            var other = file("other.txt", 100);
            var elsewhere = Path.Combine(NewFolder("Other"), "elsewhere.dat");
            File.WriteAllBytes(elsewhere, new byte[10]);
            // The rows are out of time order, so the test relies on Reserve ordering by start
            // time. elsewhere has the oldest finished row but lies outside the folder, and running
            // has no end_time.
            IntegrationDatabase.Execute("insert into archive_event (channel_id, record_type, start_time, end_time, file_path) values " +
                "(1, 0, '2020-01-01 00:00:00.000', '2020-01-01 01:00:00.000', '" + elsewhere + "'), " +
                "(1, 0, '2020-01-02 00:00:00.000', '2020-01-02 01:00:00.000', '" + old + "'), " +
                "(1, 0, '2020-01-01 12:00:00.000', '2020-01-01 13:00:00.000', '" + older + "'), " +
                "(1, 0, '2019-01-01 00:00:00.000', null, '" + running + "')");

            // The four files in the folder total 1900 bytes against a 1400 quota. Removing the
            // 600-byte older.dat alone brings this to 1300, or 1200 if the 100-byte other.txt is
            // not counted, so old.dat survives.
            new ArchiveCleaner().Reserve(new RecordFolder { Path = folder, MaxSize = 1400 });

            Assert.False(File.Exists(older));
            Assert.True(File.Exists(old));
            Assert.True(File.Exists(running));
            Assert.True(File.Exists(other));
            Assert.True(File.Exists(elsewhere));
        }
    }
}
