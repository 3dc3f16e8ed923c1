/*
 * Writes one row per event into the system_log table, opening a fresh connection for each record.
 * The short overload passes no parameters. Otherwise the parameters are joined with "; ":
 * {"5","Timeout"} becomes "5; Timeout", and a null array stores null.
 */
using System;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.SystemLog
{
    /// <summary>
    /// Системный журнал (таблица system_log; параметры события хранятся через "; ")
    /// </summary>
    public class SystemLog : ISystemLog
    {
        public void AddLogRecord(DateTime time, SystemLogEventTypes eventType, string userName)
        {
            AddLogRecord(time, eventType, userName, null);
        }

        public void AddLogRecord(DateTime time, SystemLogEventTypes eventType, string userName, string[] parameters)
        {
            // The time goes through DbTime.ToDb, the same conversion the cleaner uses for its
            // cutoff, so the two compare like with like.
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "insert into system_log (time, event_type, user_name, parameters) values (@p0, @p1, @p2, @p3)",
                DbTime.ToDb(time), (int)eventType, userName, parameters == null ? null : string.Join("; ", parameters)))
                command.ExecuteNonQuery();
        }
    }
}
