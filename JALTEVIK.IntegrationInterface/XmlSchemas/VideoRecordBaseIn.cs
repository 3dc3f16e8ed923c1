using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для управления записью
    /// </summary>
    [DataContract]
    public abstract class VideoRecordBaseIn : DocumentInBase
    {
        /// <summary>
        /// Guid оборудования 
        /// </summary>
        [DataMember]
        public Guid DeviceGuid;

        /// <summary>
        /// Номер канала
        /// </summary>
        [DataMember]
        public int ChannelNumber;

        /// <summary>
        /// Guid события 
        /// </summary>
        [DataMember]
        public Guid EventGuid;
    }
}
