namespace JALTEVIK.ViewModels.DeviceConfig
{
    public interface IDeviceConfigViewModel
    {
    }
}
