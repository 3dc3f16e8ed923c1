using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Выходящие параметры для метода VideoFileStreaming
    /// </summary>
    [MessageContract]
    public class VideoFileStreamingOut
    {
        /// <summary>
        /// Guid сессии
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public Guid Session;

        /// <summary>
        /// Guid сообщения
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public Guid Request;

        /// <summary>
        /// Код ошибки
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public int ErrorCode;

        /// <summary>
        /// Дополнительная информация
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public string ErrorInformation;

        /// <summary>
        /// Буфер с видеофайлом
        /// </summary>
        [XmlIgnore]
        [MessageBodyMember] public System.IO.Stream FileContent;
    }
}
