using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Video
{
    /// <summary>
    ///     Выходящие параметры для метода SetStreamingStart
    /// </summary>
    [DataContract]
    public class ChannelStreamingStartOut : DocumentOutBase
    {
        /// <summary>
        ///     Идентификатор устройства
        /// </summary>
        [DataMember]
        public Guid DeviceGuid;

        /// <summary>
        ///     Номер канала
        /// </summary>
        [DataMember]
        public int ChannelNumber;

        /// <summary>
        ///     Номер потока
        /// </summary>
        [DataMember]
        public int StreamNumber;

        /// <summary>
        ///     Адрес сервера потоковой передачи
        /// </summary>
        [DataMember]
        public string EndPointAdress;

        /// <summary>
        ///     Порт сервера потоковой передачи
        /// </summary>
        [DataMember]
        public int EndPointPort;
    }
}
