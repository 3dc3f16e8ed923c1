namespace JALTEVIK.BusinessLogic
{
    public interface ISurveillanceGridManager
    {
    }
}
