/*
 * Starts and stops channel recordings on behalf of an external client and hands out the recorded
 * files. A start registers the archive event and its timeout timer in the holder; both the timer
 * and an explicit stop request then go through StopRecording, where the holder entry ensures the
 * recording is stopped only once. Files are served only after recording has ended, either in fixed
 * 256 KiB segments or as a stream over a temporary copy.
 */
using System;
using System.IO;
using API;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationSupport.Helpers;
using JALTEVIK.IntegrationSupport.Holders;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.IntegrationSupport.Implementation
{
    /// <summary>
    /// Запись каналов по событиям внешнего клиента и выдача записанных файлов
    /// </summary>
    public class ArchiveImp : ImplementationBase
    {
        /// <summary>
        /// Размер сегмента видеофайла в GetVideoFile
        /// </summary>
        public const int SegmentSize = 256 * 1024;

        /// <summary>
        /// Maps each recording started here to the timer that would stop it; an entry exists only
        /// while the recording is running.
        /// </summary>
        private readonly RecordingHolder _recordingHolder = RecordingHolder.Instance;

        public VideoRecordStartOut VideoRecordStart(VideoRecordStartIn documentIn, VideoRecordStartOut documentOut)
        {
            IChannel channel = GetChannel(documentIn.DeviceGuid, documentIn.ChannelNumber);

            IArchiveEvent archiveEvent;
            try
            {
                // Recording is started with the ExternalClient event type and the client's event
                // Guid.
                archiveEvent = IoCServiceHelper.ArchiveManager.StartRec(channel, RecordEventType.ExternalClient, documentIn.EventGuid);
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                // The original message goes only to the session log; the client receives the
                // generic start-error exception.
                throw new ArhiveRecordingStartIsErrorException();
            }

            // Запись останавливается сама через TimeOut секунд, если её не остановили раньше
            var timerAction = new TimerAction(documentIn.TimeOut, () => StopRecording(archiveEvent));
            // The entry is added before the timer starts; if the timer fired first, StopRecording
            // would find no entry and the recording would never be stopped.
            _recordingHolder.Add(archiveEvent, timerAction);
            timerAction.Start();

            documentOut.StarTime = archiveEvent.StartTime;
            return documentOut;
        }

        public VideoRecordStopOut VideoRecordStop(VideoRecordStopIn documentIn, VideoRecordStopOut documentOut)
        {
            IArchiveEvent archiveEvent = _recordingHolder.GetEvent(documentIn.EventGuid);
            if (archiveEvent == null)
            {
                // A Guid that is not in the holder, because it is unknown or already stopped, is
                // reported as a missing file.
                throw new ArhiveNotFindFileException();
            }

            StopRecording(archiveEvent);
            return documentOut;
        }

        public VideoFileOut GetVideoFile(VideoFileIn documentIn, VideoFileOut documentOut)
        {
            string filePath = GetRecordedFile(documentIn.DeviceGuid, documentIn.ChannelNumber, documentIn.EventGuid);

            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The offset is computed as a long: segment 10000 gives 2,621,440,000 bytes, which
                // is beyond the int range.
                long offset = (long)documentIn.NumberSegment * SegmentSize;
                // A negative segment is rejected. Segment 0 is always accepted, so an empty file
                // yields an empty buffer; any later segment must start inside the file.
                if (documentIn.NumberSegment < 0 || (documentIn.NumberSegment > 0 && offset >= stream.Length))
                {
                    throw new ArhiveNotFindFileException();
                }

                stream.Position = offset;
                // The buffer is the smaller of a full segment and the remaining bytes. For a
                // 614,400-byte file, segment 2 starts at 524,288 and reads 90,112 bytes, so there
                // is no next segment.
                var buffer = new byte[Math.Min(SegmentSize, stream.Length - offset)];
                int read = 0;
                while (read < buffer.Length)
                {
                    // Read may return fewer bytes than requested, so reading repeats until the
                    // buffer is full.
                    read += stream.Read(buffer, read, buffer.Length - read);
                }

                documentOut.FileContent = buffer;
                documentOut.HasNextSegment = offset + buffer.Length < stream.Length;
                // NextNumberSegment is 0 when there is nothing more to read.
                documentOut.NextNumberSegment = documentOut.HasNextSegment ? documentIn.NumberSegment + 1 : 0;
            }

            return documentOut;
        }

        public VideoFileStreamingOut GetVideoFileStreaming(VideoFileStreamingIn documentIn, VideoFileStreamingOut documentOut)
        {
            string filePath = GetRecordedFile(documentIn.DeviceGuid, documentIn.ChannelNumber, documentIn.EventGuid);

            // Отправляется копия файла: после отправки IntegrationVideoStreaming удаляет файл потока
            string copyPath = Path.GetTempFileName();
            using (var source = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var target = File.Create(copyPath))
            {
                source.CopyTo(target);
            }

            // The stream is not disposed here; the consumer of documentOut owns it.
            documentOut.FileContent = new FileStream(copyPath, FileMode.Open, FileAccess.Read);
            return documentOut;
        }

        /// <summary>
        /// Файл законченной записи канала по событию внешнего клиента
        /// </summary>
        private static string GetRecordedFile(Guid deviceGuid, int channelNumber, Guid eventGuid)
        {
            IChannel channel = GetChannel(deviceGuid, channelNumber);

            // The event is looked up in the archive by channel Id and Guid, so recordings no
            // longer held in the holder are found too.
            IArchiveEvent archiveEvent = IoCServiceHelper.ArchiveController.FindEvent(channel.Id, eventGuid);
            // The exception is thrown when the event is unknown or its file is gone from disk.
            if (archiveEvent == null || !File.Exists(archiveEvent.FilePath))
            {
                throw new ArhiveNotFindFileException();
            }

            // Запись ещё идёт: файл не готов к выдаче
            if (archiveEvent.EndTime == null)
            {
                throw new ArchivePacketNotReadyException();
            }

            return archiveEvent.FilePath;
        }

        private void StopRecording(IArchiveEvent archiveEvent)
        {
            TimerAction timerAction = _recordingHolder.GetValue(archiveEvent);
            // Запись уже остановлена (таймером или запросом)
            if (timerAction == null)
            {
                return;
            }

            // The entry is removed before stopping, so a later call from the timer or a request
            // returns early at the null check.
            _recordingHolder.RemoveEvent(archiveEvent);
            timerAction.Stop();
            IoCServiceHelper.ArchiveManager.StopRec(archiveEvent);
        }
    }
}
