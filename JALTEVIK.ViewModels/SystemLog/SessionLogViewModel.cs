namespace JALTEVIK.ViewModels.SystemLog
{
    public class SessionLogViewModel : ISessionLogViewModel
    {
    }
}
