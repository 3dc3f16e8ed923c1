/*
 * Checks that a channel tree node gives a play list whose current file is the channel's earliest
 * recording of the day. That file must exist on disk and play from its start. The database comes
 * from the installer helper, and the recordings from ArchiveExportTests.AddEvent.
 */
using System;
using API;
using GUI.Client.Modules.ArchiveSystemTime.Data;
using GUI.UiCore;
using GUI.UiCore.VideoPanel;
using JALTEVIK.BusinessLogic.Perimeter;
using Tests.Installer;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// The play list a tree node puts into a cell.
    /// </summary>
    [Collection("Database")]
    public class PlayListTests
    {
        [Fact]
        public void ChannelNodeStartsAtItsFirstRecordingOfTheDay()
        {
            TestDatabase.Create();
            var day = new DateTime(2024, 3, 1);
            var folder = System.IO.Path.GetDirectoryName(JALTEVIK.Data.Database.Path);
            var first = ArchiveExportTests.AddEvent(folder, 1, RecordEventType.Ordinary, day.AddHours(9), day.AddHours(10));
            // A later recording on the same channel, so the list has to choose the 09:00 one.
            ArchiveExportTests.AddEvent(folder, 1, RecordEventType.Ordinary, day.AddHours(11), day.AddHours(12));
            var channel = new Channel(1, new Device(1, Guid.NewGuid(), Vendor.HikVision), 1);

            var list = PlayList.FromNode(new NodeViewData("PTZ", new ChannelNodeData(channel, day, day.AddDays(1))));

            Assert.Equal(first.FilePath, list.File.Path);
            Assert.Equal(PlayListFileStatus.Exist, list.File.Status);
            // A zero offset means play begins at the start of the file rather than at the day's
            // start.
            Assert.Equal(TimeSpan.Zero, list.File.StartOffset);
        }
    }
}
