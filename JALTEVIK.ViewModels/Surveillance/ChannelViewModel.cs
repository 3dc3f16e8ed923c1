/*
 * Wraps a channel for the device tree. Stream nodes are built once at construction, ordered by
 * stream type, while Name and Status read through to the channel on every access.
 */
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Surveillance
{
    public class ChannelViewModel : IChannelViewModel
    {
        public ChannelViewModel(IChannel channel)
        {
            ChannelModel = channel;
            StreamCollection = channel.Streams.OrderBy(s => s.StreamType)
                .Select(s => (IStreamViewModel)new StreamViewModel(s)).ToList();
        }

        public IChannel ChannelModel { get; private set; }

        public string Name
        {
            get { return ChannelModel.Name; }
        }

        public ChannelStatuses Status
        {
            get { return ChannelModel.Status; }
        }

        public IEnumerable<IStreamViewModel> StreamCollection { get; private set; }
    }
}
