namespace JALTEVIK.BusinessLogic.SystemLog
{
    public interface ISystemLog
    {
    }
}
