namespace JALTEVIK.BusinessLogic.SystemLog
{
    public class SystemLog : ISystemLog
    {
    }
}
