/*
 * Wraps a device for the tree. Its channel nodes are built once, ordered by channel number, while
 * Name and Status are read live from the device on each access.
 */
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Surveillance
{
    public class DeviceViewModel : IDeviceViewModel
    {
        public DeviceViewModel(IDevice device)
        {
            DeviceModel = device;
            // The list is a snapshot, so channels added to the device later do not appear here.
            ChannelCollection = device.Channels.OrderBy(c => c.ChannelNumber)
                .Select(c => (IChannelViewModel)new ChannelViewModel(c)).ToList();
        }

        public IDevice DeviceModel { get; private set; }

        public string Name
        {
            get { return DeviceModel.Name; }
        }

        public DeviceStatuses Status
        {
            get { return DeviceModel.Status; }
        }

        public IEnumerable<IChannelViewModel> ChannelCollection { get; private set; }
    }
}
