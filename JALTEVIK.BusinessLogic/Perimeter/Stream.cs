/*
 * Immutable record that ties a stream id and stream type to its channel; the constructor fixes all
 * three values.
 */
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.Perimeter
{
    /// <summary>
    /// Поток канала
    /// </summary>
    public class Stream : IStream
    {
        public Stream(int id, IChannel channel, StreamTypes streamType)
        {
            Id = id;
            Channel = channel;
            StreamType = streamType;
        }

        public int Id { get; private set; }
        public StreamTypes StreamType { get; private set; }
        public IChannel Channel { get; private set; }
    }
}
