using System;
using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// История сеансов в таблице user_history (время в формате DbTime)
    /// </summary>
    public class UserHistoryRepository : IUserHistoryRepository
    {
        public void Add(DateTime time, string userName, UserHistoryEventTypes eventType)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "insert into user_history (time, user_name, event_type) values (@p0, @p1, @p2)",
                DbTime.ToDb(time), userName, (int)eventType))
                command.ExecuteNonQuery();
            UiLogService.Instance.AddUnreadMessage();
        }

        public IList<UserHistoryRecord> Find(DateTime from, DateTime to, string userName)
        {
            var result = new List<UserHistoryRecord>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select time, user_name, event_type from user_history where time >= @p0 and time <= @p1 and (@p2 = '' or user_name = @p2) order by time",
                DbTime.ToDb(from), DbTime.ToDb(to), (userName ?? string.Empty).Trim()))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    result.Add(new UserHistoryRecord
                    {
                        Time = DbTime.FromDb(reader.GetString(0)),
                        UserName = reader.IsDBNull(1) ? null : reader.GetString(1),
                        EventType = (UserHistoryEventTypes)reader.GetInt64(2)
                    });
            }
            return result;
        }
    }
}
