// Stand-in for the video renderer's media sources (the renderer is not rebuilt): a media source is
// the address of a file or stream; nothing is decoded or drawn.
using System;

namespace MediaSourcePlayer.MediaSource
{
    /// <summary>
    /// Источник видео: адрес файла или потока
    /// </summary>
    public interface IMediaSource
    {
        Uri Uri { get; }
    }

    public class UriMediaSource : IMediaSource
    {
        public UriMediaSource(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public class MediaSourceFactory
    {
        public static IMediaSource GetMediaSource(Uri uri)
        {
            if (uri == null) throw new ArgumentNullException("uri");
            return new UriMediaSource(uri);
        }
    }
}
