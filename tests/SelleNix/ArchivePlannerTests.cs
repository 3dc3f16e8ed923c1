using System;
using System.Collections.Generic;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Entities.DeviceOriented;
using Tests.Installer;
using Xunit;

namespace Tests.SelleNix
{
    [Collection("Database")]
    public class ArchivePlannerTests
    {
        [Fact]
        public void PlannerRecordsChannelsWhoseModeAsksForItNowAndStopsOnlyItsOwn()
        {
            TestDatabase.Create();
            var modes = new RecordModeRepository();
            var schedules = new ScheduleRepository();
            var morning = schedules.Add("Утро");
            morning.DailySchedules[Schedule.DayIndex(new DateTime(2026, 1, 7))].ScheduleIntervals.Add(new ScheduleInterval(new TimeSpan(8, 0, 0), new TimeSpan(9, 0, 0), null));
            schedules.Save(new[] { morning });
            modes.Save(new RecordMode { ChannelId = 11, ScheduleType = ScheduleType.OnAlways });
            modes.Save(new RecordMode { ChannelId = 12, ScheduleType = ScheduleType.ScheduleMode, ScheduleId = morning.Id });
            modes.Save(new RecordMode { ChannelId = 21, ScheduleType = ScheduleType.Off });
            var folder = new RecordFolder { Path = "/records/second" };
            var repositoryManager = new RepositoryManager();
            repositoryManager.RecordFolderRepository.Add(folder);
            var manager = new ArchiveManagerFake();

            using (var planner = new RecordPlanner(new ArchivePerimeter(2, 1), manager, repositoryManager, schedules, modes))
            {
                planner.Plan(new DateTime(2026, 1, 7, 8, 30, 0));
                Assert.Equal(new[] { "start 11", "start 12" }, manager.Calls);

                manager.Calls.Clear();
                planner.Plan(new DateTime(2026, 1, 7, 9, 30, 0));
                Assert.Equal(new[] { "stop 12" }, manager.Calls);

                manager.Calls.Clear();
                modes.SaveRecordFolder(11, folder.Id);
                modes.Save(new RecordMode { ChannelId = 21, ScheduleType = ScheduleType.ScheduleMode });
                planner.Plan(new DateTime(2026, 1, 8, 8, 30, 0));
                Assert.Equal(new[] { "stop 11", "start 11 /records/second", "start 21" }, manager.Calls);

                manager.Calls.Clear();
            }
            Assert.Equal(new[] { "stop 11", "stop 21" }, manager.Calls.OrderBy(c => c));
        }
    }
}
