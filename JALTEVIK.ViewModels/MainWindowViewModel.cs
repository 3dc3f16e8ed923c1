namespace JALTEVIK.ViewModels
{
    public class MainWindowViewModel : IMainWindowViewModel
    {
    }
}
