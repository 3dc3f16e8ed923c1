// Placeholder: the next commits of the start issue give these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    public class AliveLoggingService : IAliveLoggingService
    {
        public void ProcessAppStart() { throw new NotImplementedException(); }
        public void ProcessAppStop() { throw new NotImplementedException(); }
    }
}
