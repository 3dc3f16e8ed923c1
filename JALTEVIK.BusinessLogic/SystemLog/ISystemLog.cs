using System;

namespace JALTEVIK.BusinessLogic.SystemLog
{
    /// <summary>
    /// Системный журнал (записи в базе данных)
    /// </summary>
    public interface ISystemLog
    {
        /// <param name="userName">пользователь, от имени которого сделана запись</param>
        void AddLogRecord(DateTime time, SystemLogEventTypes eventType, string userName);

        /// <param name="parameters">параметры события</param>
        void AddLogRecord(DateTime time, SystemLogEventTypes eventType, string userName, string[] parameters);
    }
}
