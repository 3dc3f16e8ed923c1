/*
 * In-memory fakes for the archive tests. The perimeter is built from a channel count for each
 * device, and device, channel and stream ids are all derived from the device's position. The
 * archive manager records StartRec, StopRec and Reserve calls as strings in Calls instead of
 * recording anything. Tests read Calls afterwards and add paths to RecordingFolders to mark those
 * folders as busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Entities.DeviceOriented;

namespace Tests.SelleNix
{
    /// <summary>
    /// Perimeter of plain devices for the archive tests: device n has channels with ids n*10+1.. and
    /// a main and a second stream each.
    /// </summary>
    internal class ArchivePerimeter : ISystemPerimeter
    {
        private readonly List<IDevice> _devices = new List<IDevice>();

        /// <summary>
        /// Devices are numbered from 1 in argument order; for example, ArchivePerimeter(2, 1) gives
        /// device 1 with channels 11 and 12 and device 2 with channel 21.
        /// </summary>
        public ArchivePerimeter(params int[] channelsPerDevice)
        {
            for (var d = 0; d < channelsPerDevice.Length; d++)
                _devices.Add(new Device(d + 1, channelsPerDevice[d]));
        }

        public IEnumerable<IDevice> DeviceCollection { get { return _devices; } }
        public IEnumerable<IDevice> RemovedDeviceCollection { get { return Enumerable.Empty<IDevice>(); } }
        /// <summary>
        /// Lookup by Guid only, with the deleting flag ignored; an unknown Guid gives null, and
        /// GetChannel returns null for any input.
        /// </summary>
        public IDevice GetDevice(Guid deviceGuid, bool deleting) { return _devices.FirstOrDefault(d => d.DeviceGuid == deviceGuid); }
        public IChannel GetChannel(Guid deviceGuid, int channelNumber, bool deleting) { return null; }
        public void Load() { }
        public void Reconnect(IDevice device) { }

        private class Device : IDevice
        {
            public Device(int id, int channels)
            {
                Id = id;
                Name = "Камера " + id;
                // Channel numbers run from 1 to the channel count, and ids are device id times ten
                // plus the number; ids stay distinct across devices only while each device has at
                // most nine channels.
                Channels = Enumerable.Range(1, channels).Select(n => (IChannel)new Channel(this, id * 10 + n, n)).ToList();
            }

            public int Id { get; private set; }
            /// <summary>
            /// Each instance gets a new Guid, so two perimeters built with the same counts have
            /// different device Guids; matching across them has to use Id.
            /// </summary>
            public Guid DeviceGuid { get; } = Guid.NewGuid();
            public string Name { get; set; }
            public string IP { get; set; }
            public int Port { get; set; }
            public string Login { get; set; }
            public string Password { get; set; }
            public Vendor Vendor { get { return Vendor.Unknown; } }
            public DeviceStatuses Status { get { return DeviceStatuses.Connected; } }
            public IEnumerable<IChannel> Channels { get; private set; }
        }

        private class Channel : IChannel
        {
            public Channel(IDevice device, int id, int number)
            {
                CoupledDevice = device;
                Id = id;
                ChannelNumber = number;
                Name = "Канал " + id;
                // Every channel has exactly two streams, the first and the second.
                Streams = new[] { StreamTypes.FirstStream, StreamTypes.SecondStream }.Select(t => (IStream)new Stream(this, t)).ToList();
            }

            public int Id { get; private set; }
            public string Name { get; set; }
            public int ChannelNumber { get; private set; }
            public ChannelStatuses Status { get { return ChannelStatuses.ON; } }
            public bool PtzEnabled { get { return false; } }
            public int MaxPresetIndex { get { return 0; } }
            public int MaxTourIndex { get { return 0; } }
            public IEnumerable<IStream> Streams { get; private set; }
            public IDevice CoupledDevice { get; private set; }
            public void PtzGoToPreset(int preset) { }
            public void PtzStartTour(int tour) { }
            public void PtzStopTour() { }
        }

        private class Stream : IStream
        {
            public Stream(IChannel channel, StreamTypes type)
            {
                Channel = channel;
                StreamType = type;
            }

            /// <summary>
            /// Derived from the channel: channel id times ten plus the numeric value of the stream
            /// type.
            /// </summary>
            public int Id { get { return Channel.Id * 10 + (int)StreamType; } }
            public StreamTypes StreamType { get; private set; }
            public IChannel Channel { get; private set; }
        }
    }

    /// <summary>
    /// Archive manager that notes the recordings started and stopped; the folders in RecordingFolders
    /// count as recorded into.
    /// </summary>
    internal class ArchiveManagerFake : IArchiveManager, IArchiveReserver
    {
        public readonly List<string> Calls = new List<string>();
        public readonly List<string> RecordingFolders = new List<string>();
        /// <summary>
        /// Event id counter; the first StartRec returns id 1.
        /// </summary>
        private long _id;

        public IArchiveEvent StartRec(IChannel channel, RecordEventType recordType, Guid externalEvent, IRecordFolder recordFolder,
            StreamTypes streamType = StreamTypes.FirstStream)
        {
            // The entry is "start" and the channel id, followed by a space and the folder path
            // when a folder is given.
            Calls.Add("start " + channel.Id + (recordFolder == null ? "" : " " + recordFolder.Path));
            return new ArchiveEvent { Id = ++_id, ChannelId = channel.Id };
        }

        public void StopRec(IArchiveEvent archiveEvent)
        {
            // The cast requires an event made by this fake's StartRec.
            Calls.Add("stop " + ((ArchiveEvent)archiveEvent).ChannelId);
        }

        public void Reserve(IRecordFolder folder)
        {
            // Notes the folder path and its MaxSize in bytes; the quota test expects exactly one
            // such entry.
            Calls.Add("reserve " + folder.Path + " " + folder.MaxSize);
        }

        public bool IsFolderRecording(string path) { return RecordingFolders.Contains(path); }
        /// <summary>
        /// The overload without a folder throws, so the code under test has to pass a folder.
        /// </summary>
        public IArchiveEvent StartRec(IChannel channel, RecordEventType recordType, Guid externalEvent) { throw new NotSupportedException(); }
        public void Restore() { }
        public void StopAllRec() { }
    }
}
