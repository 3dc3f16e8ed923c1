namespace JALTEVIK.ViewModels.AlarmWindow
{
    public interface IAlarmWindowVm
    {
    }
}
