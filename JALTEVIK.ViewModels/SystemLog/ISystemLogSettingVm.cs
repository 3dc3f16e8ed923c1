namespace JALTEVIK.ViewModels.SystemLog
{
    public interface ISystemLogSettingVm
    {
    }
}
