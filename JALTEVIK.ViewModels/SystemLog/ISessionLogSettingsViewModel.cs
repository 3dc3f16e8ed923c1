namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Настройки журнала сеансов: за сколько последних дней показывать записи
    /// </summary>
    public interface ISessionLogSettingsViewModel : IDaysSettingVm
    {
    }
}
