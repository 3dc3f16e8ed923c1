namespace JALTEVIK.ViewModels.SystemLog
{
    public class SessionLogSettingsViewModel : ISessionLogSettingsViewModel
    {
    }
}
