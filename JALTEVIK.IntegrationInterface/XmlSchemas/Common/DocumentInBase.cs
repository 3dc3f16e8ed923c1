using System;
using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Common
{
    /// <summary>
    /// Базовый класс входящих параметров
    /// </summary>
    [DataContract, Serializable]
    public abstract class DocumentInBase
    {
        /// <summary>
        /// Заголовок запроса
        /// </summary>
        [DataMember]
        public HeaderRequest Header;
    }
}
