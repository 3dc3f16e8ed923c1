/*
 * Records a channel's live stream into a file and keeps a matching archive_event row. StartRec
 * creates the file, passes Recording.Write to the channel as its data callback, inserts the row
 * and keeps the recording in a dictionary keyed by the row id. StopRec removes the recording,
 * stops the channel data, closes the file and stores the end time. Restore closes rows left open,
 * except those this instance is still recording. The dictionary is only touched under its own
 * lock, and each file stream is guarded by its Recording's lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.BusinessLogic.Perimeter;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.Data;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Менеджер архива: пишет поток канала в файл
    /// &lt;папка записи по умолчанию&gt;\&lt;Guid устройства&gt;\&lt;номер канала&gt;\&lt;время начала&gt;.dat
    /// и ведёт событие записи в таблице archive_event
    /// </summary>
    public class ArchiveManager : IArchiveManager
    {
        private readonly IArchiveSettings _archiveSettings;
        /// <summary>
        /// Active recordings by archive_event id; every access is under lock(_recordings).
        /// </summary>
        private readonly Dictionary<long, Recording> _recordings = new Dictionary<long, Recording>();

        public ArchiveManager(IArchiveSettings archiveSettings)
        {
            _archiveSettings = archiveSettings;
        }

        public IArchiveEvent StartRec(IChannel channel, RecordEventType recordType, Guid externalEvent)
        {
            return StartRec(channel, recordType, externalEvent, null);
        }

        public IArchiveEvent StartRec(IChannel channel, RecordEventType recordType, Guid externalEvent, IRecordFolder recordFolder,
            StreamTypes streamType = StreamTypes.FirstStream)
        {
            var sdkChannel = channel as Channel;
            // Only the perimeter's own Channel type can stream, so other IChannel implementations
            // are rejected.
            if (sdkChannel == null)
                throw new ArgumentException("Канал не принадлежит периметру", "channel");
            // An explicit folder takes precedence over the default one from the settings.
            var folder = (recordFolder ?? _archiveSettings.DefaultRecordFolder).Path;
            // The placeholder default path means no folder was chosen, so recording is refused.
            if (folder == ArchiveSettings.DefaultPath)
                throw new InvalidOperationException("Папка записи по умолчанию не выбрана");

            var start = DateTime.Now;
            // The folder holds the device Guid as 32 hex digits without dashes ("N" format), then
            // the channel number, for example folder\<32 hex>\3.
            var directory = Path.Combine(folder, channel.CoupledDevice.DeviceGuid.ToString("N"), channel.ChannelNumber.ToString());
            Directory.CreateDirectory(directory);
            // The file name is the start time to the millisecond: a start at 14:05:09.123 on day D
            // gives the date of D, then _140509_123.dat.
            var recording = new Recording
            {
                Channel = sdkChannel,
                Event = new ArchiveEvent
                {
                    ChannelId = channel.Id,
                    RecordType = recordType,
                    ExternalEvent = externalEvent,
                    StartTime = start,
                    FilePath = Path.Combine(directory, start.ToString("yyyyMMdd_HHmmss_fff") + ".dat")
                }
            };
            // CreateNew throws if the name already exists, so two recordings never share a file;
            // FileShare.Read lets readers open the file while it is written.
            recording.File = new FileStream(recording.Event.FilePath, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
            try
            {
                // The stream must exist before this call, because Write is handed to the channel
                // as the data callback.
                recording.Handle = sdkChannel.StartRealData(streamType, recording.Write);
            }
            catch
            {
                // On failure the empty file is closed and deleted and the exception is rethrown,
                // so no row or dictionary entry is created.
                recording.File.Dispose();
                File.Delete(recording.Event.FilePath);
                throw;
            }

            // The row is inserted only after streaming has started. Its id is read from
            // LastInsertRowId on the same connection before that connection closes.
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection,
                    "insert into archive_event (channel_id, record_type, external_event, start_time, file_path) values (@p0, @p1, @p2, @p3, @p4)",
                    channel.Id, (int)recordType, externalEvent.ToString(), DbTime.ToDb(start), recording.Event.FilePath))
                    command.ExecuteNonQuery();
                recording.Event.Id = connection.LastInsertRowId;
            }
            lock (_recordings)
                _recordings[recording.Event.Id] = recording;
            return recording.Event;
        }

        public void StopRec(IArchiveEvent archiveEvent)
        {
            Recording recording;
            lock (_recordings)
            {
                // Unknown or already stopped events are ignored, so calling StopRec twice is
                // harmless.
                if (!_recordings.TryGetValue(archiveEvent.Id, out recording))
                    return;
                // Removing the entry under the lock before stopping means concurrent calls for the
                // same event stop the channel only once.
                _recordings.Remove(archiveEvent.Id);
            }
            recording.Channel.StopRealData(recording.Handle);
            // Taking the Recording lock waits for a Write in progress; after Dispose,
            // FileStream.CanWrite is false, so later chunks are dropped.
            lock (recording)
                recording.File.Dispose();
            // The end time is taken after the file is closed and is stored both on the event and
            // in the row.
            recording.Event.EndTime = DateTime.Now;
            SetEndTime(recording.Event.Id, recording.Event.EndTime.Value);
        }

        public void StopAllRec()
        {
            List<Recording> recordings;
            // A snapshot is needed because StopRec removes entries, which is not allowed while
            // enumerating the dictionary.
            lock (_recordings)
                recordings = _recordings.Values.ToList();
            foreach (var recording in recordings)
                StopRec(recording.Event);
        }

        public bool IsFolderRecording(string path)
        {
            lock (_recordings)
                return _recordings.Values.Any(r => DriveHelper.IsInFolder(r.Event.FilePath, path));
        }

        /// <summary>
        /// Незавершённым событиям (запись прервана остановкой программы) ставится время окончания:
        /// время последней записи в файл, иначе время начала
        /// </summary>
        public void Restore()
        {
            var ended = new Dictionary<long, DateTime>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select id, start_time, file_path from archive_event where end_time is null"))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var path = Convert.ToString(reader["file_path"]);
                    // The file's last write time stands in for the stop time; if the file is
                    // missing, the start time is used, giving a zero-length event.
                    ended[Convert.ToInt64(reader["id"])] = File.Exists(path) ? File.GetLastWriteTime(path) : DbTime.FromDb(reader["start_time"]);
                }
            }
            lock (_recordings)
            {
                // Rows this manager is recording right now are open on purpose and are left
                // unchanged.
                foreach (var id in _recordings.Keys)
                    ended.Remove(id);
            }
            foreach (var item in ended)
                SetEndTime(item.Key, item.Value);
        }

        private static void SetEndTime(long id, DateTime endTime)
        {
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "update archive_event set end_time = @p1 where id = @p0", id, DbTime.ToDb(endTime)))
                command.ExecuteNonQuery();
        }

        private class Recording
        {
            public ArchiveEvent Event;
            public Channel Channel;
            public FileStream File;
            public int Handle;

            /// <summary>
            /// Called by the channel for each data chunk, under the same lock that StopRec takes
            /// before closing the stream.
            /// </summary>
            public void Write(byte[] data)
            {
                lock (this)
                {
                    if (File.CanWrite)
                        File.Write(data, 0, data.Length);
                }
            }
        }
    }
}
