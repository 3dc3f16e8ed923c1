/*
 * Holds one device's address, credentials and status, owns its channels and creates the SDK camera
 * they use. Connect builds a fresh camera from the current settings on every call and, once
 * connected, asks every channel to restart its running receptions on that camera. While a call is
 * in progress, Status reads Connecting or Disconnecting.
 */
using System;
using System.Collections.Generic;
using API;
using JALTEVIK.Entities.DeviceOriented;
using SdkWrapper;

namespace JALTEVIK.BusinessLogic.Perimeter
{
    /// <summary>
    /// Устройство периметра, подключаемое через SDK камеры
    /// </summary>
    public class Device : IDevice
    {
        private readonly List<Channel> _channels = new List<Channel>();
        private SdkCamera _camera;

        public Device(int id, Guid deviceGuid, Vendor vendor)
        {
            Id = id;
            DeviceGuid = deviceGuid;
            Vendor = vendor;
            Status = DeviceStatuses.Disconnected;
        }

        public int Id { get; private set; }
        public Guid DeviceGuid { get; private set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public Vendor Vendor { get; private set; }
        public DeviceStatuses Status { get; private set; }

        public IEnumerable<IChannel> Channels
        {
            get { return _channels; }
        }

        /// <summary>
        /// Камера устройства; бросает ошибку SDK, если устройство ещё не подключалось
        /// </summary>
        public SdkCamera Camera
        {
            get
            {
                // Null only before the first Connect, because Disconnect leaves the camera in
                // place.
                if (_camera == null)
                    throw new JalteVikSdkWrapperException(SdkCamera.ErrorNotConnected, "Устройство не подключено");
                return _camera;
            }
        }

        internal void AddChannel(Channel channel)
        {
            _channels.Add(channel);
        }

        /// <summary>
        /// Подключить устройство с текущими адресом и учётными данными; приёмы потоков его каналов,
        /// начатые до переподключения, идут дальше
        /// </summary>
        public void Connect()
        {
            Status = DeviceStatuses.Connecting;
            // A new camera on each call picks up a changed IP, port or credentials; the channel
            // count is taken as it stands now.
            _camera = new SdkCamera(IP, Port, Login, Password, _channels.Count);
            try
            {
                _camera.Connect();
                Status = DeviceStatuses.Connected;
                // This is inside the try, so a failed restart also leaves Status Disconnected, and
                // the error is passed to the caller.
                _channels.ForEach(c => c.RestartRealData());
            }
            catch
            {
                Status = DeviceStatuses.Disconnected;
                throw;
            }
        }

        public void Disconnect()
        {
            // Nothing to do before the first Connect.
            if (_camera == null)
                return;
            Status = DeviceStatuses.Disconnecting;
            _camera.Disconnect();
            Status = DeviceStatuses.Disconnected;
        }
    }
}
