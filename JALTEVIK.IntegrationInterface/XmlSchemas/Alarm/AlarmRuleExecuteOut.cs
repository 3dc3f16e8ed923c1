using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Alarm
{
    /// <summary>
    /// Выходящие параметры для метода AlarmRuleExecute
    /// </summary>
    [DataContract]
    public class AlarmRuleExecuteOut : DocumentOutBase
    {
        /// <summary>
        ///     Конструктор
        /// </summary>
        public AlarmRuleExecuteOut()
        {
        }
    }
}
