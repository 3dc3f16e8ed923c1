namespace JALTEVIK.ViewModels.Surveillance
{
    public class DeviceTreeViewModel : IDeviceTreeViewModel
    {
    }
}
