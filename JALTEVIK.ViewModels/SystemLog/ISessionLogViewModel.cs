namespace JALTEVIK.ViewModels.SystemLog
{
    public interface ISessionLogViewModel
    {
    }
}
