namespace JALTEVIK.ViewModels.Surveillance
{
    public interface IDeviceTreeViewModel
    {
    }
}
