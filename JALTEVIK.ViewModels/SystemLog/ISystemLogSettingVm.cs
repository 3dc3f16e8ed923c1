namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Настройки системного журнала: сколько дней хранить записи
    /// </summary>
    public interface ISystemLogSettingVm : IDaysSettingVm
    {
    }
}
