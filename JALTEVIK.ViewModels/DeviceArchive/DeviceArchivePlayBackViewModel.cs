/*
 * Declares the device archive playback view model as a class with no members.
 */
namespace JALTEVIK.ViewModels.DeviceArchive
{
    public class DeviceArchivePlayBackViewModel : IDeviceArchivePlayBackViewModel
    {
    }
}
