using System;
using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Common
{
    /// <summary>
    /// Заголовок запроса
    /// </summary>
    [DataContract]
    public class HeaderRequest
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
    }
}
