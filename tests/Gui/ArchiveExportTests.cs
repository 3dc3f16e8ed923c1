/*
 * Builds an installer-made test database with four archive events on two channels, then exports
 * the 09:00–12:00 interval through the local archive download helper. The tree nodes passed in
 * overlap on purpose. The test checks that each event is written once, and only when it belongs to
 * channel 1, overlaps the interval and has ended. AddEvent writes a record file plus its
 * archive_event row, and other test classes reuse it for the same purpose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using API;
using GUI.Client.Modules.ArchiveSystemTime.Data;
using GUI.Helpers;
using GUI.UiCore;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Perimeter;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Controls.TabControl.TabCommandControls;
using Tests.Installer;
using Tests.Integration;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// The player's export of the local archive, with the archive events in the installer's database.
    /// </summary>
    [Collection("Database")]
    public class ArchiveExportTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 1);

        [Fact]
        public void IntervalExportWritesEachEventOfTheSelectedNodesOnce()
        {
            TestDatabase.Create();
            var folder = Path.GetDirectoryName(JALTEVIK.Data.Database.Path);
            // The alarm record's file holds the text "alarm", so the last assert can tell which
            // record was written to which output file.
            var alarm = AddEvent(folder, 1, RecordEventType.Alarm, Day.AddHours(10), Day.AddHours(10.1));
            AddEvent(folder, 1, RecordEventType.Ordinary, Day.AddHours(11), Day.AddHours(11.5));
            // This record starts at 13:00, after the interval ends at 12:00, so it must not be
            // exported.
            AddEvent(folder, 1, RecordEventType.Ordinary, Day.AddHours(13), Day.AddHours(14));
            // Channel 2 has no node in the list, so this event must be left out even though it
            // lies inside the interval.
            AddEvent(folder, 2, RecordEventType.Ordinary, Day.AddHours(10), Day.AddHours(11));
            var channel = new Channel(1, new Device(1, Guid.NewGuid(), Vendor.HikVision), 1);
            // This event has no EndTime, which makes it the still-running case that the nodes
            // comment says is left out. It also shares the alarm's start time and file.
            var running = new ArchiveEvent { Id = 99, ChannelId = 1, StartTime = Day.AddHours(10), FilePath = alarm.FilePath };

            // The channel, its alarm records and one alarm record itself all name the alarm event;
            // a record still being written (no end) is left out.
            var nodes = new List<NodeViewData>
            {
                new NodeViewData("PTZ", new ChannelNodeData(channel, Day, Day.AddDays(1))),
                new NodeViewData("Тревога", new RecordTypeNodeData(channel, Day, Day.AddDays(1), RecordEventType.Alarm)),
                new NodeViewData("10:00", new EventNodeData(alarm)),
                new NodeViewData("10:00", new EventNodeData(running))
            };
            var output = Path.Combine(folder, "export");
            var helper = new LocalArchiveDowloadedHelper();
            // The helper is initialized before Start, with null as its first argument and a new
            // ArchiveController.
            helper.Initialization(null, new ArchiveController());
            var finished = new ManualResetEventSlim();
            ((IDownloadArhive)helper).OnFinishExport += (s, e) => finished.Set();

            // IsAvi is set, which is why the expected file names end in .avi.
            helper.Start(new DownloadArhiveInfo { Nodes = nodes, Start = Day.AddHours(9), End = Day.AddHours(12), Path = output, IsAvi = true });

            Assert.True(finished.Wait(TimeSpan.FromSeconds(10)));
            Assert.Empty(helper.Director.Errors);
            Assert.False(helper.IsDownloadFragement);
            // Two files are expected: the 10:00 alarm and the 11:00 ordinary record, each named by
            // its channel and start time. The names are sorted because GetFiles gives no fixed
            // order.
            Assert.Equal(new[] { "Канал 1 2024-03-01 10-00-00.avi", "Канал 1 2024-03-01 11-00-00.avi" },
                Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("alarm", File.ReadAllText(Path.Combine(output, "Канал 1 2024-03-01 10-00-00.avi")));
        }

        internal static ArchiveEvent AddEvent(string folder, int channelId, RecordEventType type, DateTime start, DateTime end)
        {
            var path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".dat");
            File.WriteAllText(path, type == RecordEventType.Alarm ? "alarm" : "ordinary");
            // Values are formatted straight into the SQL text. record_type stores the enum's
            // integer value, and both times are converted by DbTime.ToDb.
            IntegrationDatabase.Execute(string.Format(
                "insert into archive_event (channel_id, record_type, start_time, end_time, file_path) values ({0}, {1}, '{2}', '{3}', '{4}')",
                channelId, (int)type, DbTime.ToDb(start), DbTime.ToDb(end), path));
            // max(id) is taken to be the row just inserted. xUnit does not run tests of the same
            // "Database" collection in parallel, so no other insert comes between.
            var id = Convert.ToInt64(IntegrationDatabase.Scalar("select max(id) from archive_event"));
            return new ArchiveEvent { Id = id, ChannelId = channelId, RecordType = type, StartTime = start, EndTime = end, FilePath = path };
        }
    }
}
