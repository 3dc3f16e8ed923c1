using System;
using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Alarm
{
    /// <summary>
    /// Правила тревог
    /// </summary>
    public class AlarmRule
    {
        /// <summary>
        /// Идентификатор правила тревоги
        /// </summary>
        [DataMember]
        public Guid Guid;

        /// <summary>
        /// Название
        /// </summary>
        [DataMember]
        public string Name;
    }
}
