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
        /// Начать приём видеопотока канала
        /// </summary>
        /// <returns>Дескриптор приёма</returns>
        public int StartRealData(StreamTypes streamType, Action<byte[]> callback)
        {
            return _device.Camera.StartRealData(ChannelNumber, (int)streamType, callback);
        }

        public void StopRealData(int handle)
        {
            _device.Camera.StopRealData(handle);
        }
    }
}
