namespace JALTEVIK.ViewModels.SystemLog
{
    public class SystemLogVm : ISystemLogVm
    {
    }
}
