using System;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;
using JALTEVIK.Utils.Logger;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    /// <summary>
    /// Пока программа работает, раз в AlivePeriodSeconds отмечает время в настройке AliveTime; штатная
    /// остановка отметку удаляет. Отметка, оставшаяся от прошлого запуска, значит, что программа
    /// остановилась без штатного выхода: её время пишется в системный журнал как остановка.
    /// </summary>
    public class AliveLoggingService : IAliveLoggingService
    {
        public const string AliveTimeKey = "AliveTime";
        public const int AlivePeriodSeconds = 60;

        private static readonly Logger Logger = new Logger();

        private readonly ISystemLog _systemLog;
        private readonly TimerAction _timer;

        public AliveLoggingService(ISystemLog systemLog)
        {
            _systemLog = systemLog;
            _timer = new TimerAction(AlivePeriodSeconds, Mark, true);
        }

        public void ProcessAppStart()
        {
            var lastAlive = SettingsTable.Get(AliveTimeKey);
            if (lastAlive != null)
                _systemLog.AddLogRecord(DbTime.FromDb(lastAlive), SystemLogEventTypes.Stop, "Система");
            Mark();
            _timer.Start();
        }

        public void ProcessAppStop()
        {
            _timer.Stop();
            SettingsTable.Remove(AliveTimeKey);
        }

        private void Mark()
        {
            try
            {
                SettingsTable.Set(AliveTimeKey, DbTime.ToDb(DateTime.Now));
            }
            catch (Exception e)
            {
                Logger.WriteLog("Отметка работы программы не записана: {0}", e.Message);
            }
        }
    }
}
