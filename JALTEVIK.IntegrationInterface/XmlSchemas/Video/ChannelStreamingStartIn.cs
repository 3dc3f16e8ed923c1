using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas.Video
{
    /// <summary>
    ///     Входящие параметры для метода SetStreamingStart
    /// </summary>
    [DataContract]
    public class ChannelStreamingStartIn: DocumentInBase
    {
        /// <summary>Идентификатор</summary>
        [DataMember]
        public Guid DeviceGuid;
        /// <summary>Номер канала</summary>
        [DataMember]
        public int ChannelNumber;
        /// <summary>Номер потока</summary>
        [DataMember]
        public int StreamNumber;
    }
}
