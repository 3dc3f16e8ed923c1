using System;

namespace JALTEVIK.BusinessLogic.RuleService
{
    /// <summary>
    /// Передача тревог окну тревог
    /// </summary>
    public interface IAlarmWindowMessageService
    {
        /// <summary>
        /// Новая тревога для окна тревог
        /// </summary>
        event EventHandler<AlarmWindowMessage> MessageReceived;

        void SendMessage(AlarmWindowMessage message);
    }
}
