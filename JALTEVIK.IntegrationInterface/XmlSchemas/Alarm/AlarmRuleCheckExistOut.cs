using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Alarm
{
    /// <summary>
    /// Выходящие параметры для метода AlarmRuleCheckExist. Этот метод предназначен для для проверки существования правила тревоги.
    /// </summary>
    [DataContract]
    public class AlarmRuleCheckExistOut : DocumentOutBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public AlarmRuleCheckExistOut()
        {
        }
    }
}
