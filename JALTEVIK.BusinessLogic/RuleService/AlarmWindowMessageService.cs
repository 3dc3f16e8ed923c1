using System;
using System.Collections.Generic;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic.RuleService
{
    /// <summary>
    /// Тревога для окна тревог: источник, время, пользователь, правило и каналы для показа
    /// </summary>
    public class AlarmWindowMessage : EventArgs
    {
        public AlarmEventType EventType { get; set; }
        public DateTime Time { get; set; }
        public string UserName { get; set; }
        public string RuleName { get; set; }
        public IList<IChannel> Channels { get; set; }
    }

    public class AlarmWindowMessageService : IAlarmWindowMessageService
    {
        public event EventHandler<AlarmWindowMessage> MessageReceived;

        public void SendMessage(AlarmWindowMessage message)
        {
            var handler = MessageReceived;
            if (handler != null)
                handler(this, message);
        }
    }
}
