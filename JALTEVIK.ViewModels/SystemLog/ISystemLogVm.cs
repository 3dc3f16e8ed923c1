namespace JALTEVIK.ViewModels.SystemLog
{
    public interface ISystemLogVm
    {
    }
}
