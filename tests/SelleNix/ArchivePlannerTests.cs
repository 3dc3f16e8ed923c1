/*
 * Exercises RecordPlanner, which on each Plan(time) call decides from every channel's RecordMode
 * whether it should be recording and tells the archive manager to start or stop it. The first test
 * uses a manager that records its calls as strings, so the expected order of start and stop calls
 * can be compared directly. The second test runs the real ArchiveManager over the integration
 * database and reads the stream type back from the written files. Between Plan calls the tests
 * change modes in the repository, and the planner is expected to pick the changes up on the next
 * call and stop what it started when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using API;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.BusinessLogic.SystemLog;
using Tests.Installer;
using Tests.Integration;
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
            // Puts an 8:00 to 9:00 interval in the day slot that DayIndex gives for the date
            // planned below, so 8:30 falls inside it and 9:30 falls outside it.
            morning.DailySchedules[Schedule.DayIndex(new DateTime(2026, 1, 7))].ScheduleIntervals.Add(new ScheduleInterval(new TimeSpan(8, 0, 0), new TimeSpan(9, 0, 0), null));
            schedules.Save(new[] { morning });
            // Channel 11 always records, channel 12 records only inside the morning schedule, and
            // channel 21 is off.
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
                // At 8:30 both channels that ask for recording start, in ascending channel order,
                // and channel 21 gets no call.
                Assert.Equal(new[] { "start 11", "start 12" }, manager.Calls);

                manager.Calls.Clear();
                planner.Plan(new DateTime(2026, 1, 7, 9, 30, 0));
                // At 9:30 only the schedule-driven channel leaves its interval, so only it stops,
                // and channel 11 keeps recording without a second start.
                Assert.Equal(new[] { "stop 12" }, manager.Calls);

                manager.Calls.Clear();
                // A new record folder for a recording channel makes the planner stop it and start
                // it again with the folder path.
                modes.SaveRecordFolder(11, folder.Id);
                modes.Save(new RecordMode { ChannelId = 21, ScheduleType = ScheduleType.ScheduleMode });
                // The next day uses another day slot with no intervals, so channel 12 stays
                // stopped, while channel 21, now in ScheduleMode without a schedule id, is
                // expected to start.
                planner.Plan(new DateTime(2026, 1, 8, 8, 30, 0));
                Assert.Equal(new[] { "stop 11", "start 11 /records/second", "start 21" }, manager.Calls);

                manager.Calls.Clear();
            }
            // Disposing the planner stops every channel that is still recording; the stop order is
            // not fixed, so the calls are sorted before comparing.
            Assert.Equal(new[] { "stop 11", "stop 21" }, manager.Calls.OrderBy(c => c));
        }

        [Fact]
        public void PlannerRecordsTheStreamTheModeNamesAndRestartsWhenItChanges()
        {
            var records = IntegrationDatabase.Create();
            var perimeter = new SystemPerimeter(new SystemLog());
            perimeter.Load();
            var settings = new ArchiveSettings(new RepositoryManager());
            settings.DefaultRecordFolder.Path = records;
            var modes = new RecordModeRepository();
            // Channel 1 records always, taking its second stream.
            modes.Save(new RecordMode { ChannelId = 1, ScheduleType = ScheduleType.OnAlways, StreamType = StreamTypes.SecondStream });

            using (var planner = new RecordPlanner(perimeter, new ArchiveManager(settings), new RepositoryManager(), new ScheduleRepository(), modes))
            {
                planner.Plan(DateTime.Now);
                // Holds the event of the recording the first Plan started, whose file should
                // contain second-stream frames.
                var first = new ArchiveController().FindEvent(1, Guid.Empty);
                modes.Save(new RecordMode { ChannelId = 1, ScheduleType = ScheduleType.OnAlways, StreamType = StreamTypes.FirstStream });
                // The pauses give frames time to reach the files before and after the restart.
                Thread.Sleep(300);
                planner.Plan(DateTime.Now);
                Thread.Sleep(300);

                Assert.Equal(StreamTypes.SecondStream, RecordedStream(first.FilePath));
                // Two events for channel 1, only one of them without an end_time, show that the
                // stream change closed the first recording and opened a new one.
                var events = Convert.ToInt64(IntegrationDatabase.Scalar("select count(*) from archive_event where channel_id = 1"));
                var second = (string)IntegrationDatabase.Scalar("select file_path from archive_event where channel_id = 1 and end_time is null");
                Assert.Equal(2, events);
                Assert.Equal(StreamTypes.FirstStream, RecordedStream(second));
            }
        }

        /// <summary>
        /// The camera stand-in names the stream in each frame (bytes 16-19)
        /// </summary>
        private static StreamTypes RecordedStream(string path)
        {
            using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var header = new byte[20];
                // Fails the test when the file holds less than one 20-byte header.
                Assert.Equal(20, file.Read(header, 0, 20));
                return (StreamTypes)BitConverter.ToInt32(header, 16);
            }
        }
    }
}
