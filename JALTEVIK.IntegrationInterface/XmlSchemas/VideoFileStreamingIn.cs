using System;
using System.ServiceModel;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Параметры запроса видеофайла
    /// </summary>
    [MessageContract]
    public class VideoFileStreamingIn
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
        /// Guid сервера
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public Guid DeviceGuid;

        /// <summary>
        /// Номер канала
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public int ChannelNumber;

        /// <summary>
        /// Идентификатор события 
        /// </summary>
        [MessageHeader(MustUnderstand = true)]
        public Guid EventGuid;
    }
}
