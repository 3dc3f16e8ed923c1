/*
 * Describes a device node in the device tree: its display name, status, device model and child
 * channel nodes.
 */
using System.Collections.Generic;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Устройство в дереве устройств
    /// </summary>
    public interface IDeviceViewModel
    {
        string Name { get; }
        DeviceStatuses Status { get; }
        IDevice DeviceModel { get; }
        IEnumerable<IChannelViewModel> ChannelCollection { get; }
    }
}
