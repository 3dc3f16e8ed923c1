// Placeholder: the next commits of the start issue give these members their behaviour.
using System;
using System.Collections.Generic;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    public class StartupManager : IStartupManager
    {
        public IEnumerable<string> CheckAppForErrors() { throw new NotImplementedException(); }
    }
}
