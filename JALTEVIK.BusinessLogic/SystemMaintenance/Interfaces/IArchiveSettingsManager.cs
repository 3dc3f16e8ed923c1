namespace JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces
{
    public interface IArchiveSettingsManager
    {
    }
}
