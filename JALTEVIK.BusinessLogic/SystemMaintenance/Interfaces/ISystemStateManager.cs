namespace JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces
{
    public interface ISystemStateManager
    {
    }
}
