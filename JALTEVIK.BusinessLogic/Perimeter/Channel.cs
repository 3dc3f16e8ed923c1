/*
 * Represents one numbered channel of a Device and forwards PTZ commands and live stream starts to
 * that device's SDK camera. Live receptions are recorded under handles that the channel issues
 * itself, so a caller keeps the same handle while the device swaps its camera on reconnect.
 * Device.Connect calls RestartRealData to start every recorded reception again on the new camera.
 * One lock guards the receptions table and the handle counter, which all callers share.
 */
using System;
using System.Collections.Generic;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.Perimeter
{
    /// <summary>
    /// Канал устройства; команды PTZ и поток идут через камеру устройства
    /// </summary>
    public class Channel : IChannel
    {
        private readonly Device _device;
        private readonly List<IStream> _streams = new List<IStream>();
        /// <summary>
        /// Keyed by the channel's own handle, not the camera's; the camera handle inside each entry
        /// is replaced on every restart.
        /// </summary>
        private readonly Dictionary<int, Reception> _receptions = new Dictionary<int, Reception>();
        /// <summary>
        /// Last handle issued: the first reception gets 1, and handles are not reused after a stop.
        /// </summary>
        private int _lastHandle;

        public Channel(int id, Device device, int channelNumber)
        {
            Id = id;
            _device = device;
            ChannelNumber = channelNumber;
        }

        public int Id { get; private set; }
        public string Name { get; set; }
        public int ChannelNumber { get; private set; }
        public bool PtzEnabled { get; set; }
        public int MaxPresetIndex { get; set; }
        public int MaxTourIndex { get; set; }

        public ChannelStatuses Status
        {
            get
            {
                // The && skips reading Camera unless the device is connected, and Connected is set
                // only after a camera exists, so this never reaches the not-connected exception.
                // Example: channel 5 on a connected camera that reports 4 channels is OFF.
                return _device.Status == DeviceStatuses.Connected && ChannelNumber <= _device.Camera.ChannelCount
                    ? ChannelStatuses.ON
                    : ChannelStatuses.OFF;
            }
        }

        public IEnumerable<IStream> Streams
        {
            get { return _streams; }
        }

        public IDevice CoupledDevice
        {
            get { return _device; }
        }

        internal void AddStream(IStream stream)
        {
            _streams.Add(stream);
        }

        public void PtzGoToPreset(int preset)
        {
            _device.Camera.PtzGoToPreset(ChannelNumber, preset);
        }

        public void PtzStartTour(int tour)
        {
            _device.Camera.PtzStartTour(ChannelNumber, tour);
        }

        public void PtzStopTour()
        {
            _device.Camera.PtzStopTour(ChannelNumber);
        }

        /// <summary>
        /// Начать приём видеопотока канала; приём идёт, пока его не остановят, и после
        /// переподключения устройства
        /// </summary>
        /// <returns>Дескриптор приёма</returns>
        public int StartRealData(StreamTypes streamType, Action<byte[]> callback)
        {
            var reception = new Reception { StreamType = streamType, Callback = callback };
            // The camera is started before the lock is taken; if it throws, no entry is stored and
            // no handle is used.
            reception.CameraHandle = _device.Camera.StartRealData(ChannelNumber, (int)streamType, callback);
            lock (_receptions)
            {
                _receptions[++_lastHandle] = reception;
                return _lastHandle;
            }
        }

        public void StopRealData(int handle)
        {
            Reception reception;
            lock (_receptions)
            {
                // An unknown or already stopped handle is ignored.
                if (!_receptions.TryGetValue(handle, out reception))
                    return;
                _receptions.Remove(handle);
            }
            // Runs outside the lock, with the camera handle from the latest start or restart.
            _device.Camera.StopRealData(reception.CameraHandle);
        }

        /// <summary>
        /// Идущие приёмы канала начинаются заново на камере переподключенного устройства
        /// </summary>
        internal void RestartRealData()
        {
            lock (_receptions)
            {
                // Each reception is started again with its saved stream type and callback and
                // keeps its channel handle, so callers do not have to start it again.
                foreach (var reception in _receptions.Values)
                    reception.CameraHandle = _device.Camera.StartRealData(ChannelNumber, (int)reception.StreamType, reception.Callback);
            }
        }

        private class Reception
        {
            public StreamTypes StreamType;
            public Action<byte[]> Callback;
            public int CameraHandle;
        }
    }
}
