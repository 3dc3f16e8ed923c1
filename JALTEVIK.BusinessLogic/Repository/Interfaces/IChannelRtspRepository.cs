using System.Collections.Generic;

namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    /// <summary>
    /// RTSP-адрес потока канала
    /// </summary>
    public interface IChannelRtsp
    {
        /// <summary>
        /// Номер потока, начиная с 0
        /// </summary>
        int Number { get; }

        string Link { get; }
    }

    public interface IChannelRtspRepository
    {
        IEnumerable<IChannelRtsp> FindByChannelId(int channelId);
    }
}
