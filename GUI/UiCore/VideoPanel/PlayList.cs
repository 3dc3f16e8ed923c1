using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GUI.Client.Helpers;
using GUI.Client.Modules.ArchiveSystemTime.Data;
using GUI.TimeControl.DataServices;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Controls.Utils;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Состояние файла списка воспроизведения
    /// </summary>
    public enum PlayListFileStatus
    {
        Error,
        Exist,
        NotFound,
        MediaEnded,

        /// <summary>
        /// На это время записи нет
        /// </summary>
        NotExists
    }

    /// <summary>
    /// Файл записи в списке воспроизведения
    /// </summary>
    public class PlayListFile
    {
        public PlayListFile(IArchiveEvent archiveEvent)
        {
            Event = archiveEvent;
            Status = PlayListFileStatus.NotExists;
        }

        public IArchiveEvent Event { get; private set; }
        public string Path { get { return Event == null ? null : Event.FilePath; } }
        public DateTime Start { get { return Event.StartTime; } }

        /// <summary>
        /// Конец записи; пока запись идёт — текущее время
        /// </summary>
        public DateTime Stop { get { return Event.EndTime ?? DateTime.Now; } }

        public PlayListFileStatus Status { get; set; }

        /// <summary>
        /// Позиция, с которой начать воспроизведение файла
        /// </summary>
        public TimeSpan StartOffset { get; set; }
    }

    /// <summary>
    /// Список воспроизведения ячейки: записи канала за день по времени начала
    /// </summary>
    public class PlayList
    {
        private static readonly PlayListFile NoFile = new PlayListFile(null);
        private int _index;

        public PlayList(int channelId, DateTime date, IEnumerable<IArchiveEvent> events)
        {
            ChannelId = channelId;
            Date = date.Date;
            // Архив отдаёт записи канала по одной и по времени начала (IArchiveController.GetEvents)
            Files = events.Select(e => new PlayListFile(e)).ToList();
        }

        /// <summary>
        /// Список воспроизведения записей узла дерева за день узла
        /// </summary>
        public static PlayList FromNode(NodeViewData node)
        {
            var record = node.NodeData as INodeDataPlay;
            if (record != null)
            {
                var day = record.StartTime.Date;
                var list = new PlayList(record.Event.ChannelId, day,
                    EventFileIntersection.ExecuteIntersection(record.Event.ChannelId, day, day.AddDays(1)));
                list.MoveTo(record.StartTime);
                return list;
            }
            var export = node.NodeData as IExportEventFiles;
            if (export == null)
                return null;
            var typeNode = export as RecordTypeNodeData;
            var events = typeNode != null
                ? EventFileIntersection.ExecuteIntersection(export.Channel.Id, export.From, export.To, typeNode.VideoType)
                : EventFileIntersection.ExecuteIntersection(export.Channel.Id, export.From, export.To);
            var playList = new PlayList(export.Channel.Id, export.From, events);
            playList.MoveTo(export.From);
            return playList;
        }

        public int ChannelId { get; private set; }
        public DateTime Date { get; private set; }
        public List<PlayListFile> Files { get; private set; }

        /// <summary>
        /// Текущий файл; вне списка — файл без записи (NotExists)
        /// </summary>
        public PlayListFile File
        {
            get { return _index >= 0 && _index < Files.Count ? Files[_index] : NoFile; }
        }

        /// <summary>
        /// Перейти к файлу, записанному во время time, или к первому файлу после него
        /// </summary>
        public void MoveTo(DateTime time)
        {
            _index = Files.FindIndex(f => f.Stop > time);
            if (_index < 0)
                _index = Files.Count;
            else
                Prepare(time > File.Start ? time - File.Start : TimeSpan.Zero);
        }

        public void MoveNext()
        {
            _index++;
            Prepare(TimeSpan.Zero);
        }

        private void Prepare(TimeSpan offset)
        {
            if (File == NoFile) return;
            File.StartOffset = offset;
            File.Status = System.IO.File.Exists(File.Path) ? PlayListFileStatus.Exist : PlayListFileStatus.NotFound;
        }

        /// <summary>
        /// Шкала записей ячейки
        /// </summary>
        public BuildingTimelineInformation GetTimeline(int cellNumber)
        {
            return TimeLineDataService.Build(cellNumber, ChannelId, Date, Files.Select(f => f.Event));
        }
    }

    /// <summary>
    /// Контекст ячейки: список воспроизведения и состояние
    /// </summary>
    public class VideoStreamContext
    {
        public PlayList PlayList { get; set; }
        public VideoState State { get; set; }
    }
}
