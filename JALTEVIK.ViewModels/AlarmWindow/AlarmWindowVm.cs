namespace JALTEVIK.ViewModels.AlarmWindow
{
    public class AlarmWindowVm : IAlarmWindowVm
    {
    }
}
