namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// За сколько последних дней показывать журнал сеансов
    /// </summary>
    public class SessionLogSettingsViewModel : DaysSettingVm, ISessionLogSettingsViewModel
    {
        public const string DaysToShowKey = "SessionLogDaysToShow";
        public const int DefaultDaysToShow = 7;

        public SessionLogSettingsViewModel() : base(DaysToShowKey, DefaultDaysToShow)
        {
        }
    }
}
