/*
 * Exports archive recordings by copying each event's file into an output folder under a readable
 * name. The base class does the naming and copying, and subclasses supply the folder, the
 * extension, the overwrite rule and the event list. Distinct reduces that list to one entry per
 * id. One subclass exports events it is given, the other asks the archive controller for events of
 * chosen channels that overlap time fragments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.Archive.ArchivePackBuilder
{
    /// <summary>
    /// Строитель выгрузки локального архива: выбирает события и пишет их файлы в папку выгрузки.
    /// Файл записи переносится целиком (без перекодирования) под именем с расширением формата.
    /// </summary>
    public abstract class LocalArchivePackingBuilderBase
    {
        private readonly ISystemPerimeter _systemPerimeter;

        protected LocalArchivePackingBuilderBase(ISystemPerimeter systemPerimeter)
        {
            _systemPerimeter = systemPerimeter;
        }

        protected abstract string OutputDirectory { get; }
        protected abstract string OutputFormat { get; }
        protected abstract bool CreateNewFileIfExist { get; }

        /// <summary>
        /// События для выгрузки, каждое один раз
        /// </summary>
        public abstract List<IArchiveEvent> BuildEvents();

        /// <summary>
        /// Записать файл события в папку выгрузки; возвращает путь созданного файла
        /// </summary>
        public string PackEvent(IArchiveEvent archiveEvent)
        {
            // A missing source fails only this event; the director records the exception and
            // continues with the next one.
            if (!File.Exists(archiveEvent.FilePath))
                throw new FileNotFoundException("Файл записи не найден", archiveEvent.FilePath);
            Directory.CreateDirectory(OutputDirectory);
            // The name is the channel title plus the start time, with hyphens in place of colons.
            // For example, "Gate Cam1" started at 08:15:00 on day D gives the date of D followed
            // by 08-15-00.
            var name = string.Format("{0} {1:yyyy-MM-dd HH-mm-ss}", GetChannelName(archiveEvent.ChannelId), archiveEvent.StartTime);
            // Any remaining invalid file-name character, for example from device or channel names,
            // becomes an underscore.
            name = Path.GetInvalidFileNameChars().Aggregate(name, (n, c) => n.Replace(c, '_'));
            var target = Path.Combine(OutputDirectory, name + "." + OutputFormat);
            // With CreateNewFileIfExist, numbers are tried until a name is free: "X.avi" taken
            // gives "X (1).avi", then "X (2).avi". Otherwise Copy overwrites the existing file.
            for (var i = 1; CreateNewFileIfExist && File.Exists(target); i++)
                target = Path.Combine(OutputDirectory, string.Format("{0} ({1}).{2}", name, i, OutputFormat));
            // The file is copied byte for byte; only the extension changes.
            File.Copy(archiveEvent.FilePath, target, true);
            return target;
        }

        private string GetChannelName(int channelId)
        {
            // Removed devices are searched too, so events of deleted channels still get a name.
            // With no perimeter or no match, the fallback name is built from the channel id.
            var channel = _systemPerimeter == null ? null
                : _systemPerimeter.DeviceCollection.Concat(_systemPerimeter.RemovedDeviceCollection)
                    .SelectMany(d => d.Channels).FirstOrDefault(c => c.Id == channelId);
            return channel == null ? "Канал " + channelId : channel.CoupledDevice.Name + " " + channel.Name;
        }

        protected static List<IArchiveEvent> Distinct(IEnumerable<IArchiveEvent> events)
        {
            // Nulls are dropped, and for a repeated id the first occurrence is kept, preserving
            // the original order.
            return events.Where(e => e != null).GroupBy(e => e.Id).Select(g => g.First()).ToList();
        }
    }

    /// <summary>
    /// Выгрузка выбранных событий архива
    /// </summary>
    public class LocalArchivePackingBuilderSimple : LocalArchivePackingBuilderBase
    {
        private readonly PackInfo _info;

        public LocalArchivePackingBuilderSimple(PackInfo info, ISystemPerimeter systemPerimeter)
            : base(systemPerimeter)
        {
            _info = info;
        }

        protected override string OutputDirectory { get { return _info.OutputDirectory; } }
        protected override string OutputFormat { get { return _info.OutputFormat; } }
        protected override bool CreateNewFileIfExist { get { return _info.CreateNewFileIfExist; } }

        public override List<IArchiveEvent> BuildEvents()
        {
            // A null event list exports nothing.
            return Distinct(_info.ArchiveEvents ?? new List<IArchiveEvent>());
        }
    }

    /// <summary>
    /// Выгрузка фрагментов архива: события выбранных каналов, пересекающие фрагменты
    /// </summary>
    public class LocalArchivePackingBuilderFragment : LocalArchivePackingBuilderBase
    {
        private readonly PackInfoFragments _info;
        private readonly IArchiveController _archiveController;

        public LocalArchivePackingBuilderFragment(PackInfoFragments info, ISystemPerimeter systemPerimeter,
            IArchiveController archiveController)
            : base(systemPerimeter)
        {
            _info = info;
            _archiveController = archiveController;
        }

        protected override string OutputDirectory { get { return _info.OutputDirectory; } }
        /// <summary>
        /// Any mode other than Avi gives the "rva" extension.
        /// </summary>
        protected override string OutputFormat { get { return _info.ExportArchiveMode == ExportArchiveMode.Avi ? "avi" : "rva"; } }
        protected override bool CreateNewFileIfExist { get { return _info.CreateNewFileIfExist; } }

        public override List<IArchiveEvent> BuildEvents()
        {
            // A null channel filter lets every fragment through. Overlapping fragments of one
            // channel return the same event more than once, and Distinct removes the repeats.
            return Distinct((_info.PackFragments ?? new List<PackFragment>())
                .Where(f => _info.IdChannels == null || _info.IdChannels.Contains(f.ChannelId))
                .SelectMany(f => _archiveController.GetEvents(f.ChannelId, f.Start, f.End)));
        }
    }
}
