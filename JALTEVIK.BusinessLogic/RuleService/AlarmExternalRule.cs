using System;
using System.Collections.Generic;
using System.Linq;
using API;
using CommonServiceLocator;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.Utils.Timers;
using SdkWrapper;

namespace JALTEVIK.BusinessLogic.RuleService
{
    /// <summary>
    /// Реакция правила тревоги (таблица alarm_reaction)
    /// </summary>
    public class AlarmReaction
    {
        public const int Record = 0;
        public const int PtzPreset = 1;

        public int ReactionType { get; set; }
        public Guid DeviceGuid { get; set; }
        public int ChannelNumber { get; set; }

        /// <summary>
        /// Секунды записи или номер пресета
        /// </summary>
        public int Value { get; set; }
    }

    /// <summary>
    /// Правило тревоги по запросу внешнего клиента
    /// </summary>
    public class AlarmExternalRule
    {
        /// <summary>
        /// Таймеры остановки записей, начатых реакциями (держатся до срабатывания)
        /// </summary>
        private static readonly HashSet<TimerAction> RecordTimers = new HashSet<TimerAction>();

        private readonly ISystemPerimeter _systemPerimeter;
        private readonly ISystemLog _systemLog;

        public AlarmExternalRule(Guid guid, string name, IList<AlarmReaction> reactions, ISystemPerimeter systemPerimeter, ISystemLog systemLog)
        {
            Guid = guid;
            Name = name;
            Reactions = reactions;
            _systemPerimeter = systemPerimeter;
            _systemLog = systemLog;
        }

        public Guid Guid { get; private set; }
        public string Name { get; private set; }
        public IList<AlarmReaction> Reactions { get; private set; }

        /// <summary>
        /// Каналы реакций, которые есть в периметре
        /// </summary>
        public IList<IChannel> Channels
        {
            get
            {
                return Reactions.Select(r => _systemPerimeter.GetChannel(r.DeviceGuid, r.ChannelNumber, false))
                    .Where(c => c != null).Distinct().ToList();
            }
        }

        /// <summary>
        /// Выполнить реакции, если тревога включает это правило. Реакция на канал, которого нет
        /// в периметре, пропускается; ошибка SDK в реакции пишется в системный журнал.
        /// </summary>
        /// <param name="recordType">тип записи, которую начинают реакции</param>
        /// <param name="sourceChannel">канал-источник тревоги (null для внешнего клиента); его реакции не меняют</param>
        public void CheckAndPerformReactions(ExternalClientAlarmEventArgs args, RecordEventType recordType, IChannel sourceChannel)
        {
            if (args.RuleGuid != Guid || !args.IsActive)
                return;
            foreach (var reaction in Reactions)
            {
                var channel = _systemPerimeter.GetChannel(reaction.DeviceGuid, reaction.ChannelNumber, false);
                if (channel == null)
                    continue;
                try
                {
                    if (reaction.ReactionType == AlarmReaction.PtzPreset)
                        channel.PtzGoToPreset(reaction.Value);
                    else if (reaction.ReactionType == AlarmReaction.Record)
                        Record(channel, recordType, args.ExternalEventGuid, reaction.Value);
                }
                catch (JalteVikSdkWrapperException ex)
                {
                    _systemLog.AddLogRecord(args.Time, SystemLogEventTypes.SdkError, args.Login, new[] { ex.ErrorNumber.ToString(), ex.Message });
                }
            }
        }

        private static void Record(IChannel channel, RecordEventType recordType, Guid externalEvent, int seconds)
        {
            var archiveManager = ServiceLocator.Current.GetInstance<IArchiveManager>();
            var archiveEvent = archiveManager.StartRec(channel, recordType, externalEvent);
            TimerAction timer = null;
            timer = new TimerAction(seconds, () =>
            {
                lock (RecordTimers)
                    RecordTimers.Remove(timer);
                timer.Dispose();
                archiveManager.StopRec(archiveEvent);
            });
            lock (RecordTimers)
                RecordTimers.Add(timer);
            timer.Start();
        }
    }
}
