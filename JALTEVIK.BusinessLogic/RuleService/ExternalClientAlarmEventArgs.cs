using System;

namespace JALTEVIK.BusinessLogic.RuleService
{
    /// <summary>
    /// Тревога от внешнего клиента
    /// </summary>
    public class ExternalClientAlarmEventArgs : EventArgs
    {
        /// <param name="ruleGuid">Guid правила тревоги</param>
        /// <param name="externalEventGuid">Guid события внешнего клиента</param>
        /// <param name="login">пользователь сессии клиента</param>
        /// <param name="isActive">true: тревога включена</param>
        /// <param name="time">время тревоги</param>
        public ExternalClientAlarmEventArgs(Guid ruleGuid, Guid externalEventGuid, string login, bool isActive, DateTime time)
        {
            RuleGuid = ruleGuid;
            ExternalEventGuid = externalEventGuid;
            Login = login;
            IsActive = isActive;
            Time = time;
        }

        public Guid RuleGuid { get; private set; }
        public Guid ExternalEventGuid { get; private set; }
        public string Login { get; private set; }
        public bool IsActive { get; private set; }
        public DateTime Time { get; private set; }
    }
}
