using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Устройство
    /// </summary>
    [DataContract]
    public class Device
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [DataMember]
        public Guid Guid;

        /// <summary>
        /// Признак удаленного устройства
        /// </summary>
        [DataMember]
        public bool IsDeleted;

        /// <summary>
        /// IP адрес
        /// </summary>
        [DataMember]
        public string Ip;

        /// <summary>
        /// Название
        /// </summary>
        [DataMember]
        public string Name;

        /// <summary>
        /// Признак работоспособнности
        /// </summary>
        [DataMember]
        public DeviceStatus Status;

        /// <summary>
        /// Список каналов
        /// </summary>
        [DataMember]
        public List<Channel> Channels;

        /// <summary>идентификатор драйвера</summary>
        [DataMember]
        public int Vendor = -1;
    }
}
