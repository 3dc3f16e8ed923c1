/*
 * Loads devices, with their channels and streams, from the database and sorts them into three
 * lists by the device's deleted state: working, being deleted and removed. Load reads all three
 * tables on one connection and links the rows through id dictionaries. It then swaps the lists in
 * under a lock, disconnects the previous working devices and connects the new ones. Readers get
 * copies of the lists taken under the same lock, so they never see a half-swapped state. SDK
 * connection failures are written to the system log instead of stopping the load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.BusinessLogic.Perimeter;
using JALTEVIK.BusinessLogic.Security;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Data;
using JALTEVIK.Entities.DeviceOriented;
using SdkWrapper;

namespace JALTEVIK.BusinessLogic
{
    /// <summary>
    /// Периметр системы: устройства из базы данных (таблицы device, channel, stream)
    /// </summary>
    public class SystemPerimeter : ISystemPerimeter
    {
        /// <summary>
        /// These are values of the deleted column. 0 means working, 1 means being deleted, and
        /// anything above 1 means removed; negative values fall into no list.
        /// </summary>
        private const int DeviceInWork = 0;
        private const int DeviceDeleting = 1;

        private readonly ISystemLog _systemLog;
        private readonly object _sync = new object();
        private List<Device> _devices = new List<Device>();
        private List<Device> _deletingDevices = new List<Device>();
        private List<Device> _removedDevices = new List<Device>();

        public SystemPerimeter(ISystemLog systemLog)
        {
            _systemLog = systemLog;
        }

        public IEnumerable<IDevice> DeviceCollection
        {
            // ToList returns a snapshot, so callers can enumerate it while Load swaps the lists.
            get { lock (_sync) return _devices.ToList(); }
        }

        /// <summary>
        /// Удаляемые и удалённые устройства
        /// </summary>
        public IEnumerable<IDevice> RemovedDeviceCollection
        {
            get { lock (_sync) return _deletingDevices.Concat(_removedDevices).ToList(); }
        }

        public IDevice GetDevice(Guid deviceGuid, bool deleting)
        {
            lock (_sync)
                return (deleting ? _deletingDevices : _devices).FirstOrDefault(d => d.DeviceGuid == deviceGuid);
        }

        public IChannel GetChannel(Guid deviceGuid, int channelNumber, bool deleting)
        {
            var device = GetDevice(deviceGuid, deleting);
            // Returns null when either the device or the channel number is not found.
            return device == null ? null : device.Channels.FirstOrDefault(c => c.ChannelNumber == channelNumber);
        }

        public void Load()
        {
            var devices = new Dictionary<int, Device>();
            var states = new Dictionary<int, int>();
            var channels = new Dictionary<int, Channel>();
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection, "select id, guid, name, ip, port, login, password, vendor, deleted from device order by id"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Guid.Parse throws on a malformed guid, which aborts the whole load
                        // before any list is replaced.
                        var device = new Device(Convert.ToInt32(reader["id"]), Guid.Parse(Convert.ToString(reader["guid"])), Convert.ToInt64(reader["vendor"]))
                        {
                            Name = Convert.ToString(reader["name"]),
                            IP = Convert.ToString(reader["ip"]),
                            Port = Convert.ToInt32(reader["port"]),
                            Login = Convert.ToString(reader["login"]),
                            Password = Convert.ToString(reader["password"])
                        };
                        devices.Add(device.Id, device);
                        states.Add(device.Id, Convert.ToInt32(reader["deleted"]));
                    }
                }
                using (var command = Database.CreateCommand(connection, "select id, device_id, number, name, ptz, max_preset, max_tour from channel order by device_id, number"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A channel whose device_id has no device row throws KeyNotFoundException,
                        // which likewise aborts the load.
                        var device = devices[Convert.ToInt32(reader["device_id"])];
                        var channel = new Channel(Convert.ToInt32(reader["id"]), device, Convert.ToInt32(reader["number"]))
                        {
                            Name = Convert.ToString(reader["name"]),
                            PtzEnabled = Convert.ToInt32(reader["ptz"]) != 0,
                            MaxPresetIndex = Convert.ToInt32(reader["max_preset"]),
                            MaxTourIndex = Convert.ToInt32(reader["max_tour"])
                        };
                        device.AddChannel(channel);
                        channels.Add(channel.Id, channel);
                    }
                }
                using (var command = Database.CreateCommand(connection, "select id, channel_id, type from stream order by channel_id, type"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Streams are attached through the channel id map built above, so channels
                        // must be read first. An unknown channel_id throws.
                        var channel = channels[Convert.ToInt32(reader["channel_id"])];
                        channel.AddStream(new Stream(Convert.ToInt32(reader["id"]), channel, (StreamTypes)Convert.ToInt32(reader["type"])));
                    }
                }
            }

            List<Device> old;
            // All three lists are replaced together under the lock, so readers see one consistent
            // split.
            lock (_sync)
            {
                old = _devices;
                _devices = devices.Values.Where(d => states[d.Id] == DeviceInWork).ToList();
                _deletingDevices = devices.Values.Where(d => states[d.Id] == DeviceDeleting).ToList();
                _removedDevices = devices.Values.Where(d => states[d.Id] > DeviceDeleting).ToList();
            }
            // Disconnecting runs outside the lock, so readers are not blocked while old devices
            // disconnect.
            foreach (var device in old)
                device.Disconnect();
            // Only working devices are connected. The Cast holds because the lists contain only
            // Device objects.
            foreach (var device in DeviceCollection.Cast<Device>())
                Connect(device);
        }

        public void Reconnect(IDevice device)
        {
            // The cast throws for any IDevice that is not a Device.
            var sdkDevice = (Device)device;
            sdkDevice.Disconnect();
            Connect(sdkDevice);
        }

        private void Connect(Device device)
        {
            try
            {
                // Only SDK wrapper exceptions are caught; any other exception propagates to Load
                // or Reconnect.
                device.Connect();
            }
            catch (JalteVikSdkWrapperException ex)
            {
                // The error number and the message go in as two parameters and are stored as
                // "number; message".
                _systemLog.AddLogRecord(DateTime.Now, SystemLogEventTypes.SdkError, AccountHelper.CurrentUserIdentityName ?? "Система",
                    new[] { ex.ErrorNumber.ToString(), ex.Message });
            }
        }
    }
}
