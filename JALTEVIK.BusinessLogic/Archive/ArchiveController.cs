/*
 * Reads archive events for a channel from the archive_event table and maps each row to an
 * ArchiveEvent. FindEvent returns the newest row linked to an external event. GetEvents returns
 * every row that overlaps a time window. Both convert stored times through DbTime and share
 * ReadEvent for the mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
                // Returns null when the channel has no row for that external event; the order by
                // id desc with limit 1 picks the most recently inserted row.
                if (!reader.Read())
                    return null;
                // The Guid is passed in rather than read, because this query does not select
                // external_event.
                return ReadEvent(reader, channelId, externalEvent);
            }
        }

        public List<IArchiveEvent> GetEvents(int channelId, DateTime start, DateTime end)
        {
            var events = new List<IArchiveEvent>();
            // An event overlaps the window if it starts no later than end and is either still open
            // or ends no earlier than start. For the window 10:00–11:00, an event 09:30–10:15 and
            // an open event from 10:50 both qualify, but an event ending at 09:59 does not.
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select id, record_type, external_event, start_time, end_time, file_path from archive_event where channel_id = @p0 and start_time <= @p2 and (end_time is null or end_time >= @p1) order by start_time",
                channelId, DbTime.ToDb(start), DbTime.ToDb(end)))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    Guid externalEvent;
                    // A null or unparseable external_event becomes Guid.Empty instead of failing
                    // the whole read.
                    events.Add(ReadEvent(reader, channelId,
                        Guid.TryParse(Convert.ToString(reader["external_event"]), out externalEvent) ? externalEvent : Guid.Empty));
                }
            }
            return events;
        }

        /// <summary>
        /// Column access is by name, so it works for both queries even though their column order
        /// differs.
        /// </summary>
        private static ArchiveEvent ReadEvent(IDataRecord reader, int channelId, Guid externalEvent)
        {
            // A null end_time means the recording is open, and it stays null in EndTime.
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
