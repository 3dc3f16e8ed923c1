/*
 * Pairs one channel stream with a lazily created video source. The first read of MediaSource looks
 * up the channel's RTSP links in the repository, picks the one whose number equals the stream
 * type, and builds the source from its URL. IsChecked marks the stream chosen in a cell, and Name
 * and ToString give its display label.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Entities.DeviceOriented;
using MediaSourcePlayer.MediaSource;

namespace JALTEVIK.ViewModels.Surveillance
{
    /// <summary>
    /// Поток канала, который может показывать ячейка (пункт меню "Поток")
    /// </summary>
    public class MediaSourceContainer : ObservableObject
    {
        private readonly IRepositoryManager _repositoryManager;
        private bool _isChecked;
        private IMediaSource _mediaSource;

        public MediaSourceContainer(IStream stream, IRepositoryManager repositoryManager)
        {
            Stream = stream;
            _repositoryManager = repositoryManager;
        }

        public IStream Stream { get; private set; }

        public string Name
        {
            get { return GetStreamName(Stream.StreamType); }
        }

        /// <summary>
        /// Поток выбран в ячейке
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { Set(ref _isChecked, value); }
        }

        /// <summary>
        /// Источник видео по RTSP-адресу потока; null, если адреса нет
        /// </summary>
        public IMediaSource MediaSource
        {
            get
            {
                // A built source is cached; without a repository the getter always returns null.
                // If no usable link was found, the lookup repeats on the next read.
                if (_mediaSource != null || _repositoryManager == null)
                    return _mediaSource;
                var rtsp = _repositoryManager.ChannelRtspRepository.FindByChannelId(Stream.Channel.Id)
                    .FirstOrDefault(r => r.Number == (int)Stream.StreamType);
                if (rtsp != null && !string.IsNullOrEmpty(rtsp.Link))
                    _mediaSource = MediaSourceFactory.GetMediaSource(new Uri(rtsp.Link));
                return _mediaSource;
            }
        }

        public static string GetStreamName(StreamTypes streamType)
        {
            // Other types are labelled by their numeric value; for example, a type whose value is
            // 2 gives "Дополнительный 2".
            return streamType == StreamTypes.FirstStream ? "Основной" : "Дополнительный " + (int)streamType;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
