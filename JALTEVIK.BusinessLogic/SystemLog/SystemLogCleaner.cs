namespace JALTEVIK.BusinessLogic.SystemLog
{
    public class SystemLogCleaner
    {
    }
}
