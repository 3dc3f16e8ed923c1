/*
 * Deletes old system log rows on a schedule. Start creates a single timer, and repeat calls do
 * nothing; the timer runs Clean at once and then every 60 minutes. Each run reads the keep period
 * from the settings table and removes rows older than that many days before today's midnight.
 */
using System;
using System.Globalization;
using System.Threading;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.SystemMaintenance;
using JALTEVIK.Data;
using JALTEVIK.Utils.Logger;

namespace JALTEVIK.BusinessLogic.SystemLog
{
    /// <summary>
    /// Очиститель системного журнала: сразу после запуска и затем раз в CleanPeriodMinutes удаляет
    /// записи старше числа дней из настройки SystemLogDaysToKeep (без настройки — DefaultDaysToKeep)
    /// </summary>
    public class SystemLogCleaner
    {
        public const string DaysToKeepKey = "SystemLogDaysToKeep";
        public const int DefaultDaysToKeep = 30;
        public const int CleanPeriodMinutes = 60;

        private static readonly Logger Logger = new Logger();

        private Timer _timer;

        public void Start()
        {
            // The lock lets concurrent Start calls create at most one timer.
            lock (this)
            {
                if (_timer == null)
                    _timer = new Timer(state => Clean(), null, TimeSpan.Zero, TimeSpan.FromMinutes(CleanPeriodMinutes));
            }
        }

        private static void Clean()
        {
            try
            {
                int days;
                // A missing or non-numeric setting falls back to 30 days.
                if (!int.TryParse(SettingsTable.Get(DaysToKeepKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out days))
                    days = DefaultDaysToKeep;
                // The cutoff is midnight minus the kept days. With 30 days kept on the 31st, rows
                // from before the 1st at 00:00 are deleted.
                using (var connection = Database.OpenConnection())
                using (var command = Database.CreateCommand(connection, "delete from system_log where time < @p0",
                    DbTime.ToDb(DateTime.Now.Date.AddDays(-days))))
                    command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Errors are only logged, so no exception escapes the timer callback and the next
                // period runs again.
                Logger.WriteLog("Очистка системного журнала: {0}", e.Message);
            }
        }
    }
}
