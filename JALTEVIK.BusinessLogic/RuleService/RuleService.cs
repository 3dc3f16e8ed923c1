using System;
using System.Collections.Generic;
using System.Linq;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Data;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.RuleService
{
    /// <summary>
    /// Сервис правил тревоги (таблицы alarm_rule и alarm_reaction)
    /// </summary>
    public class RuleService : IRuleService
    {
        private readonly IArchiveSettings _archiveSettings;
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly ISystemLog _systemLog;
        private readonly IAlarmWindowMessageService _alarmWindowMessageService;

        public RuleService(IArchiveSettings archiveSettings, ISystemPerimeter systemPerimeter, ISystemLog systemLog,
            IAlarmWindowMessageService alarmWindowMessageService)
        {
            _archiveSettings = archiveSettings;
            _systemPerimeter = systemPerimeter;
            _systemLog = systemLog;
            _alarmWindowMessageService = alarmWindowMessageService;
        }

        /// <summary>
        /// Правила внешнего клиента; null до загрузки
        /// </summary>
        public IList<AlarmExternalRule> AlarmExternalRules { get; private set; }

        public void Load()
        {
            RestoreRules();
        }

        /// <summary>
        /// Перечитать правила из базы данных
        /// </summary>
        public void RestoreRules()
        {
            var rules = new List<Tuple<long, Guid, string>>();
            var reactions = new List<Tuple<long, AlarmReaction>>();
            using (var connection = Database.OpenConnection())
            {
                using (var command = Database.CreateCommand(connection, "select id, guid, name from alarm_rule where event_type = @p0 order by id", (int)AlarmEventType.ExternalInput))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        rules.Add(Tuple.Create(Convert.ToInt64(reader["id"]), Guid.Parse(Convert.ToString(reader["guid"])), Convert.ToString(reader["name"])));
                }
                using (var command = Database.CreateCommand(connection, "select rule_id, reaction_type, device_guid, channel_number, value from alarm_reaction order by id"))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        reactions.Add(Tuple.Create(Convert.ToInt64(reader["rule_id"]), new AlarmReaction
                        {
                            ReactionType = Convert.ToInt32(reader["reaction_type"]),
                            DeviceGuid = Guid.Parse(Convert.ToString(reader["device_guid"])),
                            ChannelNumber = Convert.ToInt32(reader["channel_number"]),
                            Value = Convert.ToInt32(reader["value"])
                        }));
                }
            }
            AlarmExternalRules = rules.Select(r => new AlarmExternalRule(r.Item2, r.Item3,
                reactions.Where(x => x.Item1 == r.Item1).Select(x => x.Item2).ToList(), _systemPerimeter, _systemLog)).ToList();
        }

        /// <summary>
        /// Тревога внешнего клиента: запись в системный журнал и сообщение окну тревог с каналами правила
        /// </summary>
        public void AlarmServiceOnExternalClientInput(ExternalClientAlarmEventArgs args)
        {
            var rule = AlarmExternalRules == null ? null : AlarmExternalRules.FirstOrDefault(r => r.Guid == args.RuleGuid);
            var ruleName = rule == null ? args.RuleGuid.ToString() : rule.Name;
            _systemLog.AddLogRecord(args.Time, SystemLogEventTypes.ExternalClientAlarm, args.Login, new[] { ruleName, args.ExternalEventGuid.ToString() });
            _alarmWindowMessageService.SendMessage(new AlarmWindowMessage
            {
                EventType = AlarmEventType.ExternalInput,
                Time = args.Time,
                UserName = args.Login,
                RuleName = ruleName,
                Channels = rule == null ? new List<IChannel>() : rule.Channels
            });
        }
    }
}
