using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Канал устройства в дереве устройств
    /// </summary>
    public interface IChannelViewModel
    {
        string Name { get; }
        ChannelStatuses Status { get; }
        IChannel ChannelModel { get; }
    }
}
