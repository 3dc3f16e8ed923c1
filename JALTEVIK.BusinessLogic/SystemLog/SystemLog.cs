// Placeholder (core issue): the integration issue gives these members their behaviour.
using System;
namespace JALTEVIK.BusinessLogic.SystemLog
{
    public class SystemLog : ISystemLog
    {
        public void AddLogRecord(DateTime time, SystemLogEventTypes eventType, string userName) { throw new NotImplementedException(); }
        public void AddLogRecord(DateTime time, SystemLogEventTypes eventType, string userName, string[] parameters) { throw new NotImplementedException(); }
    }
}
