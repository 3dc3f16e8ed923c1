using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic;
using JALTEVIK.Data;
using JALTEVIK.Entities.DeviceOriented;

namespace Tests.SelleNix
{
    /// <summary>
    /// Temporary database with the surveillance tables and a perimeter of one device with four channels.
    /// </summary>
    public class SurveillanceDatabase : IDisposable
    {
        public SurveillanceDatabase()
        {
            Database.Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "surveillance-" + Guid.NewGuid() + ".sqlite");
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(System.IO.Path.Combine(dir.FullName, "009_JALTEVIKInstallScripts")))
                dir = dir.Parent;
            var scripts = System.IO.Path.Combine(dir.FullName, "009_JALTEVIKInstallScripts", "SQLiteScripts", "1.0.3.0");
            using (var connection = Database.OpenConnection())
                foreach (var file in Directory.GetFiles(scripts).OrderBy(f => f))
                    foreach (var sql in File.ReadAllText(file).Split(';').Where(s => s.Trim().Length > 0))
                        using (var command = Database.CreateCommand(connection, sql))
                            command.ExecuteNonQuery();
            Device = new FakeDevice("Камера", 4);
            Perimeter = new FakePerimeter(Device);
        }

        public FakeDevice Device { get; private set; }
        public FakePerimeter Perimeter { get; private set; }

        public void Dispose()
        {
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            File.Delete(Database.Path);
        }
    }

    public class FakePerimeter : ISystemPerimeter
    {
        private readonly List<IDevice> _devices;

        public FakePerimeter(params IDevice[] devices)
        {
            _devices = devices.ToList();
        }

        public IEnumerable<IDevice> DeviceCollection { get { return _devices; } }
        public IEnumerable<IDevice> RemovedDeviceCollection { get { return Enumerable.Empty<IDevice>(); } }
        public IDevice GetDevice(Guid deviceGuid, bool deleting) { return _devices.FirstOrDefault(d => d.DeviceGuid == deviceGuid); }
        public IChannel GetChannel(Guid deviceGuid, int channelNumber, bool deleting)
        {
            var device = GetDevice(deviceGuid, deleting);
            return device == null ? null : device.Channels.FirstOrDefault(c => c.ChannelNumber == channelNumber);
        }
        public void Load() { }
    }

    public class FakeDevice : IDevice
    {
        public FakeDevice(string name, int channels)
        {
            Name = name;
            DeviceGuid = Guid.NewGuid();
            Status = DeviceStatuses.Connected;
            Channels = Enumerable.Range(1, channels).Select(n => (IChannel)new FakeChannel(this, n)).ToList();
        }

        public int Id { get { return 1; } }
        public Guid DeviceGuid { get; private set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public Vendor Vendor { get { return Vendor.Dahua; } }
        public DeviceStatuses Status { get; set; }
        public IEnumerable<IChannel> Channels { get; private set; }
        public IChannel this[int number] { get { return Channels.First(c => c.ChannelNumber == number); } }
    }

    public class FakeChannel : IChannel
    {
        public FakeChannel(IDevice device, int number)
        {
            CoupledDevice = device;
            ChannelNumber = number;
            Name = "Канал " + number;
        }

        public int Id { get { return ChannelNumber; } }
        public string Name { get; set; }
        public int ChannelNumber { get; private set; }
        public ChannelStatuses Status { get { return ChannelStatuses.ON; } }
        public bool PtzEnabled { get { return false; } }
        public int MaxPresetIndex { get { return 0; } }
        public int MaxTourIndex { get { return 0; } }
        public IEnumerable<IStream> Streams { get { return new[] { new FakeStream(this, StreamTypes.FirstStream), new FakeStream(this, StreamTypes.SecondStream) }; } }
        public IDevice CoupledDevice { get; private set; }
        public void PtzGoToPreset(int preset) { }
        public void PtzStartTour(int tour) { }
        public void PtzStopTour() { }
    }

    public class FakeStream : IStream
    {
        public FakeStream(IChannel channel, StreamTypes type)
        {
            Channel = channel;
            StreamType = type;
        }

        public int Id { get { return 0; } }
        public StreamTypes StreamType { get; private set; }
        public IChannel Channel { get; private set; }
    }
}
