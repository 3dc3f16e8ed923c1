namespace JALTEVIK.ViewModels
{
    public interface IMainWindowViewModel
    {
    }
}
