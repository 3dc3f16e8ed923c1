using System;
using API;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.Archive
{
    public class ArchiveController : IArchiveController
    {
        public IArchiveEvent FindEvent(int channelId, Guid externalEvent)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select id, record_type, start_time, end_time, file_path from archive_event where channel_id = @p0 and external_event = @p1 order by id desc limit 1",
                channelId, externalEvent.ToString()))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                return new ArchiveEvent
                {
                    Id = Convert.ToInt64(reader["id"]),
                    ChannelId = channelId,
                    ExternalEvent = externalEvent,
                    RecordType = (RecordEventType)Convert.ToInt32(reader["record_type"]),
                    StartTime = DbTime.FromDb(reader["start_time"]),
                    EndTime = reader["end_time"] is DBNull ? (DateTime?)null : DbTime.FromDb(reader["end_time"]),
                    FilePath = Convert.ToString(reader["file_path"])
                };
            }
        }
    }
}
