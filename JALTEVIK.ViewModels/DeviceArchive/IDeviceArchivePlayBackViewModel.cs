/*
 * Declares an interface with no members for the device archive playback view model.
 */
namespace JALTEVIK.ViewModels.DeviceArchive
{
    public interface IDeviceArchivePlayBackViewModel
    {
    }
}
