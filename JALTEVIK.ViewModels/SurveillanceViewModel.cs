namespace JALTEVIK.ViewModels
{
    public class SurveillanceViewModel : ISurveillanceViewModel
    {
    }
}
