using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Alarm
{
    /// <summary>
    /// Входящие параметры для метода AlarmRules. Этот метод предназначен для получения информации о правилах тревог.
    /// </summary>
    [DataContract]
    public class AlarmRulesIn : DocumentInBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public AlarmRulesIn()
        {
        }
    }
}
