/*
 * Turns each channel's record mode into a running recording or none: a timer started in the
 * constructor calls PlanNow every PlanIntervalSeconds, which runs Plan with the current time and
 * logs any exception. Each pass reads channels, modes, schedules and folders afresh, stops
 * recordings for channels that vanished or whose wish to record, folder or stream changed, and
 * starts recordings that are due but not running. The _recordings map holds only what this planner
 * started and is touched only under its own lock, which Plan and Dispose share, so they never
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.Utils.Logger;
using JALTEVIK.Utils.Timers;

namespace JALTEVIK.BusinessLogic.Archive
{
    /// <summary>
    /// Планировщик записи. Запускается при создании (после входа пользователя) и раз в
    /// PlanIntervalSeconds перечитывает режимы, расписания и папки каналов, так что сохранённые
    /// изменения вступают в силу без перезапуска. Останавливает только те записи, что начал сам.
    /// </summary>
    public class RecordPlanner : IRecordPlanner, IDisposable
    {
        /// <summary>
        /// Saved mode or schedule changes take effect within about this many seconds.
        /// </summary>
        public const int PlanIntervalSeconds = 10;

        private static readonly Logger Logger = new Logger();

        private readonly ISystemPerimeter _systemPerimeter;
        private readonly IArchiveManager _archiveManager;
        private readonly IRepositoryManager _repositoryManager;
        private readonly ScheduleRepository _scheduleRepository;
        private readonly RecordModeRepository _recordModeRepository;
        /// <summary>
        /// Channel id to the recording this planner started; Stop only ever looks up these entries.
        /// </summary>
        private readonly Dictionary<int, PlannedRecording> _recordings = new Dictionary<int, PlannedRecording>();
        private readonly TimerAction _timer;
        private bool _disposed;

        public RecordPlanner(ISystemPerimeter systemPerimeter, IArchiveManager archiveManager, IRepositoryManager repositoryManager,
            ScheduleRepository scheduleRepository, RecordModeRepository recordModeRepository)
        {
            _systemPerimeter = systemPerimeter;
            _archiveManager = archiveManager;
            _repositoryManager = repositoryManager;
            _scheduleRepository = scheduleRepository;
            _recordModeRepository = recordModeRepository;
            // The timer starts inside the constructor, so every field a pass reads is already
            // assigned above.
            _timer = new TimerAction(PlanIntervalSeconds, PlanNow, true);
            _timer.Start();
        }

        /// <summary>
        /// Канал пишется, пока его режим велит писать, выбранным в режиме потоком; смена папки записи
        /// или потока перезапускает запись в новой папке или новым потоком. Ошибка запуска одного
        /// канала не мешает остальным: канал пробуется снова на следующем шаге.
        /// </summary>
        public void Plan(DateTime now)
        {
            lock (_recordings)
            {
                if (_disposed) return;
                var channels = _systemPerimeter.DeviceCollection.SelectMany(d => d.Channels).ToList();
                // With no channels the repositories are not queried, and the loop below stops
                // every existing recording.
                var modes = channels.Count == 0 ? new Dictionary<int, RecordMode>() : _recordModeRepository.GetAll();
                var schedules = channels.Count == 0 ? new List<Schedule>() : _scheduleRepository.GetAll();
                var folders = channels.Count == 0 ? new List<IRecordFolder>() : _repositoryManager.RecordFolderRepository.GetAll().ToList();

                // ToList copies the keys first, because Stop removes entries from this dictionary.
                foreach (var id in _recordings.Keys.Where(id => channels.All(c => c.Id != id)).ToList())
                    Stop(id);

                foreach (var channel in channels)
                {
                    var mode = RecordMode.ForChannel(modes, channel.Id);
                    // A null RecordFolderId or an id with no matching folder leaves folder null,
                    // which StartRec takes as the default folder.
                    var folder = folders.FirstOrDefault(f => f.Id == mode.RecordFolderId);
                    var record = mode.IsRecordingTime(schedules, now);
                    var stream = mode.GetRecordableStream(channel);
                    // A channel without streams still gets FirstStream, so the comparison and
                    // StartRec always have a type.
                    var streamType = stream == null ? StreamTypes.FirstStream : stream.StreamType;

                    PlannedRecording planned;
                    // Example: the mode switches from the first to the second stream; StreamType
                    // differs, so the old recording stops and, record being true, a new one starts
                    // in this same pass.
                    if (_recordings.TryGetValue(channel.Id, out planned)
                        && (!record || planned.FolderId != mode.RecordFolderId || planned.StreamType != streamType))
                    {
                        Stop(channel.Id);
                        planned = null;
                    }
                    if (!record || planned != null) continue;
                    try
                    {
                        var archiveEvent = _archiveManager.StartRec(channel, RecordEventType.Ordinary, Guid.Empty, folder, streamType);
                        // The stored folder id is the mode's, not the resolved folder's, so a mode
                        // pointing at a deleted folder compares equal on later passes and is not
                        // restarted.
                        _recordings[channel.Id] = new PlannedRecording { Event = archiveEvent, FolderId = mode.RecordFolderId, StreamType = streamType };
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLog("Планировщик: запись канала {0} не начата: {1}", channel.Name, e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Останавливает отсчёт и записи, начатые планировщиком
        /// </summary>
        public void Dispose()
        {
            // A pass already running holds the lock, so it finishes before the recordings are
            // stopped below.
            _timer.Dispose();
            lock (_recordings)
            {
                // Set under the lock so a pass queued behind it returns at once instead of
                // restarting the recordings stopped here.
                _disposed = true;
                foreach (var id in _recordings.Keys.ToList())
                    Stop(id);
            }
        }

        private void PlanNow()
        {
            try
            {
                // A failing pass, such as a repository read error, is logged here rather than
                // passed to the timer.
                Plan(DateTime.Now);
            }
            catch (Exception e)
            {
                Logger.WriteLog("Планировщик записи: {0}", e.Message);
            }
        }

        private void Stop(int channelId)
        {
            // The entry is removed before StopRec, so if StopRec throws, the channel is untracked
            // and gets a new recording on the next pass when due.
            var planned = _recordings[channelId];
            _recordings.Remove(channelId);
            _archiveManager.StopRec(planned.Event);
        }

        /// <summary>
        /// Settings a running recording was started with, compared each pass against the channel's
        /// current mode.
        /// </summary>
        private class PlannedRecording
        {
            public IArchiveEvent Event;
            public int? FolderId;
            public StreamTypes StreamType;
        }
    }
}
