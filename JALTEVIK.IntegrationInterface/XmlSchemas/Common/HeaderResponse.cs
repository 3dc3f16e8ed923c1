using System;
using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Common
{
    /// <summary>
    /// Заголовок ответа
    /// </summary>
    [DataContract]
    public class HeaderResponse
    {
        /// <summary>
        /// Guid сессии
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Session;

        /// <summary>
        /// Guid сообщения
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Request;

        /// <summary>
        /// Сообщение
        /// </summary>
        [DataMember]
        public HeaderResponseMessage HeaderResponseMessage;
    }
}
