using System.Collections.Generic;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Alarm
{
    /// <summary>
    ///  Выходящие параметры для метода AlarmRules. Этот метод предназначен для получения информации о правилах тревог.
    /// </summary>
    [DataContract]
    public class AlarmRulesOut:DocumentOutBase
    {
        /// <summary>
        /// Список правил тревоги
        /// </summary>
        [DataMember]
        public List<AlarmRule> AlarmRules;
    }
}
