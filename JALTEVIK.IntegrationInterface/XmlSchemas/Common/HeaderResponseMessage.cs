using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Common
{
    /// <summary>
    /// Сообщение в ответе
    /// </summary>
    [DataContract]
    public class HeaderResponseMessage
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        [DataMember]
        public int Code;

        /// <summary>
        /// Дополнительная информация
        /// </summary>
        [DataMember]
        public string Information;
    }
}
