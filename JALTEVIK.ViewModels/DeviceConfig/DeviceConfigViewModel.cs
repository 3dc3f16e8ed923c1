namespace JALTEVIK.ViewModels.DeviceConfig
{
    public class DeviceConfigViewModel : IDeviceConfigViewModel
    {
    }
}
