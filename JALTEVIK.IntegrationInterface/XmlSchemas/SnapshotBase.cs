using System;
using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Параметры запроса снэпшота
    /// </summary>
    [DataContract]
    public class SnapshotBase : DocumentInBase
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
