namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Сколько дней хранить записи системного журнала (ключ DaysToKeepKey читает SystemLogCleaner)
    /// </summary>
    public class SystemLogSettingVm : DaysSettingVm, ISystemLogSettingVm
    {
        public const string DaysToKeepKey = "SystemLogDaysToKeep";
        public const int DefaultDaysToKeep = 30;

        public SystemLogSettingVm() : base(DaysToKeepKey, DefaultDaysToKeep)
        {
        }
    }
}
