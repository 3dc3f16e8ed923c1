namespace JALTEVIK.ViewModels.SystemLog
{
    public class SystemLogSettingVm : ISystemLogSettingVm
    {
    }
}
