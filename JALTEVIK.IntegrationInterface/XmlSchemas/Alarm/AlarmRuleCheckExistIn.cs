using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Alarm
{
    /// <summary>
    /// Входящие параметры для метода AlarmRuleCheckExist. Этот метод предназначен для для проверки существования правила тревоги.
    /// </summary>
    [DataContract]
    public class AlarmRuleCheckExistIn : DocumentInBase
    {
        /// <summary>
        /// Идентификатор правила тревоги
        /// </summary>
        [DataMember]
        public Guid AlarmRuleGuid;
    }
}
