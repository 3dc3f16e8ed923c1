// Stand-in for the video renderer's player element (the renderer is not rebuilt): it opens a file
// or live network source, keeps the playback state, position and duration as a player does, and draws nothing.
// The duration is read from the AVI main header when the file is an AVI; for other files it stays
// unknown (null) and the caller decides where the file ends.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using MediaSourcePlayer.MediaSource;

namespace MediaSourcePlayer
{
    /// <summary>
    /// Состояние плеера
    /// </summary>
    public enum MediaPlayerState
    {
        Closed,
        Stopped,
        Playing,
        Paused,
        Error
    }

    /// <summary>
    /// Плеер видео: открывает источник и ведёт позицию воспроизведения
    /// </summary>
    public class MediaPlayer : FrameworkElement
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private readonly DispatcherTimer _endTimer;
        private TimeSpan _startPosition;
        private MediaPlayerState _state = MediaPlayerState.Closed;

        public MediaPlayer()
        {
            _endTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            _endTimer.Tick += (s, e) => CheckEnd();
        }

        public event EventHandler MediaOpened;
        public event EventHandler MediaEnded;
        public event EventHandler MediaFailed;
        public event EventHandler StateChanged;

        public IMediaSource Source { get; private set; }

        /// <summary>
        /// Длительность файла; null, если её нельзя узнать из файла
        /// </summary>
        public TimeSpan? Duration { get; private set; }

        public MediaPlayerState State
        {
            get { return _state; }
            private set
            {
                if (_state == value) return;
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Позиция воспроизведения от начала файла
        /// </summary>
        public TimeSpan Position
        {
            get
            {
                var position = _startPosition + _clock.Elapsed;
                return Duration.HasValue && position > Duration.Value ? Duration.Value : position;
            }
            set
            {
                if (State == MediaPlayerState.Closed || State == MediaPlayerState.Error) return;
                _startPosition = value < TimeSpan.Zero ? TimeSpan.Zero : value;
                if (_clock.IsRunning) _clock.Restart(); else _clock.Reset();
            }
        }

        public void Open(IMediaSource source)
        {
            Close();
            Source = source;
            // A network source (rtsp, http) is live: it opens at once, without a duration.
            if (source.Uri.IsAbsoluteUri && !source.Uri.IsFile)
            {
                State = MediaPlayerState.Stopped;
                MediaOpened?.Invoke(this, EventArgs.Empty);
                return;
            }
            var path = source.Uri.IsAbsoluteUri ? source.Uri.LocalPath : source.Uri.OriginalString;
            if (!File.Exists(path))
            {
                State = MediaPlayerState.Error;
                MediaFailed?.Invoke(this, EventArgs.Empty);
                return;
            }
            Duration = ReadAviDuration(path);
            State = MediaPlayerState.Stopped;
            MediaOpened?.Invoke(this, EventArgs.Empty);
        }

        public void Play()
        {
            if (State == MediaPlayerState.Closed || State == MediaPlayerState.Error) return;
            _clock.Start();
            _endTimer.Start();
            State = MediaPlayerState.Playing;
        }

        public void Pause()
        {
            if (State != MediaPlayerState.Playing) return;
            Hold();
            State = MediaPlayerState.Paused;
        }

        public void Stop()
        {
            if (State == MediaPlayerState.Closed || State == MediaPlayerState.Error) return;
            Hold();
            _startPosition = TimeSpan.Zero;
            State = MediaPlayerState.Stopped;
        }

        public void Close()
        {
            Hold();
            _startPosition = TimeSpan.Zero;
            Source = null;
            Duration = null;
            State = MediaPlayerState.Closed;
        }

        private void Hold()
        {
            _startPosition = Position;
            _clock.Reset();
            _endTimer.Stop();
        }

        private void CheckEnd()
        {
            if (State != MediaPlayerState.Playing || !Duration.HasValue || Position < Duration.Value) return;
            Hold();
            State = MediaPlayerState.Stopped;
            MediaEnded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Длительность по заголовку AVI (avih: микросекунд на кадр и число кадров)
        /// </summary>
        private static TimeSpan? ReadAviDuration(string path)
        {
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(path)))
                {
                    if (reader.BaseStream.Length < 56) return null;
                    var riff = new string(reader.ReadChars(4));
                    reader.ReadInt32();
                    var avi = new string(reader.ReadChars(4));
                    reader.BaseStream.Position = 24;
                    var avih = new string(reader.ReadChars(4));
                    if (riff != "RIFF" || avi != "AVI " || avih != "avih") return null;
                    reader.BaseStream.Position = 32;
                    long microSecPerFrame = reader.ReadUInt32();
                    reader.BaseStream.Position = 48;
                    long totalFrames = reader.ReadUInt32();
                    return TimeSpan.FromTicks(microSecPerFrame * totalFrames * 10);
                }
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
