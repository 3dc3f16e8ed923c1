/*
 * Data objects that LocalArchiveTreeViewModel attaches to tree nodes: a device, a channel with the
 * day's interval, one record type of that channel, and one archive event. Channel and record-type
 * nodes expose the channel and interval through IExportEventFiles. The event node exposes the file
 * path and times through INodeDataPlay.
 */
using System;
using API;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Entities.DeviceOriented;

namespace GUI.Client.Modules.ArchiveSystemTime.Data
{
    /// <summary>
    /// Узел, по которому выгружаются файлы архива канала за интервал дерева
    /// </summary>
    public interface IExportEventFiles
    {
        IChannel Channel { get; }
        DateTime From { get; }
        DateTime To { get; }
    }

    /// <summary>
    /// Узел одной записи архива
    /// </summary>
    public interface INodeDataPlay
    {
        string Path { get; }
        DateTime StartTime { get; }
        DateTime? StopTime { get; }
        IArchiveEvent Event { get; }
    }

    /// <summary>
    /// Implements neither interface, so device nodes offer nothing to play or export directly.
    /// </summary>
    public class DeviceNodeData
    {
        public DeviceNodeData(IDevice device)
        {
            Device = device;
        }

        public IDevice Device { get; private set; }
    }

    public class ChannelNodeData : IExportEventFiles
    {
        public ChannelNodeData(IChannel channel, DateTime from, DateTime to)
        {
            Channel = channel;
            From = from;
            To = to;
        }

        public IChannel Channel { get; private set; }
        public DateTime From { get; private set; }
        public DateTime To { get; private set; }
    }

    /// <summary>
    /// Записи канала одного типа
    /// </summary>
    public class RecordTypeNodeData : ChannelNodeData
    {
        /// <summary>
        /// Derives from ChannelNodeData, so a check for ChannelNodeData or IExportEventFiles also
        /// matches record-type nodes.
        /// </summary>
        public RecordTypeNodeData(IChannel channel, DateTime from, DateTime to, RecordEventType videoType)
            : base(channel, from, to)
        {
            VideoType = videoType;
        }

        public RecordEventType VideoType { get; private set; }
    }

    public class EventNodeData : INodeDataPlay
    {
        public EventNodeData(IArchiveEvent archiveEvent)
        {
            Event = archiveEvent;
        }

        public IArchiveEvent Event { get; private set; }
        /// <summary>
        /// Path and the times are read from the event on every access rather than stored here.
        /// </summary>
        public string Path { get { return Event.FilePath; } }
        public DateTime StartTime { get { return Event.StartTime; } }
        public DateTime? StopTime { get { return Event.EndTime; } }
    }
}
