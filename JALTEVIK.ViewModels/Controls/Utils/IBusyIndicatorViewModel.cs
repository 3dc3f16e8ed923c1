namespace JALTEVIK.ViewModels.Controls.Utils
{
    public interface IBusyIndicatorViewModel
    {
    }
}
