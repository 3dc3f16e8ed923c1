// Stand-in for the camera SDK wrapper (the vendor SDKs are not rebuilt here): a plain camera that
// connects, reports its channels, obeys preset and tour commands and delivers the bytes of the
// channel's video stream asked for, for recording. It opens no network connection; the frames are
// generated, and each names its channel and stream.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace SdkWrapper
{
    /// <summary>
    /// Камера (подключение через SDK)
    /// </summary>
    public class SdkCamera
    {
        public const int ErrorPassword = 1;
        public const int ErrorNotConnected = 3;
        public const int ErrorConnect = 7;
        public const int ErrorParameter = 17;

        /// <summary>
        /// Размер кадра и интервал между кадрами потока (25 кадров в секунду)
        /// </summary>
        public const int FrameSize = 16 * 1024;
        private const int FrameInterval = 40;

        private readonly string _ip;
        private readonly int _port;
        private readonly string _login;
        private readonly int _channelCount;
        private readonly Dictionary<int, int> _presets = new Dictionary<int, int>();
        private readonly Dictionary<int, int> _tours = new Dictionary<int, int>();
        private readonly Dictionary<int, RealData> _realData = new Dictionary<int, RealData>();
        private int _lastHandle;

        public SdkCamera(string ip, int port, string login, string password, int channelCount)
        {
            _ip = ip;
            _port = port;
            _login = login;
            _channelCount = channelCount;
        }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Число каналов, о которых сообщила камера при подключении
        /// </summary>
        public int ChannelCount
        {
            get { return IsConnected ? _channelCount : 0; }
        }

        public void Connect()
        {
            IPAddress address;
            if (string.IsNullOrEmpty(_ip) || (!IPAddress.TryParse(_ip, out address) && Uri.CheckHostName(_ip) == UriHostNameType.Unknown)
                || _port <= 0 || _port > 65535)
                throw new JalteVikSdkWrapperException(ErrorConnect, string.Format("Нет соединения с устройством {0}:{1}", _ip, _port));
            if (string.IsNullOrEmpty(_login))
                throw new JalteVikSdkWrapperException(ErrorPassword, "Неверное имя пользователя или пароль");
            IsConnected = true;
        }

        public void Disconnect()
        {
            List<int> handles;
            lock (_realData)
                handles = new List<int>(_realData.Keys);
            foreach (var handle in handles)
                StopRealData(handle);
            IsConnected = false;
        }

        public void PtzGoToPreset(int channel, int preset)
        {
            CheckChannel(channel);
            if (preset < 1)
                throw new JalteVikSdkWrapperException(ErrorParameter, "Неверный номер пресета");
            lock (_presets)
                _presets[channel] = preset;
        }

        public void PtzStartTour(int channel, int tour)
        {
            CheckChannel(channel);
            if (tour < 1)
                throw new JalteVikSdkWrapperException(ErrorParameter, "Неверный номер обхода");
            lock (_tours)
                _tours[channel] = tour;
        }

        public void PtzStopTour(int channel)
        {
            CheckChannel(channel);
            lock (_tours)
                _tours.Remove(channel);
        }

        /// <returns>Последний пресет канала, 0 если не было</returns>
        public int GetPreset(int channel)
        {
            int preset;
            lock (_presets)
                return _presets.TryGetValue(channel, out preset) ? preset : 0;
        }

        /// <returns>Выполняемый обход канала, 0 если обхода нет</returns>
        public int GetTour(int channel)
        {
            int tour;
            lock (_tours)
                return _tours.TryGetValue(channel, out tour) ? tour : 0;
        }

        /// <summary>
        /// Начать приём потока канала (0 — основной): callback получает каждый кадр в потоке приёма;
        /// кадр начинается с номера канала, номера кадра, времени и номера потока
        /// </summary>
        /// <returns>Дескриптор приёма для StopRealData</returns>
        public int StartRealData(int channel, int stream, Action<byte[]> callback)
        {
            CheckChannel(channel);
            var realData = new RealData(channel, stream, callback);
            lock (_realData)
                _realData[++_lastHandle] = realData;
            realData.Start();
            return _lastHandle;
        }

        /// <summary>
        /// Остановить приём; после возврата callback больше не вызывается
        /// </summary>
        public void StopRealData(int handle)
        {
            RealData realData;
            lock (_realData)
            {
                if (!_realData.TryGetValue(handle, out realData))
                    return;
                _realData.Remove(handle);
            }
            realData.Stop();
        }

        private void CheckChannel(int channel)
        {
            if (!IsConnected)
                throw new JalteVikSdkWrapperException(ErrorNotConnected, "Устройство не подключено");
            if (channel < 1 || channel > _channelCount)
                throw new JalteVikSdkWrapperException(ErrorParameter, "Неверный номер канала");
        }

        private class RealData
        {
            private readonly int _channel;
            private readonly int _stream;
            private readonly Action<byte[]> _callback;
            private readonly ManualResetEvent _stop = new ManualResetEvent(false);
            private readonly Thread _thread;

            public RealData(int channel, int stream, Action<byte[]> callback)
            {
                _channel = channel;
                _stream = stream;
                _callback = callback;
                _thread = new Thread(Run) { IsBackground = true };
            }

            public void Start()
            {
                _thread.Start();
            }

            public void Stop()
            {
                _stop.Set();
                if (Thread.CurrentThread != _thread)
                    _thread.Join();
            }

            private void Run()
            {
                for (var number = 0; !_stop.WaitOne(FrameInterval); number++)
                {
                    var frame = new byte[FrameSize];
                    BitConverter.GetBytes(_channel).CopyTo(frame, 0);
                    BitConverter.GetBytes(number).CopyTo(frame, 4);
                    BitConverter.GetBytes(DateTime.Now.Ticks).CopyTo(frame, 8);
                    BitConverter.GetBytes(_stream).CopyTo(frame, 16);
                    for (var i = 20; i < frame.Length; i++)
                        frame[i] = (byte)(number + i + _stream);
                    _callback(frame);
                }
            }
        }
    }
}
