namespace JALTEVIK.ViewModels.SystemLog
{
    public interface ISessionLogSettingsViewModel
    {
    }
}
