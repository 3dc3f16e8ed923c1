/*
 * Loads and saves recording schedules spread over three tables: schedule rows, their per-day time
 * intervals and their holiday dates. GetAll reads all three on one connection and joins them in
 * memory by schedule id. Save and Delete rewrite or remove a schedule's child rows inside one
 * transaction, so a failure before Commit leaves the tables unchanged. Times are stored as text:
 * intervals in the TimeSpan constant format and holidays as yyyy-MM-dd.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Хранилище расписаний записи: таблицы schedule, schedule_interval, schedule_holiday
    /// </summary>
    public class ScheduleRepository
    {
        /// <summary>
        /// With this format text order matches date order, so ordering by holiday text returns the
        /// dates chronologically.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Все расписания с интервалами и праздничными днями, по порядку добавления
        /// </summary>
        public IList<Schedule> GetAll()
        {
            var schedules = new List<Schedule>();
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection, "select id, name, is_permanent from schedule order by id"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        schedules.Add(new Schedule
                        {
                            Id = Convert.ToInt64(reader["id"]),
                            Name = Convert.ToString(reader["name"]),
                            IsPermanent = Convert.ToInt64(reader["is_permanent"]) != 0
                        });
                }
                // Lookup used to attach intervals and holidays; ToDictionary throws if two
                // schedules share an id.
                var byId = schedules.ToDictionary(s => s.Id);

                // Ordering by time_from and then id fills each day's interval list in start-time
                // order, for example 08:00 before 13:00, whatever order the rows were inserted in.
                using (var command = Database.CreateCommand(connection,
                    "select id, schedule_id, day_index, time_from, time_to from schedule_interval order by time_from, id"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Schedule schedule;
                        // Intervals whose schedule row is missing are skipped.
                        if (!byId.TryGetValue(Convert.ToInt64(reader["schedule_id"]), out schedule)) continue;
                        // day_index must be a valid index into DailySchedules; the row's id is
                        // kept on the interval.
                        schedule.DailySchedules[Convert.ToInt32(reader["day_index"])].ScheduleIntervals.Add(
                            new ScheduleInterval(TimeSpan.Parse(Convert.ToString(reader["time_from"]), CultureInfo.InvariantCulture),
                                                 TimeSpan.Parse(Convert.ToString(reader["time_to"]), CultureInfo.InvariantCulture),
                                                 Convert.ToInt64(reader["id"])));
                    }
                }

                using (var command = Database.CreateCommand(connection, "select schedule_id, holiday from schedule_holiday order by holiday"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Schedule schedule;
                        // Holidays without a matching schedule are dropped in the same way.
                        if (byId.TryGetValue(Convert.ToInt64(reader["schedule_id"]), out schedule))
                            schedule.HolidayDateCollection.Add(DateTime.ParseExact(Convert.ToString(reader["holiday"]), DateFormat, CultureInfo.InvariantCulture));
                    }
                }
            }
            return schedules;
        }

        /// <summary>
        /// Добавляет пустое расписание и возвращает его с присвоенным номером
        /// </summary>
        public Schedule Add(string name)
        {
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection, "insert into schedule (name, is_permanent) values (@p0, 0)", name))
                    command.ExecuteNonQuery();
                // The id comes from this connection's last insert; the new schedule starts with
                // is_permanent 0 and no intervals or holidays.
                return new Schedule { Id = connection.LastInsertRowId, Name = name };
            }
        }

        /// <summary>
        /// Сохраняет названия, интервалы и праздничные дни расписаний одной транзакцией
        /// </summary>
        public void Save(IEnumerable<ISchedule> schedules)
        {
            using (var connection = Database.OpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                foreach (var schedule in schedules)
                {
                    // This only updates, so the schedule row must already exist, created by Add;
                    // is_permanent is not written.
                    Execute(connection, "update schedule set name = @p1 where id = @p0", schedule.Id, schedule.Name);
                    // Child rows are deleted and inserted again rather than compared, so the
                    // stored rows match the object exactly, including intervals that were removed.
                    Execute(connection, "delete from schedule_interval where schedule_id = @p0", schedule.Id);
                    Execute(connection, "delete from schedule_holiday where schedule_id = @p0", schedule.Id);
                    // The list position is stored as day_index, the same index GetAll uses to put
                    // the interval back.
                    for (var day = 0; day < schedule.DailySchedules.Count; day++)
                    {
                        // Ids held by the interval objects are not written. Format "c" gives text
                        // such as 08:30:00, which TimeSpan.Parse in GetAll reads back.
                        foreach (var interval in schedule.DailySchedules[day].ScheduleIntervals)
                            Execute(connection, "insert into schedule_interval (schedule_id, day_index, time_from, time_to) values (@p0, @p1, @p2, @p3)",
                                schedule.Id, day, interval.Start.ToString("c"), interval.End.ToString("c"));
                    }
                    // Distinct drops repeated DateTime values, so a duplicate in the collection is
                    // not inserted twice.
                    foreach (var holiday in schedule.HolidayDateCollection.Distinct())
                        Execute(connection, "insert into schedule_holiday (schedule_id, holiday) values (@p0, @p1)",
                            schedule.Id, holiday.ToString(DateFormat, CultureInfo.InvariantCulture));
                }
                // Nothing is kept unless every schedule succeeds; disposing an uncommitted
                // transaction rolls it back.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Удаляет расписание вместе с его интервалами и праздничными днями
        /// </summary>
        public void Delete(long id)
        {
            using (var connection = Database.OpenConnection())
            using (var transaction = connection.BeginTransaction())
            {
                // Child rows go first and the schedule row last, all or nothing in one
                // transaction. record_mode is not touched; IsUsed reports whether any channel
                // still refers to the id.
                Execute(connection, "delete from schedule_interval where schedule_id = @p0", id);
                Execute(connection, "delete from schedule_holiday where schedule_id = @p0", id);
                Execute(connection, "delete from schedule where id = @p0", id);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Расписание используется, если на него ссылается режим записи хотя бы одного канала
        /// </summary>
        public bool IsUsed(long id)
        {
            // Counts record_mode rows for the schedule; any positive count, for example 2 channels
            // on the schedule, gives true.
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select count(*) from record_mode where schedule_id = @p0", id))
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
        }

        /// <summary>
        /// Takes the caller's open connection, so inside Save and Delete each statement runs in the
        /// transaction begun on it.
        /// </summary>
        private static void Execute(System.Data.SQLite.SQLiteConnection connection, string sql, params object[] values)
        {
            using (var command = Database.CreateCommand(connection, sql, values))
                command.ExecuteNonQuery();
        }
    }
}
