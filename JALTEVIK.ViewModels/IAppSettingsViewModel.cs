namespace JALTEVIK.ViewModels
{
    public interface IAppSettingsViewModel
    {
    }
}
