using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    public class ArchiveSettingsManager : IArchiveSettingsManager
    {
    }
}
