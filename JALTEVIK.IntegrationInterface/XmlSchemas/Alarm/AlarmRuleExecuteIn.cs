using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Alarm
{
    /// <summary>
    /// Входящие параметры для метода AlarmRuleExecute. Этот метод предназначен для для создания ивента тревоги и выполнения действий
    /// описанных в правиле тревоги.
    /// </summary>
    [DataContract]
    public class AlarmRuleExecuteIn:DocumentInBase
    {
        /// <summary>
        /// Идентификатор правила тревоги
        /// </summary>
        [DataMember]
        public Guid AlarmRuleGuid;

        /// <summary>
        /// Идентификатор события
        /// </summary>
        [DataMember]
        public Guid ExternalEventGuid;

        /// <summary>
        /// Описание тревоги
        /// </summary>
        [DataMember]
        public string ExternalEventMessage;

        /// <summary>
        /// Логин пользователя
        /// </summary>
        public string Login;
    }
}
