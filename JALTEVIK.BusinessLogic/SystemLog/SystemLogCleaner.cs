// Placeholder: the next commits of the start issue give these members their behaviour.
using System;

namespace JALTEVIK.BusinessLogic.SystemLog
{
    public class SystemLogCleaner
    {
        public void Start() { throw new NotImplementedException(); }
    }
}
