namespace JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces
{
    public interface IStartupManager
    {
    }
}
