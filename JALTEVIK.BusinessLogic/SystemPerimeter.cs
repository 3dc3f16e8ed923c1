namespace JALTEVIK.BusinessLogic
{
    public class SystemPerimeter : ISystemPerimeter
    {
    }
}
