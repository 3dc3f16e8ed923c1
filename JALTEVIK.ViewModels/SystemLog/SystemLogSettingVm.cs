using JALTEVIK.BusinessLogic.SystemLog;

namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Сколько дней хранить записи системного журнала (настройку читает SystemLogCleaner)
    /// </summary>
    public class SystemLogSettingVm : DaysSettingVm, ISystemLogSettingVm
    {
        public SystemLogSettingVm() : base(SystemLogCleaner.DaysToKeepKey, SystemLogCleaner.DefaultDaysToKeep)
        {
        }
    }
}
