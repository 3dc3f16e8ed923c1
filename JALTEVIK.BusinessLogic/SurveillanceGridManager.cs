namespace JALTEVIK.BusinessLogic
{
    public class SurveillanceGridManager : ISurveillanceGridManager
    {
    }
}
