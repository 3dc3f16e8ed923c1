/*
 * Runs login and logout, saving and loading archive settings, and recording with restore against a
 * database from IntegrationDatabase.Create. The folder that Create returns serves as the records
 * folder. Each test builds its own controllers and managers. The current user is global state,
 * read back through AccountHelper.
 */
using System;
using System.IO;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Entities.DeviceOriented;
using Xunit;

namespace Tests.Integration
{
    /// <summary>
    /// The business logic SelleNix drives around login and exit, on its own instances.
    /// </summary>
    [Collection("Database")]
    public class BusinessLogicTests
    {
        [Fact]
        public void LoginMakesTheUserCurrentAndLogoutClearsIt()
        {
            IntegrationDatabase.Create();
            // PasswordHasher hashes with MD5, and admin logs in with the password admin.
            var accounts = new AccountController(new PasswordHasher(System.Security.Cryptography.MD5.Create()));
            Assert.False(accounts.Login("admin", "wrong"));
            Assert.False(accounts.Login("nobody", "admin"));
            // A failed login, whether from a wrong password or an unknown user, leaves no current
            // user.
            Assert.Null(AccountHelper.CurrentUserIdentity);
            Assert.True(accounts.Login("admin", "admin"));
            Assert.True(AccountHelper.CurrentUserIdentity.IsAuthenticated);
            Assert.Equal("admin", AccountHelper.CurrentUserIdentityName);
            accounts.Logout();
            Assert.Null(AccountHelper.CurrentUserIdentity);
        }

        [Fact]
        public void DefaultRecordFolderStaysDefaultUntilChosenAndSavesWithTheSnapshotFolder()
        {
            var records = IntegrationDatabase.Create();
            var settings = new ArchiveSettings(new RepositoryManager());
            settings.Load();
            // Until a folder is chosen, the loaded path is the literal "default".
            Assert.Equal("default", settings.DefaultRecordFolder.Path);
            settings.DefaultRecordFolder.Path = records;
            settings.DefaultRecordFolder.MaxSize = 1024;
            settings.SnapShotFolder = "snapshots";
            settings.Save();

            // A second instance loads from the database, so these asserts check what Save stored,
            // not state held in memory.
            var again = new ArchiveSettings(new RepositoryManager());
            again.Load();
            Assert.Equal(records, again.DefaultRecordFolder.Path);
            Assert.Equal(1024, again.DefaultRecordFolder.MaxSize);
            // The saved records folder is reported as accessible.
            Assert.True(again.DefaultRecordFolder.IsAccessible);
            Assert.Equal("snapshots", again.SnapShotFolder);
        }

        [Fact]
        public void RecordingWritesTheStreamAndRestoreClosesEventsLeftOpen()
        {
            var records = IntegrationDatabase.Create();
            var log = new SystemLog();
            var perimeter = new SystemPerimeter(log);
            perimeter.Load();
            // Loading the perimeter writes exactly one SdkError entry to system_log.
            Assert.Equal(1L, IntegrationDatabase.Scalar("select count(*) from system_log where event_type = @p0", (int)SystemLogEventTypes.SdkError));
            var settings = new ArchiveSettings(new RepositoryManager());
            settings.DefaultRecordFolder.Path = records;
            var manager = new ArchiveManager(settings);
            // Takes channel 2 of the integration camera, with false as the last argument.
            var channel = perimeter.GetChannel(IntegrationDatabase.Camera, 2, false);

            var recording = manager.StartRec(channel, RecordEventType.ManualRecord, Guid.Empty);
            // Lets the recording run for 300 ms so some of the stream reaches the file before all
            // recordings stop.
            System.Threading.Thread.Sleep(300);
            manager.StopAllRec();
            Assert.StartsWith(records, recording.FilePath);
            Assert.True(new FileInfo(recording.FilePath).Length > 0);
            // Stopping set the event's EndTime. The event is found by its channel and the empty
            // Guid passed to StartRec.
            Assert.NotNull(new ArchiveController().FindEvent(channel.Id, Guid.Empty).EndTime);

            // Adds an event left open: record_type 4, no end_time, and a file that does not exist.
            IntegrationDatabase.Execute("insert into archive_event (channel_id, record_type, start_time, file_path) values (2, 4, '2020-01-02 03:04:05.000', 'missing.dat')");
            manager.Restore();
            // Restore closes the event with its own start time as the end time.
            Assert.Equal("2020-01-02 03:04:05.000", IntegrationDatabase.Scalar("select end_time from archive_event where file_path = 'missing.dat'"));
        }
    }
}
