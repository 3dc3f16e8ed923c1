namespace JALTEVIK.ViewModels.Controls.Utils
{
    public class BusyIndicatorViewModel : IBusyIndicatorViewModel
    {
    }
}
