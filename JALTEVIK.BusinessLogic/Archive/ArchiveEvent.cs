/*
 * Holds one archive recording: its channel, record type, external event link, file path and time
 * span. EndTime stays null while the recording is open.
 */
using System;
using API;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Событие архива (таблица archive_event)
    /// </summary>
    public class ArchiveEvent : IArchiveEvent
    {
        public long Id { get; set; }
        public Guid ExternalEvent { get; set; }
        public int ChannelId { get; set; }
        public RecordEventType RecordType { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string FilePath { get; set; }
    }
}
