namespace JALTEVIK.ViewModels
{
    public class AppSettingsViewModel : IAppSettingsViewModel
    {
    }
}
