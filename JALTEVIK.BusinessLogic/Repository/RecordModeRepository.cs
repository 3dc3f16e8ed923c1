/*
 * Loads and saves per-channel recording settings in record_mode. Save and SaveRecordFolder update
 * separate groups of columns through Execute, which first makes sure the channel's row exists, so
 * either one can be called first. ClearRecordFolder works across channels and uses its own
 * statement.
 */
using System;
using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.Data;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Хранилище режимов записи каналов: таблица record_mode. Канал без строки не записывается.
    /// </summary>
    public class RecordModeRepository
    {
        /// <summary>
        /// Режимы записи по номеру канала
        /// </summary>
        public IDictionary<int, RecordMode> GetAll()
        {
            var modes = new Dictionary<int, RecordMode>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select channel_id, schedule_type, schedule_id, stream_type, record_folder_id from record_mode"))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // A null schedule_id or record_folder_id becomes a null property; the other
                    // columns are converted directly.
                    var mode = new RecordMode
                    {
                        ChannelId = Convert.ToInt32(reader["channel_id"]),
                        ScheduleType = (ScheduleType)Convert.ToInt32(reader["schedule_type"]),
                        ScheduleId = reader["schedule_id"] is DBNull ? (long?)null : Convert.ToInt64(reader["schedule_id"]),
                        StreamType = (StreamTypes)Convert.ToInt32(reader["stream_type"]),
                        RecordFolderId = reader["record_folder_id"] is DBNull ? (int?)null : Convert.ToInt32(reader["record_folder_id"])
                    };
                    // Indexed by channel id; if two rows share one, the row read last wins.
                    modes[mode.ChannelId] = mode;
                }
            }
            return modes;
        }

        /// <summary>
        /// Сохраняет режим, расписание и поток канала; папку записи не меняет
        /// </summary>
        public void Save(RecordMode mode)
        {
            // The parameters become @p0 channel id, @p1 schedule type as int, @p2 schedule id
            // (null allowed) and @p3 stream type as int; record_folder_id is left as it is.
            Execute("update record_mode set schedule_type = @p1, schedule_id = @p2, stream_type = @p3 where channel_id = @p0",
                mode.ChannelId, (int)mode.ScheduleType, mode.ScheduleId, (int)mode.StreamType);
        }

        /// <summary>
        /// Назначает каналу папку записи (null — папка по умолчанию)
        /// </summary>
        public void SaveRecordFolder(int channelId, int? recordFolderId)
        {
            // A null id writes NULL, which GetAll reads back as a null RecordFolderId.
            Execute("update record_mode set record_folder_id = @p1 where channel_id = @p0", channelId, recordFolderId);
        }

        /// <summary>
        /// Каналы удалённой папки переходят в папку по умолчанию
        /// </summary>
        public void ClearRecordFolder(int recordFolderId)
        {
            // Does not use Execute, because the match is by folder rather than by channel and no
            // row should be created. Every channel that used this folder gets NULL.
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "update record_mode set record_folder_id = null where record_folder_id = @p0", recordFolderId))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// Строка канала создаётся при первом сохранении, затем обновляются только нужные столбцы
        /// </summary>
        private static void Execute(string sql, int channelId, params object[] values)
        {
            // Prepends the channel id so that it is always @p0. Save's three values give
            // [channelId, scheduleType, scheduleId, streamType].
            var parameters = new object[values.Length + 1];
            parameters[0] = channelId;
            values.CopyTo(parameters, 1);
            using (var connection = Database.OpenConnection())
            {
                // insert or ignore adds a row with only channel_id, or skips it without error when
                // a constraint rejects the insert; both statements then run on this one
                // connection.
                using (var command = Database.CreateCommand(connection, "insert or ignore into record_mode (channel_id) values (@p0)", channelId))
                    command.ExecuteNonQuery();
                using (var command = Database.CreateCommand(connection, sql, parameters))
                    command.ExecuteNonQuery();
            }
        }
    }
}
