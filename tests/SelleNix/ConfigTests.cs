/*
 * Integration tests for configuration screens, each run over a freshly created database. The
 * device editor view model validates a camera and saves it through SystemPerimeter. The account
 * controller and block service write session events, the system log view model searches and
 * exports rows, the log cleaner trims old records, and the rules copy view model lists the loaded
 * rules. One test starts real recordings with ArchiveManager and watches the files grow to show
 * that saving a device does not interrupt recording. The perimeter has to be loaded before its
 * devices and channels can be looked up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using API;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels.AlarmRules;
using JALTEVIK.ViewModels.DeviceConfig;
using JALTEVIK.ViewModels.SystemLog;
using Tests.Integration;
using Tests.Installer;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class ConfigTests
    {
        /// <summary>
        /// Builds the device editor on a loaded perimeter with the integration database's camera
        /// selected, and returns the perimeter so tests can check that saving changed its objects.
        /// </summary>
        private static DeviceConfigViewModel DeviceConfig(out SystemPerimeter perimeter)
        {
            IntegrationDatabase.Create();
            perimeter = new SystemPerimeter(new SystemLog());
            perimeter.Load();
            var vm = new DeviceConfigViewModel(perimeter);
            vm.SelectedDevice = perimeter.GetDevice(IntegrationDatabase.Camera, false);
            return vm;
        }

        [Fact]
        public void DeviceFieldsGiveTheirValidationMessagesAndBlockTheSave()
        {
            SystemPerimeter perimeter;
            var vm = DeviceConfig(out perimeter);
            // A freshly loaded device has no error and can be saved, and its web address is built
            // from its IP.
            Assert.Null(vm.Error);
            Assert.True(vm.SaveCommand.CanExecute(null));
            Assert.Equal(new Uri("http://localhost/"), vm.WebInterfaceUri);

            vm.Name = " ";
            Assert.Equal("Введите название устройства", vm["Name"]);
            // The name is trimmed before it is compared with other devices' names, so padding does
            // not get past the duplicate check, and any field error disables saving.
            vm.Name = " offline ";
            Assert.Equal("Устройство с таким названием уже существует", vm["Name"]);
            Assert.False(vm.SaveCommand.CanExecute(null));
            vm.Name = "Camera";

            // Each of these fails IP validation and leaves no web address: an empty value, too few
            // or too many parts, a part above 255, and a host name with an empty label.
            foreach (var ip in new[] { "", "1.2.3", "256.1.1.1", "1.2.3.4.5", "cam..local" })
            {
                vm.Ip = ip;
                Assert.Equal("Неверный IP-адрес", vm["Ip"]);
                Assert.Null(vm.WebInterfaceUri);
            }
            // Spaces around the address are trimmed both for validation and in the built address.
            vm.Ip = " 192.168.0.10 ";
            Assert.Null(vm["Ip"]);
            Assert.Equal("http://192.168.0.10/", vm.WebInterfaceUri.AbsoluteUri);
            // Restores a valid host so each later check sees only its own error.
            vm.Ip = "localhost";

            vm.UserName = "";
            Assert.Equal("Введите логин", vm["UserName"]);
            vm.UserName = "admin";
            // The password field gives no message even when it is left as loaded.
            Assert.Null(vm["Password"]);

            var channel = vm.Channels.First();
            channel.Name = "  ";
            Assert.Equal("Введите название канала", channel["Name"]);
            // A channel error shows up as the device's Error and blocks saving.
            Assert.Equal("Введите название канала", vm.Error);
            Assert.False(vm.SaveCommand.CanExecute(null));
            // Resetting the invalid channel name restores the stored name and lifts the block.
            channel.ResetNameIfValidateError();
            Assert.Equal("PTZ", channel.Name);
            Assert.True(vm.SaveCommand.CanExecute(null));
        }

        [Fact]
        public void SaveWritesTheDeviceToTheDatabaseAndItsPerimeterObjects()
        {
            SystemPerimeter perimeter;
            var vm = DeviceConfig(out perimeter);
            vm.Name = " Gate ";
            vm.UserName = "operator";
            vm.Password = "secret";
            vm.Port = 8001;
            vm.Channels.Last().Name = "Entrance";
            vm.SaveCommand.Execute(null);

            var device = perimeter.GetDevice(IntegrationDatabase.Camera, false);
            // Saving updates the device object the perimeter already holds instead of replacing
            // it, and the editor keeps pointing at that object.
            Assert.Same(device, vm.SelectedDevice);
            Assert.Equal(new object[] { "Gate", "localhost", 8001, "operator", "secret" }, new object[] { device.Name, device.IP, device.Port, device.Login, device.Password });
            Assert.Equal(new[] { "PTZ", "Entrance" }, device.Channels.Select(c => c.Name).ToArray());
            // The device row is looked up by the device guid written as a string.
            Assert.Equal("Gate", IntegrationDatabase.Scalar("select name from device where guid = @p0", IntegrationDatabase.Camera.ToString()));
            // After saving, the view model shows the trimmed name.
            Assert.Equal("Gate", vm.Name);
        }

        [Fact]
        public void SavingADeviceReconnectsOnlyItAndEveryRecordingGoesOn()
        {
            var records = IntegrationDatabase.Create();
            var yardGuid = new Guid("11111111-0000-0000-0000-000000000005");
            // Adds a second device with one channel and one stream to the database before the
            // perimeter loads it.
            IntegrationDatabase.Execute("insert into device (guid, name, ip, port, login, password, vendor, deleted) values ('" + yardGuid + "', 'Yard', 'localhost', 8000, 'admin', '', 2, 0);"
                + "insert into channel (device_id, number, name, ptz, max_preset, max_tour) values (5, 1, 'Yard 1', 0, 0, 0); insert into stream (channel_id, type) values (6, 0)");
            var perimeter = new SystemPerimeter(new SystemLog());
            perimeter.Load();
            var settings = new ArchiveSettings(new RepositoryManager());
            settings.DefaultRecordFolder.Path = records;
            var manager = new ArchiveManager(settings);
            var yard = perimeter.GetDevice(yardGuid, false);
            // Starts manual recordings on both devices before the edit, so the test can see
            // whether either recording stops.
            var other = manager.StartRec(yard.Channels.Single(), RecordEventType.ManualRecord, Guid.Empty);
            var edited = manager.StartRec(perimeter.GetChannel(IntegrationDatabase.Camera, 1, false), RecordEventType.ManualRecord, Guid.Empty);
            var vm = new DeviceConfigViewModel(perimeter);
            var device = perimeter.GetDevice(IntegrationDatabase.Camera, false);
            vm.SelectedDevice = device;
            vm.Ip = "127.0.0.1";

            vm.SaveCommand.Execute(null);
            // Sizes are taken right after the save and compared after a pause, so growth in both
            // files shows that both recordings kept running.
            var sizes = new[] { new FileInfo(other.FilePath).Length, new FileInfo(edited.FilePath).Length };
            Thread.Sleep(300);

            Assert.True(new FileInfo(other.FilePath).Length > sizes[0]);
            Assert.True(new FileInfo(edited.FilePath).Length > sizes[1]);
            // Both archive events stay open, with no end_time.
            Assert.Equal(2L, IntegrationDatabase.Scalar("select count(*) from archive_event where end_time is null"));
            // The perimeter still holds the same device objects, so the reconnect changed them in
            // place.
            Assert.Same(device, perimeter.GetDevice(IntegrationDatabase.Camera, false));
            Assert.Same(yard, perimeter.GetDevice(yardGuid, false));
            Assert.Equal(DeviceStatuses.Connected, device.Status);
            Assert.Equal("127.0.0.1", device.IP);
            Assert.Equal("127.0.0.1", IntegrationDatabase.Scalar("select ip from device where guid = @p0", IntegrationDatabase.Camera.ToString()));
            // Stops the recordings so they do not run on after the test.
            manager.StopAllRec();
        }

        [Fact]
        public void UnblockNeedsTheUsersPasswordAndSessionEventsGoToTheSessionLog()
        {
            TestDatabase.Create();
            var history = new UserHistoryRepository();
            // The same history repository goes to the account controller and the block service, so
            // login and blocking events land in the log searched at the end.
            var accounts = new AccountController(new PasswordHasher(MD5.Create()), history);
            var blockService = new BlockService(accounts, history);
            Assert.True(accounts.Login("admin", "admin"));
            blockService.Block("admin");
            Assert.True(blockService.IsBlocked);

            var admin = accounts.FindUserByName("admin");
            Assert.False(blockService.UnBlock(admin, "wrong"));
            // Unblocking needs the user and that user's password, so a wrong password or a null
            // user leaves the session blocked.
            Assert.False(blockService.UnBlock(null, "admin"));
            Assert.True(blockService.IsBlocked);
            Assert.True(blockService.UnBlock(admin, "admin"));
            Assert.False(blockService.IsBlocked);
            accounts.Logout();

            var events = history.Find(DateTime.Now.AddMinutes(-1), DateTime.Now, "admin").Select(r => r.EventType).ToArray();
            // Exactly these four entries appear, in this order, so the failed unblock attempts add
            // nothing to the history.
            Assert.Equal(new[] { UserHistoryEventTypes.Login, UserHistoryEventTypes.Block, UserHistoryEventTypes.UnBlock, UserHistoryEventTypes.Logout }, events);
        }

        [Fact]
        public void SystemLogSearchesByDatesAndExportsTheGivenRowsToCsv()
        {
            var path = TestDatabase.Create();
            var log = new SystemLog();
            var today = DateTime.Today;
            // Three records: yesterday at 10:00, today at 9:00 with two parameters, one of which
            // holds quotes and a semicolon, and today at 12:00.
            log.AddLogRecord(today.AddDays(-1).AddHours(10), SystemLogEventTypes.Start, "Система");
            log.AddLogRecord(today.AddHours(9), SystemLogEventTypes.SdkError, "admin", new[] { "7", "Нет \"связи\"; повтор" });
            log.AddLogRecord(today.AddHours(12), SystemLogEventTypes.Stop, "admin");

            // A window from 8:00 to 12:00 is expected to include the 12:00 record and leave out
            // yesterday's, so the end is inclusive.
            var vm = new SystemLogVm(new SystemLogSettingVm()) { StartDateTime = today.AddHours(8), EndDateTime = today.AddHours(12) };
            vm.StartSearchCommand.Execute(null);
            Assert.Equal(new[] { "Ошибка SDK", "Остановка системы" }, vm.Records.Select(r => r.EventText).ToArray());
            // Turning the date filter off returns all three records.
            vm.IsDateTimeFilterEnabled = false;
            vm.StartSearchCommand.Execute(null);
            Assert.Equal(3, vm.Records.Count);

            var file = Path.Combine(Path.GetDirectoryName(path), "log.csv");
            // Only the listed rows are exported, in the order given: the stop record first, then
            // the SDK error.
            Assert.True(vm.ExportSystemLog(file, new List<object> { vm.Records[2], vm.Records[1] }));
            // Fields are separated by semicolons and the parameters are joined with "; ". That
            // field holds a quote and the separator, so it is quoted with the inner quotes
            // doubled, and a record without parameters ends in an empty field.
            Assert.Equal(new[]
            {
                "Время;Событие;Пользователь;Параметры",
                today.ToString("dd.MM.yyyy") + " 12:00:00;Остановка системы;admin;",
                today.ToString("dd.MM.yyyy") + " 09:00:00;Ошибка SDK;admin;\"7; Нет \"\"связи\"\"; повтор\""
            }, File.ReadAllLines(file, Encoding.UTF8));
            // The target lies under the database file, so its directory cannot exist, and the
            // export reports failure by returning false.
            Assert.False(vm.ExportSystemLog(Path.Combine(path, "no", "log.csv"), new List<object>()));
        }

        [Fact]
        public void CleanerKeepsTheDaysSavedInTheSettingsWindowFromMidnight()
        {
            TestDatabase.Create();
            var settings = new SystemLogSettingVm();
            Assert.Equal(SystemLogCleaner.DefaultDaysToKeep, settings.Days);
            settings.Days = 10;
            // The saved day count is what the cleaner started below reads.
            settings.SaveCommand.Execute(null);
            var log = new SystemLog();
            // One record lies a second before midnight ten days back and one lies exactly at it,
            // and only the second is expected to survive.
            log.AddLogRecord(DateTime.Today.AddDays(-10).AddSeconds(-1), SystemLogEventTypes.Start, "Система");
            log.AddLogRecord(DateTime.Today.AddDays(-10), SystemLogEventTypes.Stop, "Система");

            // The cleaner works in the background, so the test polls up to 50 times at 100 ms,
            // about five seconds, until one row is left.
            new SystemLogCleaner().Start();
            for (var i = 0; i < 50 && Convert.ToInt64(IntegrationDatabase.Scalar("select count(*) from system_log")) != 1; i++)
                Thread.Sleep(100);
            Assert.Equal((long)SystemLogEventTypes.Stop, IntegrationDatabase.Scalar("select event_type from system_log"));
        }

        [Fact]
        public void RulesCopyListsTheLoadedRulesAndTracksTheSelection()
        {
            IntegrationDatabase.Create();
            var log = new SystemLog();
            var rules = new RuleService(new ArchiveSettings(new RepositoryManager()), new SystemPerimeter(log), log, new AlarmWindowMessageService());
            var vm = new AlarmRulesCopyVm(rules);
            Assert.Empty(vm.Rules);
            // The view model was created before Load and still shows the loaded rule, so it
            // follows the service's rule list rather than a copy taken at construction.
            rules.Load();
            Assert.Equal(new[] { "Gate" }, vm.Rules.Select(r => r.Name).ToArray());
            vm.Rules[0].IsSelected = true;
            // CheckIsSelected recomputes IsAnyRuleSelected and SelectedRules from the rows'
            // IsSelected flags.
            vm.CheckIsSelected();
            Assert.True(vm.IsAnyRuleSelected);
            Assert.Equal(IntegrationDatabase.Rule, vm.SelectedRules.Single().Guid);
        }
    }
}
