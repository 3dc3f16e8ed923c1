// Placeholder: the next commits of the start issue give these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    public class ArchiveSettingsManager : IArchiveSettingsManager
    {
        public void UpdateRecordFoldersAvailability() { throw new NotImplementedException(); }
        public bool AreAllRecordFoldersAvailable() { throw new NotImplementedException(); }
        public void ProcessRecordFoldersAvailabilityErrors() { throw new NotImplementedException(); }
        public void AddManagerHandlers() { throw new NotImplementedException(); }
    }
}
