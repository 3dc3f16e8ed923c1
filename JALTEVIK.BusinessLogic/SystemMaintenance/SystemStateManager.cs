// Placeholder: the next commits of the start issue give these members their behaviour.
using System;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    public class SystemStateManager : ISystemStateManager
    {
        public void LoadWindowsStates() { throw new NotImplementedException(); }
    }
}
